using System.Runtime.Serialization;

namespace Enterprise.Statistics
{
    /// <summary>
    /// A generated report: its name and its HTML body.
    /// </summary>
    [DataContract]
    public sealed class Report
    {
        public Report(string name, string body)
        {
            Name = name;
            Body = body;
        }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string Body { get; private set; }
    }
}
