using System;
using System.ServiceModel;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Writes the product's event of an incidents backup.
    /// </summary>
    [ServiceContract]
    public interface IDlpIncidentArchivingEventLogger
    {
        [OperationContract]
        void LogArchivingWasRequested(string actingUserDisplayName, uint incidentsCount, DateTime minDetectionTimeUtc, DateTime maxDetectionTimeUtc);
    }
}
