/*
 * Supplies descriptors for the counters that time each interceptor. Each pairs a fixed English
 * counter name with a lookup that fetches the localized description from whatever resource
 * provider is passed in later.
 */
using Enterprise.Common;
using Enterprise.Common.Localizing;

namespace Common.PerformanceCounters
{
	public static class InterceptorCounterDescriptors
	{
		/// <summary>
		/// Every read of these getters builds a new descriptor, so two reads of the same property
		/// are equal in content but never the same instance.
		/// </summary>
		public static PerformanceCounterDescriptor MailboxAntivirus
		{
			get
			{
				return new PerformanceCounterDescriptor("Time spent in Antivirus interceptor (Mailbox)", resourceProvider => resourceProvider.GetString_PerformanceCounters_MailboxAntivirusInterceptorDescription());
			}
		}

		public static PerformanceCounterDescriptor TransportAntivirus
		{
			get
			{
				return new PerformanceCounterDescriptor("Time spent in Antivirus interceptor (Transport)", resourceProvider => resourceProvider.GetString_PerformanceCounters_TransportAntivirusInterceptorDescription());
			}
		}

		public static PerformanceCounterDescriptor TransportDlp
		{
			get
			{
				return new PerformanceCounterDescriptor("Time spent in Dlp interceptor (Transport)", resourceProvider => resourceProvider.GetString_PerformanceCounters_TransportDlpInterceptorDescription());
			}
		}

		public static PerformanceCounterDescriptor TransportAntispam
		{
			get
			{
				return new PerformanceCounterDescriptor("Time spent in Antispam interceptor", resourceProvider => resourceProvider.GetString_PerformanceCounters_TransportAntispamInterceptorDescription());
			}
		}
	}
}
