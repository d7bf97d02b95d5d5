/*
 * Localized states of a product component; the implicit values run from 0 (NotInstalled) to 4
 * (ImpossibleToInstall).
 */
using Enterprise.Common.Localizing;

namespace Common.Dashboard
{
    [EnumLocalizerType(typeof(ProductComponentStateLocalizer))]
    public enum ProductComponentState
    {
        NotInstalled,
        TurnedOff,
        Running,
        WorksWithErrors,
        ImpossibleToInstall
    }
}
