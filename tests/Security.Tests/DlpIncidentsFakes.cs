using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Dlp;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;

namespace Security.Tests
{
    /// <summary>
    /// What the incidents list, its filters and its pane stand on: an incident of no kind of its own, no saved filters,
    /// and executers that run each job at once.
    /// </summary>
    internal static class DlpIncidentsFakes
    {
        internal sealed class Incident : DlpIncidentBase
        {
        }

        internal sealed class NoSavedFilters : IFiltersSerializer
        {
            public void Serialize(IEnumerable<FiltersSerializingItem> filters)
            {
            }

            public IEnumerable<FiltersSerializingItem> Deserialize() => Enumerable.Empty<FiltersSerializingItem>();
        }

        /// <summary>
        /// Runs each job at once; an error presented fails the test.
        /// </summary>
        internal sealed class Executer : IUiJobExecuter, IGeneralErrorPresenter
        {
            public void Add(Job job) => job.Action();

            public void Await(Action action) => action();

            public Action GetJobAwaiter(Action action) => action;

            public void PresentError(Exception exception) => throw new InvalidOperationException("presented", exception);

            public void Dispose()
            {
            }
        }
    }
}
