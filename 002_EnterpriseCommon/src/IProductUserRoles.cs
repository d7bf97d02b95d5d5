namespace Enterprise.Common
{
    /// <summary>
    /// The product roles that the current user holds.
    /// </summary>
    public interface IProductUserRoles
    {
        bool IsProductAdministrator { get; }

        bool IsSecurityOfficer { get; }

        bool IsAvOperator { get; }

        bool IsAvSecurityOfficer { get; }
    }
}
