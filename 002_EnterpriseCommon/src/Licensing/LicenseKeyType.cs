/*
 * Lists the kinds of license key; each is tagged with a localization id and exposed to COM.
 */
namespace Enterprise.Common.Licensing
{
    using System.Runtime.InteropServices;

    using Enterprise.Common.Localizing;

    [ComVisible(true)]
    public enum LicenseKeyType
    {
        [LocalizationId("Licensing_KeyTypeBeta")]
        Beta,
        [LocalizationId("Licensing_KeyTypeCommercial")]
        Commercial,
        [LocalizationId("Licensing_KeyTypeOEM")]
        OEM,
        [LocalizationId("Licensing_KeyTypeSubscription")]
        Subscription,
        [LocalizationId("Licensing_KeyTypeSubscriptionProtection")]
        SubscriptionProtection,
        [LocalizationId("Licensing_KeyTypeTest")]
        Test,
        [LocalizationId("Licensing_KeyTypeTrial")]
        Trial,
        /// <summary>
        /// Absent is the last value, 7. Values follow declaration order, so reordering members
        /// changes the numbers COM clients see.
        /// </summary>
        [LocalizationId("Licensing_KeyTypeAbsent")]
        Absent
    }
}
