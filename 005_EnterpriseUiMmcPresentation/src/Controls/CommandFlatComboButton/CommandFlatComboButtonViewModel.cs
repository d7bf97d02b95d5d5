/*
 * Holds the data a combo button binds to: a default caption and an array of menu entries. The
 * constructor assigns both once, and the private setters keep outside code from replacing either
 * later.
 */
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.CommandFlatComboButton
{
	public sealed class CommandFlatComboButtonViewModel: ViewModelBase
	{ 
		private string _defaultText;
		public string DefaultText
		{
			get
			{
				return(_defaultText);
			}
			private set
			{
				_defaultText = value;
			}
		}

		private MenuItemViewModel[] _commands;
		public MenuItemViewModel[] Commands
		{
			get
			{
				return(_commands);
			}
			private set
			{
				_commands = value;
			}
		}
	    
		public CommandFlatComboButtonViewModel(string defaultText, MenuItemViewModel[] commands)
		{
			Commands = commands;

			DefaultText = defaultText;
		}
	}
}
