using Enterprise.Common.Logging;

namespace Enterprise.Common.ServiceInfrastructure
{
    /// <summary>
    /// The events of the role check of a service's callers.
    /// </summary>
    public enum RoleBasedAuthorizationManagerLoggingEvents
    {
        /// <summary>
        /// A caller that is not a member of the service's role was refused.
        /// </summary>
        [EventSeverity(EventSeverity.Warning)]
        AccessDenied
    }
}
