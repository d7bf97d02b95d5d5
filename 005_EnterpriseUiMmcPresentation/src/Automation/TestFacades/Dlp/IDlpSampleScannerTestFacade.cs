using System.ServiceModel;

namespace Enterprise.Automation.TestFacades.Dlp
{
    /// <summary>
    /// The autotests' facade that has the DLP scanner scan a sample.
    /// </summary>
    [ServiceContract]
    public interface IDlpSampleScannerTestFacade
    {
        /// <summary>
        /// Scans the sample; true when no policy detects anything in it.
        /// </summary>
        [OperationContract]
        bool ScanAndReturnIsSampleClean(byte[] sampleContent);
    }
}
