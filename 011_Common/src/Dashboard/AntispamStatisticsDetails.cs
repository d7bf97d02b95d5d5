using PostSharp.Patterns.Diagnostics;

namespace Common.Dashboard
{
    /// <summary>
    /// Represents antispam statistic.
    /// </summary>

    [Log(AttributeExclude = true)]
    public sealed class AntispamStatisticsDetails
    {
        private ContentReputationStatistics contentReputationStatistics;

        private DatedVerdictStatistics[] datedVerdictStatistics;

        /// <summary>
        /// Initializes a new instance of the <see cref="AntispamStatisticsDetails" /> class.
        /// </summary>
        public AntispamStatisticsDetails()
        {
            // The default instance starts with an empty array rather than null so it can be
            // enumerated without checks.
            this.ContentReputationStatistics = new ContentReputationStatistics();
            this.DatedVerdictStatistics = new DatedVerdictStatistics[0];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AntispamStatisticsDetails" /> class.
        /// </summary>
        /// <param name="contentReputationStatistics">The content reputation statistics.</param>
        /// <param name="datedVerdictStatistics">The verdict statistics.</param>
        public AntispamStatisticsDetails(ContentReputationStatistics contentReputationStatistics, DatedVerdictStatistics[] datedVerdictStatistics)
        {
            this.ContentReputationStatistics = contentReputationStatistics;
            // The array is stored without copying, so the caller and this object share it and
            // either can change its items; null is accepted.
            this.DatedVerdictStatistics = datedVerdictStatistics;
        }

        /// <summary>
        /// Gets or sets the content reputation statistics.
        /// </summary>
        /// <value>The content reputation statistics.</value>
        public ContentReputationStatistics ContentReputationStatistics
        {
            get
            {
                return this.contentReputationStatistics;
            }
            // Setters accept null, which undoes the non-null defaults of the parameterless
            // constructor.
            set
            {
                this.contentReputationStatistics = value;
            }
        }

        /// <summary>
        /// Gets or sets the verdict statistics.
        /// </summary>
        /// <value>The verdict statistics.</value>
        public DatedVerdictStatistics[] DatedVerdictStatistics
        {
            get
            {
                return this.datedVerdictStatistics;
            }
            set
            {
                this.datedVerdictStatistics = value;
            }
        }
    }
}
