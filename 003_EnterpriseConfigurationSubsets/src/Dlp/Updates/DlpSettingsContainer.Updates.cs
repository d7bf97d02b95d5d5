/*
 * Reads the DLP update description from dlpupdatedescription.xml under the bases folder given at
 * construction. GetDlpUpdateDescription deserializes the file's text.
 * GetDlpUpdateDescriptionTextOrEmpty returns the raw text, or an empty string when the file does
 * not exist.
 */
using System.IO;
using Enterprise.Common.XmlSerialization;

namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    public sealed class DlpUpdateDescriptionProvider : IDlpUpdateDescriptionProvider
    {
        private readonly IXmlSerializerProvider _xmlSerializerProvider;
        private readonly string _dlpConfigurationFilePath;

        public DlpUpdateDescriptionProvider(IXmlSerializerProvider xmlSerializerProvider, string dlpBasesPath)
        {
            _xmlSerializerProvider = xmlSerializerProvider;
            _dlpConfigurationFilePath = Path.Combine(dlpBasesPath, "dlpupdatedescription.xml");
        }

        public DlpUpdateDescription GetDlpUpdateDescription()
        {
            // There is no existence check here, so a missing file surfaces as the exception from
            // File.ReadAllText.
            var dlpUpdateDescription = _xmlSerializerProvider.Deserialize<DlpUpdateDescription>(GetDlpUpdateDescriptionText());
            // A missing module list becomes an empty array, so callers can enumerate it without a
            // null check.
            dlpUpdateDescription.ModuleFileNames = dlpUpdateDescription.ModuleFileNames ?? new string[0];
            return dlpUpdateDescription;
        }

        public string GetDlpUpdateDescriptionTextOrEmpty()
        {
            if (!File.Exists(_dlpConfigurationFilePath))
            {
                return string.Empty;
            }
            return GetDlpUpdateDescriptionText();
        }

        private string GetDlpUpdateDescriptionText()
        {
            return File.ReadAllText(_dlpConfigurationFilePath);
        }
    }
}
