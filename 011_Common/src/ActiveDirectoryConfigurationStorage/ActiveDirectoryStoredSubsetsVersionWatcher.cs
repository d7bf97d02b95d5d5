using Configuration.SecurityForExchange.SubsetsClassification;
using Enterprise.Common;
using Enterprise.Common.Threading;
using Enterprise.Configuration;

namespace Common.ActiveDirectoryConfigurationStorage
{
    /// <summary>
    /// Watches versions of the shared subsets only, the set that lives in the directory rather than
    /// in per-server files.
    /// </summary>
    [Concurrent]
    public class ActiveDirectoryStoredSubsetsVersionWatcher : SubsetsVersionWatcher
    {
        public ActiveDirectoryStoredSubsetsVersionWatcher(SubsetsVersionWatcherParams parameters)
            : base(parameters, SubsetsClassifier.GetSharedSubsets())
        {

        }
    }
}
