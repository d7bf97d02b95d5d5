using Enterprise.Common;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker;
using Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls
{
    /// <summary>
    /// Class DlpAdUserViewModel.
    /// </summary>
    public class DlpAdUserViewModel : AddableItemViewModel<IDlpAdObject>
    {
        /// <summary>
        /// The _ad object resolver
        /// </summary>
        private readonly AsyncAdObjectResolver _asyncAdObjectResolver;

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpAdUserViewModel" /> class.
        /// </summary>
        public DlpAdUserViewModel([NotNull] AdObjectsEditableListViewModelArguments arguments)
        {
            // Names are resolved asynchronously. Until a lookup finishes, UserName returns
            // whatever the resolver currently holds for the GUID.
            _asyncAdObjectResolver = new AsyncAdObjectResolver(
                arguments.JobExecuter,
                arguments.DirectoryEntryFactory,
                arguments.SynchronizationContext,
                arguments.ResourceProvider);

            // Without this notification, bindings would keep the value read before resolution
            // finished.
            _asyncAdObjectResolver.ResolvingFinished += () =>
                                                            {
                                                                InvokePropertyChanged(() => UserName);
                                                            };

            // Passing itself makes this view model's own property changes count as item-data
            // changes.
            RegisterChildViewModelThatChangeItemData(new[] { this });
        }

        /// <summary>
        /// Tries the commit adding.
        /// </summary>
        /// <returns>Always true.</returns>
        public override bool TryCommitAdding()
        {
            // Commit always succeeds and replaces Model with a fresh DlpAdObject, discarding the
            // previous Model.
            Model = new DlpAdObject();

            return true;
        }

        /// <summary>
        /// Gets a value indicating whether this instance can be added.
        /// </summary>
        /// <value>Always <c>true</c>.</value>
        public override bool CanBeAdded =>
            true;

        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName
        {
            // Model must be non-null before UserName is read, since ObjectGuid is taken from it.
            get { return _asyncAdObjectResolver.GetResolvingObjectValue(Model.ObjectGuid); }
        }
        /// <summary>
        /// Revalidates class instance.
        /// </summary>
        public override void Revalidate()
        {
            // No checks are run here; revalidation only raises property change notifications.
            OnPropertiesChanged();
        }
    }
}
