using System.ServiceModel;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Whether an incident was restored, or was left because the store holds it already.
    /// </summary>
    [MessageContract]
    public sealed class IncidentRestoringResult
    {
        private IncidentRestoringResult()
        {
        }

        public IncidentRestoringResult(bool isSucceeded)
        {
            IsSucceeded = isSucceeded;
        }

        [MessageBodyMember]
        public bool IsSucceeded { get; private set; }
    }
}
