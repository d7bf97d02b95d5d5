/*
 * Holds whether the agreement was accepted; it starts as false.
 */
namespace Enterprise.Configuration.Subsets.Cytazo
{
    public interface ICytazoAgreement5
    {
        [DefaultPropertyValue(false)]
        bool IsCytazoAgreementAccepted { get; set; }

    }
}
