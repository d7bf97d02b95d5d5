using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Enterprise.Backup.MetadataStore;

namespace ServerStandIn
{
    /// <summary>
    /// Stands in for the product server's database of DLP incidents, as seeded data: the incidents of
    /// Incidents/incidents.xml, each kept as its XML (the DlpIncident as the incidents store holds it) under its display
    /// id as its metadata id, and the objects attached to some of them, the files Incidents/&lt;display id&gt;.eml.
    /// </summary>
    public sealed class SeededIncidents
    {
        private readonly string _folder;

        public SeededIncidents(string folder)
        {
            _folder = folder;
            Incidents = XElement.Load(Path.Combine(folder, "incidents.xml")).Elements("DlpIncident")
                .Select(incident => new Metadata { MetadataId = (int)incident.Element("IncidentDisplayId"), Xml = incident.ToString() })
                .ToList();
        }

        public IList<Metadata> Incidents { get; }

        public int Count => Incidents.Count;

        public int AttachedObjectsCount => Incidents.Count(incident => File.Exists(GetAttachedObjectPath(incident.MetadataId)));

        /// <summary>The file of the object attached to the incident; there is none when the incident has no object.</summary>
        public string GetAttachedObjectPath(int metadataId)
        {
            return Path.Combine(_folder, metadataId + ".eml");
        }
    }
}
