using System.Runtime.Serialization;

namespace Enterprise.Scanning.Common.Dlp.Fingerprinting
{
    /// <summary>
    /// The detail of a fault that the DLP server returns when an operation on a fingerprint category fails.
    /// </summary>
    [DataContract]
    public sealed class FingerprintingCategoryOperationErrorDescription
    {
        public FingerprintingCategoryOperationErrorDescription(FingerprintCategoryOperationStatus operationStatus)
        {
            OperationStatus = operationStatus;
        }

        [DataMember]
        public FingerprintCategoryOperationStatus OperationStatus { get; private set; }
    }
}
