/*
 * Builds a new DLP policy of type TPolicy for a given category. The object comes from the injected
 * creator and gets a fresh Guid, the parent's Id and a localized default name derived from the
 * category name. Notifications, blocking and event-log writing start off, while attaching objects
 * to incidents and the policy itself start on.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    using System;

    using Enterprise.Common.Localizing;
    using Enterprise.Configuration;
    using Enterprise.Configuration.Subsets.Dlp;

    public class DlpPolicyInitializer<TPolicy> where TPolicy : class, IDlpPolicy
    {
        private readonly IObjectCreator _objectCreator;
        private readonly IResourceProvider _resourceProvider;

        public DlpPolicyInitializer(IObjectCreator objectCreator, IResourceProvider resourceProvider)
        {
            _objectCreator = objectCreator;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// parentCategory is dereferenced directly, so it must not be null. The method is virtual,
        /// so derived initializers can add type-specific defaults on top of these.
        /// </summary>
        public virtual TPolicy InitializeNewPolicySettings(IDlpCategory parentCategory)
        {
            var newPolicySettings = _objectCreator.CreateObject<TPolicy>();

            newPolicySettings.Id = Guid.NewGuid();
            newPolicySettings.CategoryId = parentCategory.Id;
            newPolicySettings.Name = _resourceProvider.GetString_DlpPolicy_DefaultName(parentCategory.Name);

            newPolicySettings.SendNotification = false;
            newPolicySettings.SendToSecurityOfficer = false;
            newPolicySettings.SendToViolator = false;
            newPolicySettings.SendToManager = false;
            newPolicySettings.SendToAdditionalEmailAddresses = false;

            newPolicySettings.BlockObjects = false;
            newPolicySettings.AttachObjectToIncident = true;
            newPolicySettings.Enabled = true;

            newPolicySettings.WriteToEventLogOnIncidentCreated = false;

            return newPolicySettings;
        }
    }
}
