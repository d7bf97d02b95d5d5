namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// An LDAP domain controller resolver that can also choose another controller.
    /// </summary>
    public interface ILdapDcResolverWithAvailabilitySelector : ILdapDcResolver, IDomainControllerSelector
    {
    }
}
