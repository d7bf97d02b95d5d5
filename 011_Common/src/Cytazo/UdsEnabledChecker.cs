using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.Licensing;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Configuration.Subsets.Cytazo;

namespace Common.Cytazo
{
    /// <summary>
    /// Cloud reputation lookups require all three: accepted agreement, cloud use switched on in
    /// antivirus settings, and a licence of full functionality.
    /// </summary>
    public static class UdsEnabledChecker
    {
        public static bool UseUds(
            ICytazoAgreement5 cytazoAgreement, 
            ICommonAntivirusSettings2 commonAntivirusSettings, 
            ILicensingStatusSubset licensingStatus)
        {
            // Any other functionality level returns false even when the agreement and cloud
            // setting are both on.
            return 
                cytazoAgreement.IsCytazoAgreementAccepted && 
                commonAntivirusSettings.UseCloud && 
                licensingStatus.FunctionalityLevel == FunctionalityLevel.FullFunctionality;
        }
    }
}
