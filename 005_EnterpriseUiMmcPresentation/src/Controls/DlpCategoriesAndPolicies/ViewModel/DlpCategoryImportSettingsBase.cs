using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Base category settings model for import process of new or updated category.
    /// </summary>
    public class DlpCategoryImportSettingsBase
    {
        /// <summary>
        /// Gets or sets category identifier.
        /// </summary>
        /// <value>Category id.</value>
        public Guid CategoryId { get; protected set; }

        /// <summary>
        /// Gets or sets category name.
        /// </summary>
        /// <value>Category name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets category comment.
        /// </summary>
        /// <value>Category comment.</value>
        public string Comment { get; set; }

        /// <summary>
        /// Gets a value indicating whether import of new category is in progress.
        /// </summary>
        /// <value>
        /// <c>true</c> creating new category; <c>false</c> updating existing category.
        /// </value>
        public bool IsCreatingNewCategory { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpCategoryImportSettingsBase"/> class.
        /// </summary>
        /// <param name="categoryId">Identifier of the category.</param>
        protected DlpCategoryImportSettingsBase(Guid categoryId)
        {
            // The identifier is fixed at construction; derived classes may reassign it through the
            // protected setter.
            CategoryId = categoryId;

            // Name and Comment start empty rather than null, so callers can read them before an
            // import assigns them.
            Name = string.Empty;
            Comment = string.Empty;
        }
    }
}
