/*
 * A view model for editing a keywords DLP category. Name, Keywords and Comment read and write
 * straight through to Category, and Keywords is shown as one line per keyword. A nested validator
 * registered for Keywords checks the typed text against the list returned by CloneObject for all
 * categories. It tests line length, the size of the whole list and each line's query syntax. The
 * help command opens the query-language help topic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Scanning.Dlp.Keywords.Expressions;
using Enterprise.Ui.Mmc.HelpPresenting;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Validation;
using JetBrains.Annotations;
using RelayCommand = Enterprise.Ui.Mmc.Presentation.Commands.CommandSkeleton;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class DlpKeywordsCategorySettingsViewModel : DlpCategorySettingsViewModelBase
    {
        private const string QueryLanguageHelpTopicId = "DlpCategory_KeywordsQueryLanguage";

        /// <summary>
        /// Edits the given category in place; without one, a new category is made. The keywords are checked against
        /// all the categories of the list.
        /// </summary>
        public DlpKeywordsCategorySettingsViewModel(
            [NullIsOk] IDlpKeywordsCategory category,
            IDlpKeywordsCategoryListSubset allCategories,
            IResourceProvider resourceProvider,
            IHelpPresenter helpPresenter,
            IDlpSettingsContainer dlpSettingsContainer,
            IXmlSubsetSerializerProvider xmlSubsetSerializerProvider,
            IObjectCreator objectCreator)
            : base(category == null ? null : category.Name, category == null ? (Guid?)null : category.Id, resourceProvider, dlpSettingsContainer)
        {
            // With no category given, the one from objectCreator is edited, and the validator
            // below is built from it.
            Category = category ?? objectCreator.CreateObject<IDlpKeywordsCategory>();
            ShowQueryLanguageHelpCommand = new RelayCommand(() => helpPresenter.ShowHelpTopic(QueryLanguageHelpTopicId));
            var keywordsValidator = new KeywordsValidator(Category, allCategories, xmlSubsetSerializerProvider, objectCreator, resourceProvider);
            // The lambda re-reads Keywords, so validation sees the text rebuilt from the stored,
            // filtered lines.
            this.AddValidatedProperty(() => Keywords, () => keywordsValidator.ValidateKeywords(Keywords));
        }

        public override string Name
        {
            get { return Category.Name; }
            set { Category.Name = value; }
        }

        public string Keywords
        {
            // Joining with NewLine matches the separator the setter splits on, so a get then set
            // keeps the same keywords.
            get { return Category.Keywords.JoinToString(Environment.NewLine); }
            set { Category.Keywords.ReplaceContentWithRange(SplitKeywordsByLines(value)); }
        }

        public string Comment
        {
            get { return Category.Comment; }
            set { Category.Comment = value; }
        }

        public IDlpKeywordsCategory Category { [Pure] get; }

        public ICommand ShowQueryLanguageHelpCommand { [Pure] get; private set; }

        private static string[] SplitKeywordsByLines(string value)
        {
            // Blank and whitespace-only lines are dropped, but kept lines are not trimmed. For
            // example, "a", "", "  " and " b" joined by NewLine give ["a", " b"].
            return (from keyword in value.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                    where !keyword.IsNullOrWhiteSpace()
                    select keyword).ToArray();
        }

        /// <summary>
        /// Validation messages come from the resource provider, and a passing check returns
        /// ValidationSucceeded.
        /// </summary>
        private sealed class KeywordsValidator
        {
            private const int MaxLengthOfKeywordsText = 480000;
            /// <summary>
            /// The per-line limit is compared directly with each line's character count.
            /// </summary>
            private const int MaxLengthOfSingleLine = 1024;
            private readonly ActiveDirectoryBasedSubsetValidator _activeDirectoryBasedSubsetValidator;
            private readonly IDlpKeywordsCategoryListSubset _allCategories;
            private readonly IDlpKeywordsCategory _editedCategory;
            private readonly IResourceProvider _resourceProvider;

            public KeywordsValidator(IDlpKeywordsCategory category, IDlpKeywordsCategoryListSubset allCategories, IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, IObjectCreator objectCreator, IResourceProvider resourceProvider)
            {
                _resourceProvider = resourceProvider;

                _activeDirectoryBasedSubsetValidator = new ActiveDirectoryBasedSubsetValidator(xmlSubsetSerializerProvider);
                // The size check must see every category of the list, including the one being
                // edited, so it works on this cloned list.
                _allCategories = objectCreator.CloneObject(allCategories);
                // A new category is not yet in the list, so a clone of it is appended. Otherwise
                // the list's own entry with the same Id is used, so its keywords are replaced
                // rather than counted twice.
                if (_allCategories.Items.All(item => item.Id != category.Id))
                {
                    _editedCategory = objectCreator.CloneObject(category);
                    _allCategories.Items.Add(_editedCategory);
                }
                else
                {
                    _editedCategory = _allCategories.Items.Single(item => item.Id == category.Id);
                }
            }

            public string ValidateKeywords(string keywords)
            {
                // The checks run in a fixed order: empty, line too long, total too large, then
                // syntax. The first one that fails decides the message.
                if (keywords.IsNullOrWhiteSpace())
                {
                    return _resourceProvider.GetString_DlpCategory_KeywordsNotSpecified();
                }

                var keywordsByLine = SplitKeywordsByLines(keywords);

                if (KeywordsTextContainsLineThatIsTooLong(keywordsByLine))
                {
                    // Invariant culture keeps the number as "1024" in every UI culture.
                    return _resourceProvider.GetString_DlpCategory_KeywordsTextContainsLineThatIsTooLong(MaxLengthOfSingleLine.ToString(CultureInfo.InvariantCulture));
                }

                if (KeywordsTextIsTooLarge(keywordsByLine))
                {
                    return _resourceProvider.GetString_DlpCategory_TotalKeywordsTextLengthIsTooLarge(MaxLengthOfKeywordsText.ToString(CultureInfo.InvariantCulture));
                }

                // Select is lazy and Any stops at the first line whose parse does not succeed, so
                // later lines are not parsed.
                var containsInvalidLine = keywordsByLine.Select(KeywordExpression.TryParse).Any(parsingResult => !parsingResult.IsSucceeded);
                if (!containsInvalidLine)
                {
                    return ValidationSucceeded;
                }

                return _resourceProvider.GetString_DlpCategory_InvalidKeywordSyntax();
            }

            [Pure]
            private static bool KeywordsTextContainsLineThatIsTooLong(IEnumerable<string> keywordsByLine)
            {
                // A line of exactly 1024 characters passes, and one of 1025 fails.
                return keywordsByLine.Any(line => line.Length > MaxLengthOfSingleLine);
            }

            /// <summary>
            /// This is not pure: it writes the lines into the edited category inside the cloned
            /// list. The answer is then whatever SubsetIsTooLarge reports for that whole list.
            /// </summary>
            private bool KeywordsTextIsTooLarge(IEnumerable<string> keywordsByLine)
            {
                _editedCategory.Keywords.ReplaceContentWithRange(keywordsByLine);
                return _activeDirectoryBasedSubsetValidator.SubsetIsTooLarge(_allCategories);
            }
        }
    }
}
