using System;
using System.Drawing.Imaging;

using Enterprise.Backup.MetadataStore;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.ObjectStore;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    /// <summary>
    /// Test helpers for driving fingerprint category processing through a service clock that is
    /// controlled by the test.
    /// </summary>
    public static class FingerprintTestUtils
    {
        /// <summary>
        /// Waits for fingerprint category to be applied to production.
        /// </summary>
        /// <param name="timeController">The serviceTime timeController.</param>
        /// <param name="reactiveEventsReceiver">The reactive events receiver from preprocessor.</param>
        /// <param name="categoryName">Name of the category.</param>
        public static void WaitCategoryApplied(Automation.TestFacades.IServiceManualTimeController timeController, Automation.TestFacades.ReactiveEventsReceiver reactiveEventsReceiver, string categoryName)
        {
            // 2 min of job interval + 1 min waiting for job execution
            timeController.ShiftServiceTimeGracefully(TimeSpan.FromMinutes(2));
            // Waits up to three more minutes for the preprocessor to report that this category,
            // matched by name, has finished being applied.
            reactiveEventsReceiver.WaitForReactiveEvent<Scanning.Dlp.FingerprintCategoryEvents>(
                    "Dlp", Scanning.Dlp.FingerprintCategoryEvents.CategoryApplicationFinished,
                    categoryName, TimeSpan.FromMinutes(3));
        }
    }
}
