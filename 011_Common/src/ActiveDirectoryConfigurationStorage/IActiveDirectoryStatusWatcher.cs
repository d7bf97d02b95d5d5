using System;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Raises an event when the directory becomes writable.
	/// </summary>
	public interface IActiveDirectoryStatusWatcher
	{
		/// <summary>
		/// Событие о том, что AD стал доступным для записи
		/// </summary>
		event Action ActiveDirectoryBecameAvailable;
	}
}
