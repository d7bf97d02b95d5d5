/*
 * Groups dashboard statistics: dated verdict statistics for mailbox and transport antivirus plus
 * antispam details, each a property guarded by [Required].
 */
using PostSharp.Patterns.Contracts;

namespace Common.Dashboard
{
    public sealed class StatisticsDetails
    {
        private DatedVerdictStatistics[] mailboxAntivirusStatistics;

        private DatedVerdictStatistics[] transportAntivirusStatistics;

        private AntispamStatisticsDetails antispamStatisticsDetails;

        /// <summary>
        /// Fills every property with an empty array or a new instance, so a default-constructed
        /// object already satisfies the [Required] properties.
        /// </summary>
        public StatisticsDetails()
        {
            this.MailboxAntivirusStatistics = new DatedVerdictStatistics[0];
            this.TransportAntivirusStatistics = new DatedVerdictStatistics[0];
            this.AntispamStatisticsDetails = new AntispamStatisticsDetails();
        }

        /// <summary>
        /// Arrays are stored by reference, not copied, so later changes the caller makes to them
        /// show up here. [Required] rejects null arguments but still allows empty arrays.
        /// </summary>
        public StatisticsDetails([Required] DatedVerdictStatistics[] mailboxAntivirusStatistics, [Required] DatedVerdictStatistics[] transportAntivirusStatistics, [Required] AntispamStatisticsDetails antispamStatisticsDetails)
        {
            this.MailboxAntivirusStatistics = mailboxAntivirusStatistics;
            this.TransportAntivirusStatistics = transportAntivirusStatistics;
            this.AntispamStatisticsDetails = antispamStatisticsDetails;
        }

        /// <summary>
        /// The setter stores the array as given; the [Required] attribute, not the accessor body,
        /// is what refuses null.
        /// </summary>
        [Required]
        public DatedVerdictStatistics[] MailboxAntivirusStatistics
        {
            get
            {
                return this.mailboxAntivirusStatistics;
            }

            set
            {
                this.mailboxAntivirusStatistics = value;
            }
        }

        [Required]
        public DatedVerdictStatistics[] TransportAntivirusStatistics
        {
            get
            {
                return this.transportAntivirusStatistics;
            }

            set
            {
                this.transportAntivirusStatistics = value;
            }
        }

        [Required]
        public AntispamStatisticsDetails AntispamStatisticsDetails
        {
            get
            {
                return this.antispamStatisticsDetails;
            }

            set
            {
                this.antispamStatisticsDetails = value;
            }
        }
    }
}
