/*
 * Serves a read-only settings subset of users excluded from scanning, expanded from Active
 * Directory groups, and keeps it cached. The cache is filled lazily on the first Load, and
 * refreshed both when the source exclusion subset changes and by a periodic job. A refresh
 * replaces the cache and raises a subset-updated event only when the member sets differ. That
 * comparison ignores case in email and legacy Exchange DN. Save is not supported, and Dispose
 * stops the periodic job.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.ActiveDirectoryProviders;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;

namespace Common.UserScanExclusion
{
	[Concurrent]
	public abstract partial class GroupExpandedUserScanExclusionsProvider<TUserScanExclusionSubset, TGroupExpandedUserScanExclusionSubset> : ISubsetStorage, IDisposable where TGroupExpandedUserScanExclusionSubset : class, IEntityListSettings<IExpandedScanExcludedItem> where TUserScanExclusionSubset : class
	{
		private readonly GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset> _arguments;
		private readonly ICancelableDelayedJob _updateCacheJob;
		/// <summary>
		/// Shared between Load and refresh callbacks on other threads; volatile so each reader sees
		/// the latest published reference, and null means nothing has been loaded yet.
		/// </summary>
		private volatile TGroupExpandedUserScanExclusionSubset _cachedExpandedScanExclusionSubset;

		protected GroupExpandedUserScanExclusionsProvider( GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset> arguments )
		{
			AdvancedGuard.CheckValuesNotNull( arguments );

			_arguments = arguments;
			// Source changes trigger the same refresh as the timer.
			_arguments.UserScanExclusionSubsetHolder.ValueChanged += UpdateCacheIfObsolete;

			// Refreshes every CacheInvalidationTimeout; the handle is kept so Dispose can cancel
			// the job.
			_updateCacheJob = _arguments.DelayedJobExecuter.StartPeriodicJob( arguments.CacheInvalidationTimeout, UpdateCacheIfObsolete );
		}

		private static readonly IEqualityComparer<IExpandedScanExcludedItem> ExcludedUserEqualityComparer = new ScanExcludedUserEqualityComparer();

		protected abstract IEntityListSettings<IScanExcludedItem> GetExclusionListProperty( TUserScanExclusionSubset userScanExclusionSubset );

		#region IProvider implementation
		public object Load()
		{
			// A new subset object is built on each call, so callers do not share the cached
			// instance.
			var settings = CreateTargetSubset();

			var cachedExclusions = GetCachedParsedExclusionSet();

			settings.Enabled = cachedExclusions.Enabled;
			// When exclusions are disabled, the returned list stays empty even if the cache holds
			// entries.
			if( settings.Enabled )
			{
				settings.List.AddRange( cachedExclusions.List );
			}
			return settings;
		}

		public void Save( object settings )
		{
			throw new NotSupportedException();
		}

		public Type SettingsType
		{
			get
			{
				return typeof( TGroupExpandedUserScanExclusionSubset );
			}
		}

		public bool CanProvideValue()
		{
			return true;
		}

		#endregion
		public void Dispose()
		{
			_updateCacheJob.Cancel();
		}

		private sealed class ScanExcludedUserEqualityComparer : IEqualityComparer<IExpandedScanExcludedItem>
		{
			#region IEqualityComparer<IExpandedScanExcludedItem> Implementation

			/// <summary>
			/// Two nulls are equal and a single null is not; otherwise both email and legacy
			/// Exchange DN must match ignoring case, with null treated as empty.
			/// </summary>
			public bool Equals( IExpandedScanExcludedItem x, IExpandedScanExcludedItem y )
			{
				if( x == null || y == null )
				{
					return ReferenceEquals( x, y );
				}

				return string.Compare( ( x.Email ?? string.Empty ), ( y.Email ?? string.Empty ), StringComparison.OrdinalIgnoreCase ) == 0 &&
				       string.Compare( ( x.LegacyExchangeDn ?? string.Empty ), ( y.LegacyExchangeDn ?? string.Empty ), StringComparison.OrdinalIgnoreCase ) == 0;
			}

			public int GetHashCode( IExpandedScanExcludedItem obj )
			{
				return ( obj.Email ?? string.Empty ).GetHashCode() ^ ( obj.LegacyExchangeDn ?? string.Empty ).GetHashCode();
			}

			#endregion
		}

		/// <summary>
		/// Retrieves the cached excluded users or updates the cache if it's empty (e.g. this is the first run).
		/// </summary>
		private TGroupExpandedUserScanExclusionSubset GetCachedParsedExclusionSet()
		{
			// Reads the volatile field once, so the null check and the return use the same
			// reference.
			var cacheIsEmpty = _cachedExpandedScanExclusionSubset;
			if( cacheIsEmpty != null )
			{
				return cacheIsEmpty;
			}

			// Concurrent first calls may each reload; whichever writes last wins.
			var usersFromBothSources = ReloadExpandedUserScanExclusionSubset();
			_cachedExpandedScanExclusionSubset = usersFromBothSources;
			return usersFromBothSources;
		}

		/// <summary>
		/// Performs the actual check of cached users and source users. If they're different, updates the cache, firing an update event.
		/// </summary>
		private void UpdateCacheIfObsolete()
		{
			var newValue = ReloadExpandedUserScanExclusionSubset();

			var cachedExclusions = _cachedExpandedScanExclusionSubset;

			// With no cache yet, the reloaded value is dropped and no event fires, leaving the
			// first Load to fill it; an unchanged set also raises no event.
			if( cachedExclusions == null || !SetsAreDifferent( newValue.List, cachedExclusions.List ) )
			{
				return;
			}

			_cachedExpandedScanExclusionSubset = newValue;

			NotifySubsetChanged();
		}

		private TGroupExpandedUserScanExclusionSubset CreateTargetSubset()
		{
			return _arguments.SubsetTypeManager.CreateObject<TGroupExpandedUserScanExclusionSubset>();
		}

		private IEnumerable<IExpandedScanExcludedItem> ExpandAdItem( IScanExcludedItem userOrGroup )
		{
			// Only AD-verified items may be expanded; any other item throws.
			Guard.CheckTrue( userOrGroup.IsAdVerified(), "userOrGroup.IsAdVerified()" );

			var result = new List<IExpandedScanExcludedItem>();

			ReadOnlyCollection<GroupMember> emails;
			if( _arguments.MemberEmailsProvider.TryGetProxyAddressesByGuid( userOrGroup.ItemGuid, out emails ) )
			{
				result.AddRange( emails.Select( ConvertGroupMemberToScanExcludedUser ) );
			}

			ReadOnlyCollection<GroupMember> groupMembers;
			// Group membership is looked up only for containers; results from both lookups are
			// appended without removing duplicates.
			if( userOrGroup.IsContainer && _arguments.GroupMembersProvider.TryGetGroupMembers( userOrGroup.ItemGuid, out groupMembers ) )
			{
				result.AddRange( groupMembers.Select( ConvertGroupMemberToScanExcludedUser ) );
			}

			_arguments.Logger.Write( EventSeverity.Verbose, string.Format( "ExpandAdItem Parsing entry {0}: objects: {1}", userOrGroup.ItemGuid, result.Select( user => "(" + user.Email + ", " + user.LegacyExchangeDn + ")" ).JoinToString( "; " ) ) );


			return result;
		}

		private IExpandedScanExcludedItem ConvertGroupMemberToScanExcludedUser( GroupMember groupMember )
		{
			var result = _arguments.SubsetTypeManager.CreateObject<IExpandedScanExcludedItem>();
			result.LegacyExchangeDn = groupMember.LegacyExchangeDn;
			result.Email = groupMember.Email;
			result.DisplayName = groupMember.DisplayName;
			return result;
		}

		private IExpandedScanExcludedItem ConvertRawToScanExcludedUser( IScanExcludedItem value )
		{
			var result = _arguments.SubsetTypeManager.CreateObject<IExpandedScanExcludedItem>();
			// A raw exclusion carries one text value, which is copied into all four fields.
			result.LegacyExchangeDn = result.Email = result.DisplayName = result.MailboxFolderName = value.RawExclusionValue;
			return result;
		}

		private static bool SetsAreDifferent( IEnumerable<IExpandedScanExcludedItem> left, IEnumerable<IExpandedScanExcludedItem> right )
		{
			// True when either side has an item missing from the other; Except ignores order and
			// duplicates, so {a, a, b} and {b, a} count as equal.
			return left.Except( right, ExcludedUserEqualityComparer ).Any()
			       || right.Except( left, ExcludedUserEqualityComparer ).Any();
		}

		private void NotifySubsetChanged()
		{
			// The predicate limits the update event to this provider's settings type.
			_arguments.SubsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent( type => type == SettingsType );
		}
	}
}
