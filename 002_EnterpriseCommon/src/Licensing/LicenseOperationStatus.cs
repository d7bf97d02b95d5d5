/*
 * Gives the four states a license operation can end in, from failure to warning, each with a
 * localization id.
 */
namespace Enterprise.Common.Licensing
{
    using System.Runtime.InteropServices;

    using Enterprise.Common.Localizing;

    /// <summary>
    /// OperationFail is 0, so an unset status reads as failure.
    /// </summary>
    [ComVisible(true)]
    public enum LicenseOperationStatus
    {
        [LocalizationId("Licensing_OperationFail")]
        OperationFail,
        [LocalizationId("Licensing_OperationInformational")]
        OperationInformational,
        [LocalizationId("Licensing_OperationSuccess")]
        OperationSuccess,
        [LocalizationId("Licensing_OperationWarning")]
        OperationWarning
    }
}
