/*
 * Holds extra product statistics for sending as XML: which antivirus and antispam features are
 * installed and enabled, the server roles, the Exchange version and a few settings. It adds these
 * to the common statistic data it derives from. Each property is written under a short element
 * name given by its attribute. Renaming a property leaves the output unchanged, but changing an
 * element name changes it.
 */
using System;
using System.Xml.Serialization;
using Enterprise.Common.Cytazo;

namespace Common.Cytazo
{
    [Serializable]
    public class RenviliaProductStatisticAdditionalInfo : CommonProductStatisticAdditionalInfo
    {
        /// <summary>
        /// Any reader of this XML must use the same element names, so keep each name unique within
        /// the class.
        /// </summary>
        [XmlElement("favvs")]
        public bool AntivirusVsapiFeatureInstalled { get; set; }

        [XmlElement("favtr")]
        public bool AntivirusTransportFeatureInstalled { get; set; }

        [XmlElement("fas")]
        public bool AntispamFeatureInstalled { get; set; }

        [XmlElement("avvs")]
        public bool VsapiAntivirusEnabled { get; set; }

        [XmlElement("avtr")]
        public bool TransportAntivirusEnabled { get; set; }

        [XmlElement("as")]
        public bool AntispamEnabled { get; set; }

        [XmlElement("h")]
        public bool IsHub { get; set; }

        [XmlElement("mb")]
        public bool IsMailbox { get; set; }

        [XmlElement("e")]
        public bool IsEdge { get; set; }

        [XmlElement("ev")]
        public string ExchangeVersion { get; set; }

        [XmlElement("af")]
        public bool AttachmentFilteringEnabled { get; set; }

        [XmlElement("sws")]
        public int WhitelistSize { get; set; }

        [XmlElement("bms")]
        public bool IsBackgroundMailboxScanningEnabled { get; set; }

        [XmlElement("bd")]
        public bool IsBasesDistributor { get; set; }

        [XmlElement("ada")]
        public bool IsActiveDirectoryAvailable { get; set; }

        [XmlElement("dcn")]
        public string DagClusterNameHash { get; set; }

        [XmlElement("pf")]
        public string ProfileNameHash { get; set; }

        [XmlElement("cf")]
        public string ConfigurationPathHash { get; set; }
    }
}
