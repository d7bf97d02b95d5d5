/*
 * Maps a fingerprint operation status to a localized description for display. The minimal data
 * limit given at construction fills in the not-enough-data message.
 */
using Enterprise.Common;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class FingerprintOperationStatusDescriptionProvider
    {
        private readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// Used only to fill in the not-enough-data message; every other status ignores it.
        /// </summary>
        private readonly int _minimalDataLimit;

        public FingerprintOperationStatusDescriptionProvider(
            IResourceProvider resourceProvider,
            int minimalDataLimit)
        {
            _resourceProvider = resourceProvider;
            _minimalDataLimit = minimalDataLimit;
        }

        /// <summary>
        /// Success maps to an empty string so that successful items show no message. Statuses
        /// without a case here, such as ClientError or NetworkCommunicationError, throw
        /// InvalidEnumValueException instead of returning text.
        /// </summary>
        public string GetDescription(FingerprintCategoryOperationStatus operationStatus)
        {
            switch (operationStatus)
            {
                case FingerprintCategoryOperationStatus.Success:
                    return string.Empty;
                    
                case FingerprintCategoryOperationStatus.ServerError:
                    return _resourceProvider.GetString_DlpCategory_FingerprintingImportGeneralErrorDescription();
                    
                case FingerprintCategoryOperationStatus.NotEnoughDataError:
                    // The limit is formatted by the int's default ToString, which uses the current
                    // culture. The template item view model passes 250, so that number is what
                    // appears in the message.
                    return _resourceProvider
                        .GetString_DlpCategory_FingerprintingImportNotEnoughDataErrorDescriptionWithParam(
                            _minimalDataLimit.ToString());
                    
                case FingerprintCategoryOperationStatus.PasswordProtectedError:
                    return _resourceProvider
                        .GetString_DlpCategory_FingerprintingImportPasswordProtectedErrorDescription();
                    
                case FingerprintCategoryOperationStatus.FileAccessError:
                    return _resourceProvider.GetString_DlpCategory_FingerprintingImportFileAccessErrorDescription();
                    
                case FingerprintCategoryOperationStatus.TimeoutError:
                    return _resourceProvider.GetString_DlpCategory_FingerprintingImportTimeoutErrorDescription();

                case FingerprintCategoryOperationStatus.FileIsTooBigError:
                    return _resourceProvider.GetString_DlpCategory_FingerprintingImportTooBigFileErrorDescription();
                default:
                    throw new InvalidEnumValueException(operationStatus);
            }
        }
    }
}
