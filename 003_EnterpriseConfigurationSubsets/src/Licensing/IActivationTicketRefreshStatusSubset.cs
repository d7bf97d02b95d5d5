using Enterprise.Common.Licensing;

namespace Enterprise.Configuration.Subsets.Licensing
{
    /// <summary>
    /// How the last refresh of the activation ticket ended.
    /// </summary>
    public interface IActivationTicketRefreshStatusSubset
    {
        LicenseOperationStatusCode LastStatusCode { get; set; }
    }
}
