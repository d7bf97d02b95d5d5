namespace Enterprise.Configuration.UpdateNotifications
{
	/// <summary>
	/// Tells its subscribers both that a subset is being updated and that it was updated.
	/// </summary>
	public interface ISubsetUpdatesEventSource : ISubsetUpdatingEventSource, IAfterSubsetUpdatedEventSource
	{
	}
}
