namespace Common
{
    /// <summary>
    /// Tells which Exchange roles are installed on this machine.
    /// </summary>
    public interface IExchangeRolesProvider
    {
        bool IsHubTransportRoleExist { get; }

        bool IsEdgeTransportRoleExist { get; }

        bool IsMailboxRoleExist { get; }
    }
}
