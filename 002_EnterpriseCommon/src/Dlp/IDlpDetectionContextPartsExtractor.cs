using System.Collections.Generic;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Cuts an incident's stored detection contexts into the parts shown, a sequence of parts a context.
    /// </summary>
    public interface IDlpDetectionContextPartsExtractor
    {
        IEnumerable<IEnumerable<DlpDetectionContextPart>> GetParts(IEnumerable<DlpDetectionContext> detectionContexts);

        IEnumerable<IEnumerable<DlpDetectionContextPart>> GetFingerprintCategoryIncidentParts(IEnumerable<DlpFingerprintDetectionContext> detectionContexts);
    }
}
