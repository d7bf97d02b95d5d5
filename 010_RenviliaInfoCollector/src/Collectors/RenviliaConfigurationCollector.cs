/*
 * Gathers RENVILIA configuration into one archive by running two child collectors in a fixed
 * order: local file subsets first, then Active Directory subsets. Both children share this
 * collector's logger and write into the same archive under separate folder names.
 */
using Enterprise.Common.Archiving;
using Enterprise.Common.Collections;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;

namespace Renvilia.InfoCollector.Collectors
{
	/// <summary>
	/// Collects RENVILIA configuration information.
	/// </summary>
	public sealed class RenviliaConfigurationCollector : InfoCollectorBase<IArchive>
	{
		private readonly InfoCollectorBase<IArchive>[] _collectors;

		#region Constructor

		public RenviliaConfigurationCollector(RuntimeEnvironmentBase renviliaEnvironment, InfoCollectorLogger logger) : base(logger)
		{
			// The distinct folder names keep each child's output apart in the archive, and the
			// array order sets the collection order.
			_collectors = new InfoCollectorBase<IArchive>[]
            {
                new FileSubsetsCollector(renviliaEnvironment, Logger, "FileSubsets"),
                new ActiveDirectorySubsetsCollector(Logger, "ADSubsets")
            };
		}

		#endregion

		#region Overrides

		public override string Description
		{
			get { return "RENVILIA configuration"; }
		}

		#endregion

		#region Overrides of InfoCollectorBase<IArchive>

		protected override void InternalCollectInto(IArchive archive)
		{
            _collectors.ForEach
            (
            collector =>
                {
                    collector.CollectInto(archive);
                }
            );			
		}

		#endregion
	}
}
