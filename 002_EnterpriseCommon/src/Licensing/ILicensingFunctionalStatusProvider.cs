using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// Tells whether the licence lets the product work, and if not, why.
    /// </summary>
    public interface ILicensingFunctionalStatusProvider
    {
        bool IsLicenseFunctional { get; }

        InvalidityReason InvalidityReason { get; }
    }
}
