/*
 * Supplies audit data whose user name comes from UserLoginExtractor.GetWcfUserLogin, leaving the
 * rest of the audit behaviour to the base provider.
 */
using Enterprise.Common;
using Enterprise.Configuration.Persistence;

namespace Common.Configuration
{
    public class WcfAuditDataProvider : AuditDataProviderBase
    {
        public WcfAuditDataProvider(ISubsetTypeManager subsetTypeManager)
            : base(subsetTypeManager)
        {
        }

        protected override string GetUserName()
        {
            return UserLoginExtractor.GetWcfUserLogin();
        }
    }
}
