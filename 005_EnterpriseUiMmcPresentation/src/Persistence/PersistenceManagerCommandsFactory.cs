namespace Enterprise.Ui.Mmc.Presentation.Persistence
{
	/// <summary>
	/// Provides a method for retrieving new instances of <see cref="PersistenceManagerCommands"/>.
	/// </summary>
	public abstract class PersistenceManagerCommandsFactory
	{
		/// <summary>
		/// Returns a new instance of <see cref="PersistenceManagerCommands"/>.
		/// </summary>
		/// <remarks>
		/// Thread-safe: it is allowed to call this method from multiple
		/// threads simultaneously.
		/// </remarks>
		public abstract PersistenceManagerCommands GetObject();
	}
}
