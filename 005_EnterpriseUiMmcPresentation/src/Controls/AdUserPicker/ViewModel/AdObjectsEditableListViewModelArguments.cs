using System.Threading;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel
{
    /// <summary>
    /// What a list of directory objects needs: where directory look-ups run, the directory, the view's
    /// synchronization context that their results come back to, the strings, and the validator of the list's items.
    /// </summary>
    public sealed class AdObjectsEditableListViewModelArguments
    {
        public AdObjectsEditableListViewModelArguments(IJobExecuter jobExecuter, IDirectoryEntryFactory directoryEntryFactory,
            SynchronizationContext synchronizationContext, IResourceProvider resourceProvider, ISubsetValidator validator)
        {
            JobExecuter = jobExecuter;
            DirectoryEntryFactory = directoryEntryFactory;
            SynchronizationContext = synchronizationContext;
            ResourceProvider = resourceProvider;
            Validator = validator;
        }

        public IJobExecuter JobExecuter { get; private set; }

        public IDirectoryEntryFactory DirectoryEntryFactory { get; private set; }

        public SynchronizationContext SynchronizationContext { get; private set; }

        public IResourceProvider ResourceProvider { get; private set; }

        public ISubsetValidator Validator { get; private set; }
    }
}
