using System;
using System.Collections.Generic;
using System.Linq;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Tells which of the product's policies check the messages that a user sends: a policy of all senders, or one
    /// whose affected objects hold the user, unless its excluded objects hold the user. A group holds its members,
    /// however nested.
    /// </summary>
    public sealed class RenviliaUiPolicyApplicabilityTester : IUiPolicyApplicabilityTester<IRenviliaDlpPolicy>
    {
        private readonly IGroupMembersProvider _groupMembersProvider;

        public RenviliaUiPolicyApplicabilityTester(IGroupMembersProvider groupMembersProvider)
        {
            _groupMembersProvider = groupMembersProvider;
        }

        public IEnumerable<UiPolicyApplicabilityTesterResult<IRenviliaDlpPolicy>> TestPoliciesApplicability(IEnumerable<IRenviliaDlpPolicy> policies, Guid userObjectGuid)
        {
            return policies
                .Select(policy => new UiPolicyApplicabilityTesterResult<IRenviliaDlpPolicy>(policy, IsApplicable(policy.SendersVerificationSettings, userObjectGuid)))
                .ToArray();
        }

        private bool IsApplicable(IRenviliaDlpPolicySendersVerificationSettings senders, Guid userObjectGuid)
        {
            bool isAffected = senders.UserVerificationMode == DlpPolicyUserVerificationMode.All || Holds(senders.AffectedObjects, userObjectGuid);
            return isAffected && !Holds(senders.ExcludedObjects, userObjectGuid);
        }

        private bool Holds(IDlpObjectsList objects, Guid userObjectGuid)
        {
            return objects != null && objects.List != null && objects.List.Any(adObject => adObject.ObjectGuid == userObjectGuid
                || (adObject.IsContainer && _groupMembersProvider.GetGroupUsers(adObject.ObjectGuid).Any(user => user.ObjectGuid == userObjectGuid)));
        }
    }
}
