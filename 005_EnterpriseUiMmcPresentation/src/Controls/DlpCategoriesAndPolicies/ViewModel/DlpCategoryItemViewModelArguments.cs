/*
 * Bundles the eleven services, format settings and callback factory that a DLP category item view
 * model needs into one object, so they travel as a single argument. The constructor only assigns
 * each argument to its matching property, and every setter is private, so the values stay fixed
 * once the object is built.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using JetBrains.Annotations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    [SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
    [SuppressMessage("ReSharper", "UnusedMemberHiearchy.Global")]
    public class DlpCategoryItemViewModelArguments
    {
        /// <summary>
        /// The NotNull annotations are JetBrains analysis hints for callers; the body itself only
        /// assigns the arguments.
        /// </summary>
        public DlpCategoryItemViewModelArguments([NotNull] Enterprise.Ui.Mmc.InputServices.IConfirmationRequester confirmationRequester,
            [NotNull] ITrackableAsyncOperationPerformer operationPerformer, [NotNull] IResourceProvider resourceProvider,
            [NotNull] IFormatProvider formatProvider, [NotNull] Func<Action> onSuccessEdit,
            [NotNull] IRemoveCategoryConfirmationMessageProvider removeCategoryConfirmationMessageProvider,
            [NotNull] IDlpSettingsContainer dlpSettingsContainer, [NotNull] ISubsetTypeManager subsetTypeManager,
            [NotNull] CultureInfo cultureInfo, [NotNull] IDirectoryEntryFactory directoryEntryFactory,
            [NotNull] IComponentLogger generalLogger)
        {
            ConfirmationRequester = confirmationRequester;
            OperationPerformer = operationPerformer;
            ResourceProvider = resourceProvider;
            FormatProvider = formatProvider;
            OnSuccessEdit = onSuccessEdit;
            RemoveCategoryConfirmationMessageProvider = removeCategoryConfirmationMessageProvider;
            DlpSettingsContainer = dlpSettingsContainer;
            SubsetTypeManager = subsetTypeManager;
            CultureInfo = cultureInfo;
            DirectoryEntryFactory = directoryEntryFactory;
            // The generalLogger argument is exposed under the shorter property name Logger rather
            // than a matching name.
            Logger = generalLogger;
        }

        public Enterprise.Ui.Mmc.InputServices.IConfirmationRequester ConfirmationRequester { get; private set; }
        public ITrackableAsyncOperationPerformer OperationPerformer { get; private set; }
        public IResourceProvider ResourceProvider { get; private set; }
        public IFormatProvider FormatProvider { get; private set; }
        /// <summary>
        /// A factory rather than a callback: invoking it yields an Action, so the consumer gets the
        /// action to run at the moment it needs it, and each call may return a different one.
        /// </summary>
        public Func<Action> OnSuccessEdit { get; private set; }
        public IRemoveCategoryConfirmationMessageProvider RemoveCategoryConfirmationMessageProvider { get; private set; }
        public IDlpSettingsContainer DlpSettingsContainer { get; private set; }
        public ISubsetTypeManager SubsetTypeManager { get; private set; }
        /// <summary>
        /// Kept alongside FormatProvider even though a CultureInfo is itself an IFormatProvider, so
        /// the two can be supplied as different values.
        /// </summary>
        public CultureInfo CultureInfo { get; private set; }
        public IComponentLogger Logger { get; private set; }
        public IDirectoryEntryFactory DirectoryEntryFactory { get; private set; }
    }
}
