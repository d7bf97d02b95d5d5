using System.ServiceModel;

namespace Enterprise.Common.FileStorageRemoteInterfaces
{
    /// <summary>
    /// The server's service that streams the object attached to a DLP incident.
    /// </summary>
    [ServiceContract]
    public interface IDlpIncidentFileContentProvider : IFileContentProvider
    {
    }
}
