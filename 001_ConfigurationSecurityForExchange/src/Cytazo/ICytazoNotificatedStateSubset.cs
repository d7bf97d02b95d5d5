namespace Configuration.SecurityForExchange.Cytazo
{
	/// <summary>
	/// The cloud state that the administrator was last notified of.
	/// </summary>
	public interface ICytazoNotificatedStateSubset
	{
		bool IsCytazoInLimitedState { get; set; }
	}
}
