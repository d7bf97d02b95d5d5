/*
 * Immutable pair of a role and an access level with value equality. Two instances are equal when
 * both Role and Access match, and GetHashCode mixes the same two fields, so equal instances hash
 * alike.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    using Enterprise.Configuration.SubsetTraits;

    /// <summary>
    /// Structure representing role and access level to an object.
    /// </summary>
    public sealed class RoleAccess
    {
        public RoleAccess(UserRole role, SubsetAccessLevel access)
        {
            Role = role;
            Access = access;
        }

        public UserRole Role { get; }

        public SubsetAccessLevel Access { get; }

        /// <summary>
        /// Checks equality of two instances.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || other is RoleAccess s && Equals(s);
        }

        public override int GetHashCode()
        {
            // Example: if Role converts to 2 and Access to 1, the hash is 2 * 397 = 794, and 794
            // XOR 1 = 795.
            return ((int)Role * 397) ^ (int)Access;
        }

        public override string ToString()
        {
            // Gives text of the form "Role: <role>, Access: <access>", using the enum names.
            return string.Format("{0}: {1}, {2}: {3}", nameof(Role), Role, nameof(Access), Access);
        }

        /// <summary>
        /// Checks equality of two instances.
        /// </summary>
        private bool Equals(RoleAccess otherRoleAccess)
        {
            if (otherRoleAccess == null)
            {
                return false;
            }

            if (ReferenceEquals(this, otherRoleAccess))
            {
                return true;
            }

            return Role == otherRoleAccess.Role && Access == otherRoleAccess.Access;
        }
    }
}
