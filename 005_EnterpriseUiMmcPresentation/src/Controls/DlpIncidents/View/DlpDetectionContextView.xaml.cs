/*
 * Renders the detection contexts of a DlpDetectionContextsCollectionViewModel into a RichTextBox
 * and rebuilds the document each time the DataContext changes. Each context becomes one Paragraph.
 * Each part of a context becomes either a LineBreak or a Run whose style comes from the control's
 * resources according to its part type. Term parts that carry detected subcategories are also
 * underlined and get a tooltip with that text. A part type outside the handled set throws
 * InvalidEnumValueException, both when the inlines are built and when a style is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.View
{
	/// <summary>
	/// Interaction logic for DlpDetectionContextView.xaml
	/// </summary>
	public sealed partial class DlpDetectionContextView: UserControl
	{
		public DlpDetectionContextView()
		{
			this.InitializeComponent();

			// The handler runs on every DataContext change, so assigning a new view model replaces
			// the whole document.
			DataContextChanged += (sender, args) => FillDetectionContextRichTextBox();
		}

		private void FillDetectionContextRichTextBox()
		{
            // The cast needs DataContext to be a DlpDetectionContextsCollectionViewModel. Any
            // other type throws InvalidCastException.
            DlpDetectionContextViewModel[] contexts = ((DlpDetectionContextsCollectionViewModel) DataContext).DetectionContexts;
			// Clearing first keeps paragraphs from an earlier DataContext from piling up.
			DetectionContextsRichTextBox.Document.Blocks.Clear();
			DetectionContextsRichTextBox.Document.Blocks.AddRange(contexts.Select(ConvertDetectionContextToParagraph));
			// IsDocumentEnabled lets inlines inside the RichTextBox react to the mouse. The term
			// tooltips and arrow cursor set in HighlightSubcategory need this.
			DetectionContextsRichTextBox.IsDocumentEnabled = true;
		}

		private Paragraph ConvertDetectionContextToParagraph(DlpDetectionContextViewModel context)
		{
			Paragraph paragraph = new Paragraph();
			paragraph.Inlines.AddRange(GetParts(context));
			return paragraph;
		}

		/// <summary>
		/// Yields inlines lazily, in the same order as the parts. Text-like parts become styled
		/// Runs and LineBreak parts become LineBreak elements.
		/// </summary>
		private IEnumerable<Inline> GetParts(DlpDetectionContextViewModel context)
			{
			foreach (DlpDetectionContextPart part in context.DetectionContextParts)
			{
				switch (part.DlpContextPartType)
					{
					case DlpContextPartType.PureText:
					case DlpContextPartType.Header:
					case DlpContextPartType.AmbientText:
					case DlpContextPartType.Caption:
						yield return CreatePartView(part);
						break;
					case DlpContextPartType.LineBreak:
						yield return new LineBreak();
						break;
					case DlpContextPartType.Term:
						Run run = CreatePartView(part);
						// Only terms with a non-empty subcategory string are highlighted. The rest
						// show just the term style.
						if (!String.IsNullOrEmpty(part.DetectedSubcategories))
							HighlightSubcategory(run, part.DetectedSubcategories);
						yield return run;
						break;
					default:
						throw new InvalidEnumValueException(part.DlpContextPartType);
				}
			}
			}

		private void HighlightSubcategory(Inline inline, String toolTipText)
		{
			inline.TextDecorations.Add((TextDecoration)Resources["UnderlineTextDecorator"]);
			inline.ToolTip = new ToolTip { Content = toolTipText };
			inline.Cursor = Cursors.Arrow;
		}

		private Run CreatePartView(DlpDetectionContextPart part)
		{
			return new Run(part.Text)
					{
						Style = GetStyle(part)
					};
		}

		/// <summary>
		/// Ambient text and captions share one style. LineBreak parts never reach this method,
		/// because GetParts handles them without calling CreatePartView.
		/// </summary>
		private Style GetStyle(DlpDetectionContextPart part)
		{
			switch (part.DlpContextPartType)
			{
				case DlpContextPartType.Header:
					return (Style) Resources["GroupHeaderStyle"];
				case DlpContextPartType.Term:
					return (Style) Resources["TermStyle"];
				case DlpContextPartType.PureText:
					return (Style) Resources["RegularTextStyle"];
				case DlpContextPartType.AmbientText:
				case DlpContextPartType.Caption:
					return (Style) Resources["AmbientTextStyle"];
				default:
					throw new InvalidEnumValueException(part.DlpContextPartType);
			}
		}
	}
}
