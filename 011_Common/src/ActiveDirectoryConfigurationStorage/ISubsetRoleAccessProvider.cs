/*
 * Gives the role access rules that apply to a settings subset type.
 */
using System;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface ISubsetRoleAccessProvider
    {
        RoleAccess[] GetAccessForSubset(Type subset);
    }
}
