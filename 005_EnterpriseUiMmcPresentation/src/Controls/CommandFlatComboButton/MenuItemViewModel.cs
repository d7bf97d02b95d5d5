/*
 * Pairs a menu entry's header text with the ICommand bound to it. Both are set only by the
 * constructor, because the setters are private, so each entry stays fixed after creation.
 */
using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Controls.CommandFlatComboButton
{
	public sealed class MenuItemViewModel
	{ 
		private string _header;
		public string Header
		{
			get
			{
				return(_header);
			}
			private set
			{
				_header = value;
			}
		}

		private ICommand _command;
		public ICommand Command
		{
			get
			{
				return(_command);
			}
			private set
			{
				_command = value;
			}
		}

		public MenuItemViewModel(string header, ICommand command)
		{
			Header = header;

			Command = command;
		}
	}
}
