/*
 * Enumerates the specific outcomes of license operations, one value per success or failure reason,
 * each tagged with a localization id and exposed to COM. Values are implicit integers in
 * declaration order starting at 0. Inserting or reordering members renumbers every later value
 * that COM clients or stored data may hold.
 */
namespace Enterprise.Common.Licensing
{
    using System.Runtime.InteropServices;

    using Enterprise.Common.Localizing;

    [ComVisible(true)]
    public enum LicenseOperationStatusCode
    {
        /// <summary>
        /// OperationSuccess is 0, so default(LicenseOperationStatusCode) means success. It reuses
        /// the localization id of LicenseOperationStatus.OperationSuccess.
        /// </summary>
        [LocalizationId("Licensing_OperationSuccess")]
        OperationSuccess,
        [LocalizationId("Licensing_BlackListCorrupted")]
        BlackListCorrupted,
        /// <summary>
        /// Codes prefixed CantReg give reasons a key registration is refused, for example a second
        /// trial, an expired trial period or a blacklisted key.
        /// </summary>
        [LocalizationId("Licensing_CantRegBetaKeyForRelease")]
        CantRegBetaKeyForRelease,
        [LocalizationId("Licensing_CantRegConflictsWithCommercial")]
        CantRegConflictsWithCommercial,
        [LocalizationId("Licensing_CantRegExpiredNonCommercialKey")]
        CantRegExpiredNonCommercialKey,
        [LocalizationId("Licensing_CantRegExpiredReserveKey")]
        CantRegExpiredReserveKey,
        [LocalizationId("Licensing_CantRegKeyBlacklisted")]
        CantRegKeyBlacklisted,
        [LocalizationId("Licensing_CantRegKeyCorrupted")]
        CantRegKeyCorrupted,
        [LocalizationId("Licensing_CantRegKeyCreationDateInvalid")]
        CantRegKeyCreationDateInvalid,
        [LocalizationId("Licensing_CantRegKeyInstallDateInvalid")]
        CantRegKeyInstallDateInvalid,
        [LocalizationId("Licensing_CantRegMoreKeys")]
        CantRegMoreKeys,
        [LocalizationId("Licensing_CantRegNonBetaForBeta")]
        CantRegNonBetaForBeta,
        [LocalizationId("Licensing_CantRegNonValidReserveKey")]
        CantRegNonValidReserveKey,
        [LocalizationId("Licensing_CantRegReserveKeyExpiredBeforeActive")]
        CantRegReserveKeyExpiredBeforeActive,
        [LocalizationId("Licensing_CantRegSecondTrial")]
        CantRegSecondTrial,
        [LocalizationId("Licensing_CantRegSignError")]
        CantRegSignError,
        [LocalizationId("Licensing_CantRegSubscriptionKeyAsReserved")]
        CantRegSubscriptionKeyAsReserved,
        [LocalizationId("Licensing_CantRegTrialPeriodIsOver")]
        CantRegTrialPeriodIsOver,
        [LocalizationId("Licensing_CantReplaceValidKeyWithExpired")]
        CantReplaceValidKeyWithExpired,
        /// <summary>
        /// The codes from here mix key-state results, such as KeyNotFound or KeyIsAlreadyInUse,
        /// with failures in reading dates or secure data.
        /// </summary>
        [LocalizationId("Licensing_GetDateError")]
        GetDateError,
        [LocalizationId("Licensing_KeyDoesNotProvideSupport")]
        KeyDoesNotProvideSupport,
        [LocalizationId("Licensing_KeyExpiredBeforeUpdateDate")]
        KeyExpiredBeforeUpdateDate,
        [LocalizationId("Licensing_KeyIsAlreadyInUse")]
        KeyIsAlreadyInUse,
        [LocalizationId("Licensing_KeyIsInstalled")]
        KeyIsInstalled,
        [LocalizationId("Licensing_KeyIsInvalid")]
        KeyIsInvalid,
        [LocalizationId("Licensing_KeyIsWrongForProduct")]
        KeyIsWrongForProduct,
        [LocalizationId("Licensing_KeyNotFound")]
        KeyNotFound,
        [LocalizationId("Licensing_NotInitialized")]
        NotInitialized,
        [LocalizationId("Licensing_ReadSecureDataError")]
        ReadSecureDataError,
        [LocalizationId("Licensing_SecureDataCorrupt")]
        SecureDataCorrupt,
        [LocalizationId("Licensing_SystemError")]
        SystemError,
        [LocalizationId("Licensing_WriteSecureDataError")]
        WriteSecureDataError,
        /// <summary>
        /// The last four codes concern how keys for the base and Dlp subsystems pair up, such as a
        /// Dlp key expiring later than its base key. Because they are the trailing members, all
        /// earlier values keep their numbers.
        /// </summary>
        [LocalizationId("Licensing_DlpLicenseKeyCantHaveExpirationDateFurtherThanBaseOne")]
        DlpLicenseKeyCantHaveExpirationDateFurtherThanBaseOne,
        [LocalizationId("Licensing_CommercialDlpKeyCantBeInstalledWithTrialBaseOne")]
        CommercialDlpKeyCantBeInstalledWithTrialBaseOne,
        [LocalizationId("Licensing_KeyIsForBaseSubsystemNotDlp")]
        KeyIsForBaseSubsystemNotDlp,
        [LocalizationId("Licensing_KeyIsForDlpSubsystemNotBase")]
        KeyIsForDlpSubsystemNotBase
    }
}
