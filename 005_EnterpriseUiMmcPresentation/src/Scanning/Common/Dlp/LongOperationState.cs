using System.Runtime.Serialization;

namespace Enterprise.Scanning.Common.Dlp
{
    /// <summary>
    /// The progress of a long operation on the DLP server: the caption of its stage and the work done of all.
    /// </summary>
    [DataContract]
    public sealed class LongOperationState
    {
        [DataMember]
        public string CurrentStageCaption { get; set; }

        [DataMember]
        public int TotalWork { get; set; }

        [DataMember]
        public int WorkProcessed { get; set; }
    }
}
