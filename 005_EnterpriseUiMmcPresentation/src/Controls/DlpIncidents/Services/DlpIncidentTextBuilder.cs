/*
 * Renders a DLP incident details view model into one formatted document and exports it as HTML,
 * RTF and plain text together in a DlpIncidentText. GetText writes three sections into a single
 * FormattedTextBuilder in a fixed order. First come the incident properties supplied by the
 * derived class, then the detection contexts with each part colored by its type, then the history.
 * Colors come from WPF application resources and are converted to System.Drawing colors for the
 * builder. The builder is disposed once the three outputs have been built.
 */
using System.Drawing;

using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Helpers;
using WpfColor = System.Windows.Media.Color;
using Application = System.Windows.Application;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.Services
{
    public abstract class DlpIncidentTextBuilder<TDlpIncidentDetailsViewModel, TIncident, TIncidentViewModel>
        where TDlpIncidentDetailsViewModel : DlpIncidentDetailsViewModelBase<TIncident, TIncidentViewModel>
        where TIncident: DlpIncidentBase
        where TIncidentViewModel: DlpIncidentViewModelBase<TIncident>
    {
        protected IResourceProvider ResourceProvider { get; private set; }
        /// <summary>
        /// Derived classes write the type-specific incident properties here; because this runs
        /// first, its text opens every output.
        /// </summary>
        protected abstract void WriteIncidentPropertiesToTextBuilder(FormattedTextBuilder textBuilder, TDlpIncidentDetailsViewModel incident);

        protected DlpIncidentTextBuilder(IResourceProvider resourceProvider)
        {
            ResourceProvider = resourceProvider;
        }

        public DlpIncidentText GetText(TDlpIncidentDetailsViewModel incident)
        {
            using (var textBuilder = new FormattedTextBuilder())
            {
                WriteIncidentPropertiesToTextBuilder(textBuilder, incident);
                WriteIncidentContextToTextBuilder(textBuilder, incident);
                WriteHistoryToTextBuilder(textBuilder, incident);

                // All three formats are built from the same builder content, so they carry the
                // same text; this happens inside the using block, before the builder is disposed.
                return new DlpIncidentText(textBuilder.BuildHtml(), textBuilder.BuildRtf(), textBuilder.BuildPlainText());
            }
        }

        private void WriteHistoryToTextBuilder(FormattedTextBuilder textBuilder, TDlpIncidentDetailsViewModel incident)
        {
            textBuilder.
                WriteNewLine().
                WriteBoldText(ResourceProvider.GetString_DlpIncidentDetails_ClipboardHistoryHeader()).WriteNewLine();

            foreach (var historyRecordViewModel in incident.History)
            {
                textBuilder.
                    WriteText(historyRecordViewModel.Header).WriteNewLine().
                    WriteText(historyRecordViewModel.Body).WriteNewLine();
            }

            // The incident creation record is written after all other history records, so it
            // always appears last.
            textBuilder.WriteText(incident.IncidentCreationHistoryRecord).WriteNewLine();
        }

        private void WriteIncidentContextToTextBuilder(FormattedTextBuilder textBuilder, TDlpIncidentDetailsViewModel incident)
        {
            textBuilder.
                WriteNewLine().
                WriteBoldText(ResourceProvider.GetString_DlpIncidents_DetectionContexts()).WriteNewLine();
            foreach (var detectionContextViewModel in incident.DetectionContexts.DetectionContexts)
            {
                // Each detection context is framed by line breaks. Line-break parts become line
                // breaks rather than text, so GetColor never sees them.
                textBuilder.WriteNewLine();
                foreach (var part in detectionContextViewModel.DetectionContextParts)
                {
                    if (part.DlpContextPartType == DlpContextPartType.LineBreak)
                        textBuilder.WriteNewLine();
                    else
                        textBuilder.WriteColorText(part.Text, GetColor(part));
                }
                textBuilder.WriteNewLine();
            }
        }

        /// <summary>
        /// Maps a context part type to a text color: plain text and headers are black, terms use
        /// the KLRed resource, and ambient text and captions use DarkGrayColor. Any other type,
        /// LineBreak included, throws InvalidEnumValueException.
        /// </summary>
        private static Color GetColor(DlpDetectionContextPart part)
        {
            // Both resources are looked up and unboxed on every call, whatever the part type. A
            // missing key or a value that is not a WPF Color makes the cast throw, even for parts
            // that end up black.
            var redColor = (WpfColor) Application.Current.Resources["KLRed"];
            var darkGray = (WpfColor)Application.Current.Resources["DarkGrayColor"];

            switch (part.DlpContextPartType)
            {
                case DlpContextPartType.PureText:
                    return Color.Black;
                case DlpContextPartType.Term:
                    return ConvertToGdiColor(redColor);
                case DlpContextPartType.AmbientText:
                case DlpContextPartType.Caption:
                    return ConvertToGdiColor(darkGray);
                case DlpContextPartType.Header:
                    return Color.Black;
                default:
                    throw new InvalidEnumValueException(part.DlpContextPartType);
            }
        }

        private static Color ConvertToGdiColor(WpfColor color)
        {
            // Copies the alpha, red, green and blue channels one to one; for example, a WPF color
            // with A=255, R=200, G=0, B=0 gives the GDI color ARGB(255, 200, 0, 0).
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
