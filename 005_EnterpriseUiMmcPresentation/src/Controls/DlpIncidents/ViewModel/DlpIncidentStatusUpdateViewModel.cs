/*
 * Backs a dialog that changes an incident's status and adds a comment. The selector lists the
 * localized name of every DlpIncidentStatus value. Setting IncidentStatus maps the chosen string
 * back to the enum and raises notifications for itself and for StateTransitionWasMade, which
 * compares the current status with the one given at construction. NewComment is registered for
 * validation, which rejects text longer than 140 characters.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;

	using Enterprise.Common.Dlp;
	using Enterprise.Common.Helpers.FlaggedEnum;
	using Enterprise.Common.Localizing;
	using Enterprise.Ui.Mmc.Presentation.ViewModel;

	public sealed class DlpIncidentStatusUpdateViewModel : ViewModelBase
	{
		readonly DlpIncidentStatus _initialStatus;
		readonly IResourceProvider _resourceProvider;

		public DlpIncidentStatusUpdateViewModel(DlpIncidentStatus status, IResourceProvider resourceProvider)
		{
			Status = status;
			_resourceProvider = resourceProvider;
			_initialStatus = status;
			// Starts empty rather than null, so ValidateComment can read Length before the user
			// types anything.
			NewComment = string.Empty;
			AddValidatedProperty(() => NewComment, ValidateComment);
		}

		public IEnumerable<string> IncidentStatusesList
		{
			get { return EnumExtensions.GetValues<DlpIncidentStatus>().Select(GetDlpIncidentStatusLocalizedValue); }
		}

		public DlpIncidentStatus Status { get; set; }

		public string IncidentStatus
		{
			get
			{
				return GetDlpIncidentStatusLocalizedValue(Status);
			}
			set
			{
				Status = AttributeBasedEnumValueLocalizer<DlpIncidentStatus>.GetValueFromLocalizedString(value, _resourceProvider);
				InvokePropertyChanged(() => IncidentStatus);
				// StateTransitionWasMade is computed from Status and has no setter, so its change
				// must be announced here.
				InvokePropertyChanged(() => StateTransitionWasMade);
			}
		}

		string _newComment;
		public string NewComment
		{
			get { return _newComment; }
			set	{ _newComment = value; }
		}

		public bool StateTransitionWasMade
		{
			get { return Status != _initialStatus; }
		}

		string GetDlpIncidentStatusLocalizedValue(DlpIncidentStatus status)
		{
			return AttributeBasedEnumValueLocalizer<DlpIncidentStatus>.GetLocalizedValue(status, _resourceProvider);
		}

		string ValidateComment()
		{
			if (NewComment.Length > 140)
			{
				return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidents_StatusChangeCommentTextIsTooLong(_resourceProvider, 140.ToString(CultureInfo.InvariantCulture));
			}
			return ViewModelBase.ValidationSucceeded;
		}
	}
}
