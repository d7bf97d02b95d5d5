/*
 * Groups the three scan-time calculators, for transport antivirus, mailbox antivirus and antispam
 * scanning, into one object so they can be passed together.
 */
namespace Common.Cytazo
{
	public sealed class ScannerPerformanceCountersForZuf
	{
		public ScannerPerformanceCountersForZuf(IAverageScanTimeSamplesCalculator antivirusTransport, IAverageScanTimeSamplesCalculator antivirusMailbox, IAverageScanTimeSamplesCalculator antispam)
		{
			AntivirusTransport = antivirusTransport;
			AntivirusMailbox = antivirusMailbox;
			Antispam = antispam;
		}

		public IAverageScanTimeSamplesCalculator AntivirusTransport { get; }

		public IAverageScanTimeSamplesCalculator AntivirusMailbox { get; }

		public IAverageScanTimeSamplesCalculator Antispam { get; }
	}
}
