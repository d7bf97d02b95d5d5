namespace Enterprise.Ui.Mmc.Presentation.Persistence
{
	/// <summary>
	/// The commands that save and reload the configuration edited in the console.
	/// </summary>
	public abstract class PersistenceManagerCommands
	{
	}
}
