using System;

namespace Enterprise.Pelnelix.Interfaces.ZufLight
{
    /// <summary>
    /// Represent statistics used for product health monitoring.
    /// </summary>
    [Serializable]
    public sealed class ZufLightStatistics
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZufLightStatistics"/> class.
        /// </summary>
        /// <param name="failedComponentId">Failed component</param>
        /// <param name="failureKind">How it failed</param>
        public ZufLightStatistics(FailedComponentId failedComponentId, FailureKind failureKind)
        {
            // BasesDate is not set here and stays DateTime.MinValue until assigned.
            ComponentId = failedComponentId;
            FailureKind = failureKind;
            // AdditionalInfo starts empty, not null; neither this class nor its setter applies
            // ZufConstants.MaxAdditionalInfoLength.
            AdditionalInfo = string.Empty;
        }

        /// <summary>
        /// Gets or sets Failed component
        /// </summary>
        public FailedComponentId ComponentId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets How it failed
        /// </summary>
        public FailureKind FailureKind
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets Application bases date (UTC)
        /// </summary>
        public DateTime BasesDate
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets Any additional information relevant to the event
        /// </summary>
        public string AdditionalInfo
        {
            get; set;
        }

        /// <summary>
        /// Returns human-readable statistics for logging and debugging purpose only.
        /// Not intended to be localized.
        /// </summary>
        public override string ToString()
        {
            // Example: "ComponentId=Antivirus;FailureKind=Crash;BasesDate=...;AdditionalInfo=".
            // Enum names are printed and the date uses the current culture.
            return string.Format("ComponentId={0};FailureKind={1};", ComponentId, FailureKind) + string.Format("BasesDate={0};AdditionalInfo={1}", BasesDate, AdditionalInfo);
        }
    }
}
