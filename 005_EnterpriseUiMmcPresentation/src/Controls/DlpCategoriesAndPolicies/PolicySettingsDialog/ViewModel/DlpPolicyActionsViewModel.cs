using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.WizardView;
using Enterprise.Ui.Mmc.Presentation.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.PolicySettingsDialog.ViewModel
{
    /// <summary>
    /// Exposes a policy's incident severity, notification recipients and object handling for
    /// binding. Every setter writes straight through to the policy.
    /// </summary>
    public sealed class DlpPolicyActionsViewModel : DlpPolicyEditingViewModel
    {
        private readonly IDlpPolicy _dlpPolicy;

        /// <summary>
        /// The page edits the given policy in place.
        /// </summary>
        public DlpPolicyActionsViewModel(IDlpPolicy dlpPolicy, IResourceProvider resourceProvider)
            : base(resourceProvider.GetString_DlpPolicyEditingDialog_Actions(), "DlpEditPolicyDialog_ActionsTab")
        {
            _dlpPolicy = dlpPolicy;
        }

        public DlpIncidentSeverity Severity
        {
            get { return _dlpPolicy.Severity; }
            set
            {
                _dlpPolicy.Severity = value;
                InvokePropertyChanged(() => Severity);
            }
        }

        /// <summary>
        /// Raises a change only when the value really differs, so recipient setters can recompute
        /// it without raising redundant notifications.
        /// </summary>
        public bool SendNotification
        {
            get { return _dlpPolicy.SendNotification; }
            set
            {
                if (_dlpPolicy.SendNotification != value)
                {
                    _dlpPolicy.SendNotification = value;
                    InvokePropertyChanged(() => SendNotification);
                }
            }
        }

        /// <summary>
        /// Each recipient setter stores its flag first and then recomputes SendNotification, which
        /// reads the stored flags back.
        /// </summary>
        public bool SendToSecurityOfficer
        {
            get { return _dlpPolicy.SendToSecurityOfficer; }
            set
            {
                _dlpPolicy.SendToSecurityOfficer = value;
                UpdateSendNotification();
            }
        }

        public bool SendToViolator
        {
            get { return _dlpPolicy.SendToViolator; }
            set
            {
                _dlpPolicy.SendToViolator = value;
                UpdateSendNotification();
            }
        }

        public bool SendToManager
        {
            get { return _dlpPolicy.SendToManager; }
            set
            {
                _dlpPolicy.SendToManager = value;
                UpdateSendNotification();
            }
        }

        public bool SendToAdditionalEmailAddresses
        {
            get { return _dlpPolicy.SendToAdditionalEmailAddresses; }
            set
            {
                // Emails is raised as well, so bindings that depend on it are re-evaluated when
                // this flag changes.
                _dlpPolicy.SendToAdditionalEmailAddresses = value;
                UpdateSendNotification();
                InvokePropertyChanged(() => SendToAdditionalEmailAddresses);
                InvokePropertyChanged(()=>Emails);
            }
        }

        public string Emails
        {
            get
            {
                return _dlpPolicy.AdditionalEmailAddresses;
            }
            set
            {
                _dlpPolicy.AdditionalEmailAddresses = value;
                InvokePropertyChanged(() => Emails);
            }

        }


        public bool BlockObjects
        {
            get { return _dlpPolicy.BlockObjects; }
            set
            {
                _dlpPolicy.BlockObjects = value;
                InvokePropertyChanged(() => BlockObjects);
            }
        }

        public bool AttachObjectToIncident
        {
            get { return _dlpPolicy.AttachObjectToIncident; }
            set
            {
                _dlpPolicy.AttachObjectToIncident = value;
                InvokePropertyChanged(() => AttachObjectToIncident);
            }
        }

        public bool WriteEventToEventLog
        {
            get { return _dlpPolicy.WriteToEventLogOnIncidentCreated; }
            set
            {
                _dlpPolicy.WriteToEventLogOnIncidentCreated = value;
                InvokePropertyChanged(() => WriteEventToEventLog);
            }
        }

        /// <summary>
        /// SendNotification is true when at least one recipient is selected. For example, with all
        /// four flags false it is false, and setting only SendToManager to true makes it true.
        /// </summary>
        private void UpdateSendNotification()
        {
            SendNotification = SendToSecurityOfficer
                               || SendToViolator
                               || SendToManager
                               || SendToAdditionalEmailAddresses;
        }
    }
}
