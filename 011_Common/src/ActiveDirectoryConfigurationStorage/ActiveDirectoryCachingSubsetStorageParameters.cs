using Common.ActiveDirectory.ChangeTracking;
using Enterprise.Common;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Dto which provide parameters for <see cref="ActiveDirectoryCachingSubsetStorage"/>
	/// </summary>
	public class ActiveDirectoryCachingSubsetStorageParameters
	{
		/// <summary>
		/// Only holds the change tracker and time provider; it neither validates them nor checks
		/// them for null.
		/// </summary>
		private readonly IActiveDirectoryChangeTracker _activeDirectoryChangeTracker;
		private readonly ICurrentTimeProvider _currentTimeProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveDirectoryCachingSubsetStorageParameters"/> class.
		/// </summary>
		/// <param name="activeDirectoryChangeTracker"> Active directory change tracker </param>
		/// <param name="currentTimeProvider"> Current time provider </param>
		public ActiveDirectoryCachingSubsetStorageParameters(IActiveDirectoryChangeTracker activeDirectoryChangeTracker, ICurrentTimeProvider currentTimeProvider)
		{
			_activeDirectoryChangeTracker = activeDirectoryChangeTracker;
			_currentTimeProvider = currentTimeProvider;
		}

		/// <summary>
		/// Active directory change tracker
		/// </summary>
		public IActiveDirectoryChangeTracker ActiveDirectoryChangeTracker
		{
			get { return _activeDirectoryChangeTracker; }
		}

		/// <summary>
		/// Current time provider 
		/// </summary>
		public ICurrentTimeProvider CurrentTimeProvider
		{
			get { return _currentTimeProvider; }
		}
	}
}
