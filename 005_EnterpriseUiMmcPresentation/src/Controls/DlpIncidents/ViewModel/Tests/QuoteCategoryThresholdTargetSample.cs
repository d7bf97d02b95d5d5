using System;
using System.IO;

using Enterprise.Common;
using Enterprise.Common.ExtensionAlgorithms;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    internal sealed class QuoteCategoryThresholdTargetSample
    {
        private readonly string m_sampleFilePath;
        private readonly string m_name;
        private readonly int m_thresholdLevel;
        private readonly bool m_mustBeDetected;

        private const char PartsSeparator = '_';

        /// <summary>
        /// inits quote category threshold target test case
        /// </summary>
        /// <param name="samplePath">File name must be formatted:
        /// SamplePath = [name]_[thresholdLevel]_[P]
        /// [name] - name of the target
        /// [thresholdLevel] - number between 1 and 7
        /// [P] = p in case of positive case, otherwise - negative
        /// Sample path should be stored absolutely.
        /// </param>
        public QuoteCategoryThresholdTargetSample(string samplePath)
        {
            m_sampleFilePath = samplePath;
            // The directory and extension are dropped before splitting, so "invoice_3_p.txt" gives
            // name "invoice", level 3 and a positive case. A name containing '_' yields more than
            // three parts and is rejected.
            string[] parts = Path.GetFileNameWithoutExtension(samplePath)?.Split(PartsSeparator);
            if (parts == null || parts.Length != 3)
                throw new ArgumentException("Target samples name should contains three part.");
            m_name = parts[0];
            // Throws if the middle part is not an integer; the 1 to 7 range is not checked here.
            m_thresholdLevel = int.Parse(parts[1]);
            // Any third part other than "p" or "P" makes this a negative case.
            m_mustBeDetected = CommonAlgorithms.EqualsIgnoreCase(parts[2], "p");
        }

        public string SamplePath
        {
            get { return m_sampleFilePath; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public int ThresholdLevel
        {
            get { return m_thresholdLevel; }
        }

        public bool MustBeDetected
        {
            get { return m_mustBeDetected; }
        }
    }
}
