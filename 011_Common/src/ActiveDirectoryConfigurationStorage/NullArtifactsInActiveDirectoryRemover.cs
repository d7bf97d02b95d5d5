/*
 * Profile-artifacts remover that does nothing: any profile name is accepted and nothing in Active
 * Directory changes.
 */
using Enterprise.Common.ActiveDirectory;
using PostSharp.Patterns.Diagnostics;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public class NullArtifactsInActiveDirectoryRemover : IProfileArtifactsInActiveDirectoryRemover
	{
		[Log(AttributeExclude = true)]
		public void RemoveProfileArtifacts(string profileName)
		{
		}
	}
}
