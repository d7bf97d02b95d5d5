using System;

namespace Enterprise.Common.Dlp
{
    public static class DlpConstants
    {
        /// <summary>
        /// Maximum DetectContexts count for a violation taken place inside an item.
        /// </summary>
        public const int MaxDetectContextsForFile = 10;
		
        /// <summary>
        /// Maximum DetectContexts count for a violation containing inside a category.
        /// </summary>
        public const int MaxDetectContextsForCategory = 50;

        /// <summary>
        /// Maximum violations count to save per item.
        /// </summary>
        public const int MaxDetectedViolationsCount = 1000;
        
        /// <summary>
        /// The variable sets the depth of subject in text in which the terms will be found.
        /// </summary>
        public const int DetectContextTermPadding = 20;
        
        /// <summary>
        /// Maximum DetectContext length.
        /// </summary>
        public static UInt32 MaxDetectContextLength
        {
            get
            {
                // The limit is checked on each read: if the enabler file is in the product binary
                // directory the limit is 100000, otherwise 500.
                return SpecialBehaviourFileExistsChecker.DoesFileExistInProductBinaryDirectory(
                    "large-detection-context.enabler")
                           ? 100000u
                           : 500u;
            }
        }

        /// <summary>
        /// Maximum DetectContext length for template fingerprinting.
        /// </summary>
        public static UInt32 MaxTemplateDetectContextLength
        {
            get
            {
                // Uses the same enabler file as MaxDetectContextLength; the default here is 1000
                // instead of 500.
                return SpecialBehaviourFileExistsChecker.DoesFileExistInProductBinaryDirectory(
                    "large-detection-context.enabler")
                           ? 100000u
                           : 1000u;
            }
        }


        /// <summary>
        /// Stream read timeout value  for importing categories from csv
        /// </summary>
        public const int CsvStreamReadTimeoutInSeconds = 30;

        /// <summary>
        /// These event ids are not in numeric order. Any new id must not reuse an existing value.
        /// </summary>
        public const int DlpIncidentCreatedEventId = 16000;
        public const int SecurityOfficerEmailsNotConfiguredEventId = 16501;
        public const int DlpIncidentDataSavingRequestedEventId = 16012;
        public const int DlpIncidentDataArchivingRequestedEventId = 16013;
        public const int DlpSdfCategoryImportFormatErrorEventId = 16015;
        public const int DlpVendorCategoriesWereAddedEventId = 16100;

        /// <summary>
        /// Matching threshold for quote fingerprinting.
        /// </summary>
        public const int QuoteFingerprintingMatchingThreshold = 1;

        /// <summary>
        /// Minimal data limit for quote fingerprinting.
        /// </summary>
        public const int QuoteFingerprintingMinimalDataLimit = 1000;

        /// <summary>
        /// Percentage of the sample size used to determine fingerprinting match 
        /// matching threshold. The number is mulitiplied by the configured value.
        /// sample size length * configured value / 100.
        /// </summary>
        public const int TemplateFingerprintingMatchingMinPercent = 50;

        /// <summary>
        /// Percentage of the matching size to determine that a document will be used.
        /// The number is mulitiplied by the sample length.
        /// matching size length * configured value / 100.
        /// </summary>
        public const int TemplateFingerprintingMatchingMaxPercent = 90;

        /// <summary>
        /// Minimal data limit for template fingerprinting.
        /// </summary>
        public const int TemplateFingerprintingMinimalDataLimit = 250;

        /// <summary>
        /// The value that is used for the whole enterprise when
        /// there is no violator id.
        /// </summary>
        public static readonly Guid DlpUnknownViolatorId = Guid.Empty;
    }
}
