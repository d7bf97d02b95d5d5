using System;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Writes the product's event of an incidents backup.
    /// </summary>
    public interface IDlpIncidentArchivingEventLogger
    {
        void LogArchivingWasRequested(string actingUserDisplayName, uint incidentsCount, DateTime minDetectionTimeUtc, DateTime maxDetectionTimeUtc);
    }
}
