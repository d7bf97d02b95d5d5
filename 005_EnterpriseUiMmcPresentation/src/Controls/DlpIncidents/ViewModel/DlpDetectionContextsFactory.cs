/*
 * Builds the collection view model for an incident's detection contexts. The extractor splits the
 * ordinary contexts and the fingerprint contexts into groups of parts, and each group becomes one
 * context view model. The flag saying that not all contexts are stored is passed through
 * unchanged.
 */
using System.Linq;
using Enterprise.Common.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    internal static class DlpDetectionContextsFactory
    {
        public static DlpDetectionContextsCollectionViewModel CreateDetectionContexts(
            DlpDetectionContexts detectionContexts,
            IDlpDetectionContextPartsExtractor dlpDetectionContextPartsExtractor)
        {
            // Ordinary-context groups come first and fingerprint groups after them, because Concat
            // keeps order: 2 ordinary groups and 1 fingerprint group give 3 view models in that
            // order.
            return new DlpDetectionContextsCollectionViewModel(
                dlpDetectionContextPartsExtractor.GetParts(detectionContexts.DetectionContexts)
                    .Concat(
                        dlpDetectionContextPartsExtractor
                            .GetFingerprintCategoryIncidentParts(
                                detectionContexts.FingerprintDetectionContexts))
                    .Select(item => new DlpDetectionContextViewModel(item.ToArray())).ToArray(),
                detectionContexts.NotAllDetectionContextsAreStored);
        }
    }
}
