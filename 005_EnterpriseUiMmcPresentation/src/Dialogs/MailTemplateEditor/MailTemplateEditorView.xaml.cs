/*
 * Code-behind for the mail template editor view, loading its XAML markup.
 */
namespace Enterprise.Ui.Mmc.Presentation.Dialogs.MailTemplateEditor
{
	public sealed partial class MailTemplateEditorView
    {
		public MailTemplateEditorView()
		{
			this.InitializeComponent();
		}
	}
}
