/*
 * Decides how a task is bound to a server. Fixed is value 0, the enum's default.
 */
namespace Enterprise.Configuration.Subsets
{
    public enum TaskServerBoundingType
    {
        Fixed,
        AutomaticMigration,
        AnyServerWithLoadBalancing
    }
}
