/*
 * Lists the kinds of module error the dashboard can report, and links the enum to its localizer
 * through an attribute.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    [EnumLocalizerType(typeof(DlpModuleErrorTypeLocalizer))]
    public enum DlpModuleErrorType
    {
        NotInstalled,
        ServerUnavailable,
        DatabaseConnection,
        Scanning,
        License
    }
}
