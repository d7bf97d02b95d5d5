namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    using System;
    using System.Collections.Generic;

    using Enterprise.Configuration.Subsets.Dlp;

#region Using Directives
#endregion

    /// <summary>
    /// Represents the base class for fingerprint category settings.
    /// </summary>
    public abstract class DlpFingerprintCategoryImportSettings : DlpCategoryImportSettingsBase
    {
        #region Fields
        /// <summary>
        /// Fingerprint and threat files which components category.
        /// </summary>
        private IList<IDlpFingerprintInputFile> files = new List<IDlpFingerprintInputFile>();

        /// <summary>
        /// Files which will be added to category.
        /// </summary>
        private ICollection<string> filesToAdd = new List<string>();

        /// <summary>
        /// Files which will be removed from category.
        /// </summary>
        private ICollection<string> filesToRemove = new List<string>();
    #endregion
        
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpFingerprintCategoryImportSettings"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        protected DlpFingerprintCategoryImportSettings(IDlpFingerprintCategory category)
            : base(category.Id)
        {
            // This constructor loads an existing category, so IsCreatingNewCategory keeps its
            // default here, unlike the Guid constructor.
            this.Name = category.Name;
            this.Comment = category.Comment;
            // The category's own Files list is used as is, so whatever the category exposes is
            // what this view model reads, and changes made through Files reach it too.
            this.Files = category.Files;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpFingerprintCategoryImportSettings"/> class.
        /// </summary>
        /// <param name="categoryId">The category ID.</param>
        protected DlpFingerprintCategoryImportSettings(Guid categoryId)
            : base(categoryId)
        {
            // New categories start with empty lists; documents are registered through FilesToAdd
            // rather than Files.
            this.IsCreatingNewCategory = true; 
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the files.
        /// </summary>
        /// <value>The files.</value>
        public IList<IDlpFingerprintInputFile> Files
        {
            // The setters are private, so callers change the document set by editing these
            // collections, never by replacing them.
            get
            {
                return this.files;
            }
            
            private set
            {
                this.files = value;
            }
        }

        /// <summary>
        /// Gets or sets the files to add.
        /// </summary>
        /// <value>The files to add.</value>
        public ICollection<string> FilesToAdd
        {
            // Holds file paths pending an update. FilesToRemove works the same way, and a path
            // listed in both gets no special handling from this class.
            get
            {
                return this.filesToAdd;
            }

            private set
            {
                this.filesToAdd = value;
            }
        }

        /// <summary>
        /// Gets or sets the files to remove.
        /// </summary>
        /// <value>The files to remove.</value>
        public ICollection<string> FilesToRemove
        {
            get
            {
                return this.filesToRemove;
            }

            private set
            {
                this.filesToRemove = value;
            }
        }

        #endregion
    }
}
