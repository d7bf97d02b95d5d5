/*
 * Maps scanning task types to localized display names, asking the resource provider on each call.
 * Only Full and Custom get entries, so any other value is absent from the returned dictionary.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;

namespace Common.Logging
{
    public sealed class AntivirusScanningTaskTypeLocalizer : EnumLocalizer<AntivirusScanningTaskType>
    {
        public override IDictionary<AntivirusScanningTaskType, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            return new Dictionary<AntivirusScanningTaskType, string>
            {
                {
                    AntivirusScanningTaskType.Full,
                    resourceProvider.GetString_Antivirus_ScanningTaskTypeFull()
                    },
                {
                    AntivirusScanningTaskType.Custom,
                    resourceProvider.GetString_Antivirus_ScanningTaskTypeCustom()
                }
            };
        }
    }
}
