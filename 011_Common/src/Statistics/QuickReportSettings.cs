namespace Common.Statistics
{
    using System;

    using Enterprise.Common;

    using global::Configuration.SecurityForExchange.Statistics;

    /// <summary>
    /// This struct contains settings for quick report. Through communication with scheduled task these settings
    /// are serialized and passed to report generation process. After that the report generation process is able to
    /// deserialize this setting and use them to read report template and report filters.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public struct QuickReportSettings
    {
        /// <summary>
        /// Every field is marked DataMember, so it survives serialization to the report generation
        /// process. A new field needs the attribute too, or it arrives with its default value.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        string _name;
        
        [System.Runtime.Serialization.DataMember]
        ReportArea _reportArea;
        
        [System.Runtime.Serialization.DataMember]
        ReportType _reportType;
        
        [System.Runtime.Serialization.DataMember]
        DateTime _timeFrameStart;
        
        [System.Runtime.Serialization.DataMember]
        DateTime _timeFrameEnd;
        
        /// <summary>
        /// The offset is kept as raw ticks instead of a TimeSpan, so it serializes as a plain long.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        long _utcOffsetTicks;
        
        [System.Runtime.Serialization.DataMember]
        ReportDetalization _detalization;

        /// <summary>
        /// Initializes a new instance of the QuickReportSettings struct.
        /// </summary>
        public QuickReportSettings(string name, ReportType reportType, ReportDetalization detalization, DateTime timeFrameStart, DateTime timeFrameEnd, long utcOffsetTicks, ReportArea reportArea)
        {
            // Validation runs before any field is assigned. Invalid input throws, and no struct is
            // built.
            ValidateValues(name, timeFrameStart, timeFrameEnd);

            _name = name;
            _reportType = reportType;
            _detalization = detalization;
            _timeFrameStart = timeFrameStart;
            _timeFrameEnd = timeFrameEnd;
            _utcOffsetTicks = utcOffsetTicks;
            _reportArea = reportArea;
        }

        /// <summary>
        /// Name of report
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Report area, which should be used for statistics generation.
        /// </summary>
        public ReportArea ReportArea
        {
            get { return _reportArea; }
        }

        /// <summary>
        /// Report type, which should be used for statistics generation.
        /// </summary>
        public ReportType ReportType
        {
            get { return _reportType; }
        }

        /// <summary>
        /// Start of timeframe for statistics
        /// </summary>
        public DateTime TimeFrameStart
        {
            get { return _timeFrameStart; }
        }

        /// <summary>
        /// End of timeframe for statistics
        /// </summary>
        public DateTime TimeFrameEnd
        {
            get { return _timeFrameEnd; }
        }

        /// <summary>
        /// Gets the UTC Offset in Ticks
        /// </summary>
        public long UtcOffsetTicks
        {
            get { return _utcOffsetTicks; }
        }

        /// <summary>
        /// Report statistics detalization.
        /// </summary>
        public ReportDetalization Detalization
        {
            get { return _detalization; }
        }

        /// <summary>
        /// Validates report setting values.
        /// </summary>
        private static void ValidateValues(string name, DateTime fromDate, DateTime toDate)
        {
            // The name must not be empty.
            Guard.CheckNotEmpty(name, "name");
            // The start must be strictly after the date part of the FILETIME epoch, taken in local
            // time. This matches the minimum that ReportGeneratorChecks enforces.
            Guard.CheckTrue<ArgumentOutOfRangeException>(fromDate > DateTimeOffset.FromFileTime(0L).Date, () => new ArgumentOutOfRangeException("fromDate", "It's so long time ago!"));
            // A start equal to the end is allowed, so a zero-length time frame passes validation.
            Guard.CheckTrue<ArgumentException>(fromDate <= toDate, () => new ArgumentException("Start date should be the same or later than end date."));
        }
    }
}
