/*
 * Turns stored detection contexts into display parts. For each context it gives an optional
 * caption followed by a line break, then the text lines with line-break parts between them. The
 * two public methods differ only in the part type given to text lines.
 */
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Cuts an incident's stored detection contexts into the parts shown: its caption, then its text line by line.
    /// </summary>
    public sealed class DlpDetectionContextPartsExtractor : IDlpDetectionContextPartsExtractor
    {
        /// <summary>
        /// CRLF is listed before LF, so a Windows line end counts as one break and leaves no CR on
        /// a line; a lone CR does not split.
        /// </summary>
        private static readonly string[] LineBreaks = { "\r\n", "\n" };

        public IEnumerable<IEnumerable<DlpDetectionContextPart>> GetParts(IEnumerable<DlpDetectionContext> detectionContexts)
        {
            // Select is lazy, so the parts are built again each time the outer sequence is
            // enumerated.
            return detectionContexts.Select(context => GetParts(context.Caption, context.Text, DlpContextPartType.AmbientText));
        }

        public IEnumerable<IEnumerable<DlpDetectionContextPart>> GetFingerprintCategoryIncidentParts(IEnumerable<DlpFingerprintDetectionContext> detectionContexts)
        {
            return detectionContexts.Select(context => GetParts(context.Caption, context.Text, DlpContextPartType.PureText));
        }

        private static IEnumerable<DlpDetectionContextPart> GetParts(string caption, string text, DlpContextPartType textType)
        {
            var parts = new List<DlpDetectionContextPart>();
            if (!string.IsNullOrEmpty(caption))
            {
                parts.Add(new DlpDetectionContextPart { DlpContextPartType = DlpContextPartType.Caption, Text = caption });
                parts.Add(new DlpDetectionContextPart { DlpContextPartType = DlpContextPartType.LineBreak, Text = string.Empty });
            }

            // Null text is taken as empty, which still yields one empty text part; "a", CRLF, "b",
            // LF splits into a, b and an empty last line, giving a, break, b, break, empty.
            string[] lines = (text ?? string.Empty).Split(LineBreaks, System.StringSplitOptions.None);
            for (int index = 0; index < lines.Length; index++)
            {
                if (index > 0)
                {
                    parts.Add(new DlpDetectionContextPart { DlpContextPartType = DlpContextPartType.LineBreak, Text = string.Empty });
                }

                parts.Add(new DlpDetectionContextPart { DlpContextPartType = textType, Text = lines[index] });
            }

            return parts;
        }
    }
}
