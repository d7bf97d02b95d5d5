using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// One stored item: its id in the store and its XML.
    /// </summary>
    [DataContract]
    public class Metadata
    {
        [DataMember]
        public int MetadataId { get; set; }

        [DataMember]
        public string Xml { get; set; }
    }
}
