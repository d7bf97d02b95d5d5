namespace Common.Logging
{
	/// <summary>
	/// This low level interface is used to write an event via an object event logger.
	/// </summary>
	public interface IObjectLogger<in T> where T : struct
	{
		/// <summary>
		/// Writes the event.
		/// </summary>
		/// <remarks>
		/// To write the event, this method uses an identifier and category specified by an <see cref="T"/>,
		/// and the current thread and date-time.
		/// </remarks>
		/// <param name="eventType">Event type. Message text, its severity and category will be specified by this argument.</param>
		void Write( T eventType, object eventObject );
	}
}
