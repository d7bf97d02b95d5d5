namespace Enterprise.Configuration.Persistence.EventHandlers
{
	/// <summary>
	/// The state of the edited configuration shared by those who change and save it: whether it holds
	/// changes that are not saved yet.
	/// </summary>
	public sealed class PersistenceEvents
	{
		public bool IsModified { get; set; }
	}
}
