/*
 * Describes one input file of a fingerprint category for display. It holds the file's name and a
 * hash count, both fixed at construction, plus a limit flag that can change later and notifies
 * bound views.
 */
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class DlpFingerprintInputFileViewModel : ViewModelBase
    {
        public DlpFingerprintInputFileViewModel(IResourceProvider resourceProvider,
                                                string fileName,
                                                int hashesCount = 0)
        {
            _resourceProvider = resourceProvider;
            this.fileName = fileName;
            this.hashesCount = hashesCount;
        }

        #region Public Properties

        public string FileName
        {
            get { return fileName; }
        }

        public int HashesCount
        {
            get { return hashesCount; }
        }

        /// <summary>
        /// The text is rebuilt on each read, and it never raises a change notification because the
        /// count cannot change after construction.
        /// </summary>
        public string HashesCountTextRepresentation
        {
            get
            {
                // A count of 0, which is also the constructor default, means the count is not yet
                // calculated. For example, hashesCount 42 yields "42", while 0 yields the
                // localized waiting message.
                if (HashesCount != 0)
                {
                    int digitsCount = HashesCount;
                    return digitsCount.ToString();
                }
                
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_QuoteFingerprintingWaitingHashCalculationMessage(_resourceProvider);
            }
        }

        public bool HashesCountLessThenLimit
        {
            get { return _hashesCountLessThenLimit; }
            // This setter raises the change notification on every assignment, even when the value
            // is unchanged.
            set 
            { 
                _hashesCountLessThenLimit = value;
                InvokePropertyChanged(() => HashesCountLessThenLimit);
            }
            
        }
        #endregion

        #region Private Members

        private readonly string fileName;
        private readonly int hashesCount;

        private bool _hashesCountLessThenLimit = false;

        private readonly IResourceProvider _resourceProvider;

        #endregion
    }
}
