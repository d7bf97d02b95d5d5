using System.Security.Principal;

using Enterprise.Common.ExtensionAlgorithms;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Answers group membership from flags given with the names of the four product groups, without
    /// any directory lookup: every account is a member of the groups whose flag is set.
    /// </summary>
    public sealed class DomainUserMemberOfGroupCheckerStub : IDomainUserMemberOfGroupChecker
    {
        private readonly bool _isProductAdministrator;
        private readonly bool _isSecurityOfficer;
        private readonly bool _isAvOperator;
        private readonly bool _isAvSecurityOfficer;
        private readonly string _productAdministratorsGroupName;
        private readonly string _securityOfficersGroupName;
        private readonly string _avOperatorsGroupName;
        private readonly string _avSecurityOfficersGroupName;

        public DomainUserMemberOfGroupCheckerStub(
            bool isProductAdministrator,
            bool isSecurityOfficer,
            bool isAvOperator,
            bool isAvSecurityOfficer,
            string productAdministratorsGroupName,
            string securityOfficersGroupName,
            string avOperatorsGroupName,
            string avSecurityOfficersGroupName)
        {
            _isProductAdministrator = isProductAdministrator;
            _isSecurityOfficer = isSecurityOfficer;
            _isAvOperator = isAvOperator;
            _isAvSecurityOfficer = isAvSecurityOfficer;
            _productAdministratorsGroupName = productAdministratorsGroupName;
            _securityOfficersGroupName = securityOfficersGroupName;
            _avOperatorsGroupName = avOperatorsGroupName;
            _avSecurityOfficersGroupName = avSecurityOfficersGroupName;
        }

        /// <summary>
        /// Group names are compared without regard to case; any other group gives false.
        /// </summary>
        public bool IsUserMemberOfGroup(SecurityIdentifier userSecurityIdentifier, string groupName)
        {
            return (_isProductAdministrator && groupName.EqualsIgnoreCase(_productAdministratorsGroupName))
                || (_isSecurityOfficer && groupName.EqualsIgnoreCase(_securityOfficersGroupName))
                || (_isAvOperator && groupName.EqualsIgnoreCase(_avOperatorsGroupName))
                || (_isAvSecurityOfficer && groupName.EqualsIgnoreCase(_avSecurityOfficersGroupName));
        }
    }
}
