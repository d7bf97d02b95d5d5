/*
 * Builds a lazily produced list of id and caption pairs for DLP categories, read from the settings
 * container in a fixed order: vendor categories, then keywords, SDF, quote fingerprinting and
 * template fingerprinting lists. Each group gets its own caption provider, and the non-vendor
 * groups use the resource provider given at construction to build their captions.
 */
using System;
using System.Collections.Generic;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Common.Dlp;
using Enterprise.Configuration.Subsets.Dlp;
using System.Diagnostics.CodeAnalysis;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel {
  public class DlpCategoriesDescriber : IDlpCategoriesDescriber {
    private readonly IDlpSettingsContainer _settingsContainer;

    public DlpCategoriesDescriber(IDlpSettingsContainer settingsContainer, IResourceProvider resourceProvider) {
      _settingsContainer = settingsContainer;
      ResourceProvider = resourceProvider;
    }

    /// <summary>
    /// This is an iterator, so nothing is read from the container until the result is enumerated.
    /// Each enumeration reads the lists again and creates new caption providers. Results are
    /// grouped by kind in the order of the loops, not sorted by caption.
    /// </summary>
    public virtual IEnumerable<DlpCategoryDescription> GetCategoryDescriptions() {
      foreach (var category in _settingsContainer.GetVendorCategories()) {
        yield return CreateDescription(category, new VendorCategoryCaptionProvider());
      }

      foreach (var category in _settingsContainer.KeywordsCategoryList.Items) {
        yield return CreateDescription(category, new KeywordsCategoryCaptionProvider(ResourceProvider));
      }

      foreach (var category in _settingsContainer.SdfCategoryList.Items) {
        yield return CreateDescription(category, new SdfCategoryCaptionProvider(ResourceProvider));
      }

      foreach (var category in _settingsContainer.QuoteFingerprintingCategoryList.Items) {
        yield return CreateDescription(category, new QuoteFingerprintingCategoryCaptionProvider(ResourceProvider));
      }

      foreach (var category in _settingsContainer.TemplateFingerprintingCategoryList.Items) {
        yield return CreateDescription(category, new TemplateFingerprintingCategoryCaptionProvider(ResourceProvider));
      }
    }

    /// <summary>
    /// Shared with subclasses: the category id is kept as it is and the caption text comes entirely
    /// from the given provider.
    /// </summary>
    protected static DlpCategoryDescription CreateDescription(IDlpCategory category,
                                                              ICategoryCaptionProvider captionProvider) {
      return new DlpCategoryDescription(category.Id, captionProvider.GetCategoryCaption(category));
    }

    protected IResourceProvider ResourceProvider { get; }
  }

  /// <summary>
  /// An immutable pair, because its setters are private and only the constructor assigns them.
  /// </summary>
  public sealed class DlpCategoryDescription {
    public DlpCategoryDescription(Guid id, string caption) {
      Id = id;
      Caption = caption;
    }

    public Guid Id { get; private set; }
    public string Caption { get; private set; }
  }
}
