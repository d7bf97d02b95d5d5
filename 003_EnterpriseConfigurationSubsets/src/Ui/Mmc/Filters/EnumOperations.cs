/*
 * The two comparison operators a UI filter can apply, with a localizer type attached.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
    [EnumLocalizerType(typeof(EnumOperationsLocalizer))]
    public enum EnumOperations
    {
        Equals,
        NotEquals
    }
}
