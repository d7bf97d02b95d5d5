/*
 * Exposes the AD user filter of an incidents-based DLP report as bindable properties that read and
 * write the report settings object directly. The editable list of selected AD objects is copied
 * into the settings' SelectedUsersAndGroups in two cases: whenever the list model changes, and
 * whenever the filtration mode changes.
 */
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
	public class DlpReportAdUserFilterViewModel : ViewModelBase
	{
	    private readonly IObjectCreator _objectCreator;
	    private readonly IDlpIncidentsBasedReportSettings _reportSettings;


		public DlpReportAdUserFilterViewModel(IDlpIncidentsBasedReportSettings reportSettings, IObjectCreator objectCreator,
			DlpReportAdObjectsEditableListViewModel selectedAdObjects, bool isIncludingUsersAbsentInAdEnabled)
		{
		    _objectCreator = objectCreator;
		    SelectedAdObjects = selectedAdObjects;
		    _reportSettings = reportSettings;
		    IsIncludingUsersAbsentInAdEnabled = isIncludingUsersAbsentInAdEnabled;

			// Each change to the list model rebuilds the settings' user and group collection
			// through SynchronizeSelectedDlpAdObjects.
			SelectedAdObjects.ModelChanged += Weak.Action(SynchronizeSelectedDlpAdObjects);
		}

		public bool IsIncludingUsersAbsentInAdEnabled { get; private set; }

		public bool IsIncludeNonAdUsersChecked
		{
		    get { return _reportSettings.IncludeNonAdUsers; }
		    set { _reportSettings.IncludeNonAdUsers = value; }
		}

		public AdUsersFiltrationMode AdUsersFiltrationMode
		{
		    get { return _reportSettings.AdUsersFiltrationMode; }
		    set
		    {
		        // Assigning the current mode again does nothing: it raises no notification and
		        // triggers no resync.
		        if (_reportSettings.AdUsersFiltrationMode == value)
		            return;

		        _reportSettings.AdUsersFiltrationMode = value;

		        InvokePropertyChanged(() => AdUsersFiltrationMode);
                // A mode change also rewrites SelectedUsersAndGroups from the current list.
                SynchronizeSelectedDlpAdObjects();
		    }
		}


        public DlpReportAdObjectsEditableListViewModel SelectedAdObjects { get; private set; }


        private void SynchronizeSelectedDlpAdObjects()
        {
            // Replaces the whole collection instead of diffing it: each list entry becomes a new
            // IDlpAdObject from the object creator, which copies only ObjectGuid and IsContainer,
            // so no list instance is stored in the settings.
            _reportSettings.SelectedUsersAndGroups.ReplaceContentWithRange(SelectedAdObjects.Model.List.Select(adObject =>
            {
                IDlpAdObject resultAdObject = _objectCreator.CreateObject<IDlpAdObject>();

                resultAdObject.ObjectGuid = adObject.ObjectGuid;
                resultAdObject.IsContainer = adObject.IsContainer;
                
                return resultAdObject;
            }));
        }
	}
}
