using Enterprise.Common.Localizing;

namespace Enterprise.Common.Licensing
{
    public static class LicensingLocalizationHelpers
    {
        /// <summary>
        /// The text of the status code that the last ticket update ended with, from its
        /// localization id.
        /// </summary>
        public static string GetLocalizedTicketUpdateError(IResourceProvider resourceProvider, LicenseOperationStatusCode statusCode)
        {
            return EnumValueLocalizer.GetLocalizedValue(statusCode, resourceProvider);
        }
    }
}
