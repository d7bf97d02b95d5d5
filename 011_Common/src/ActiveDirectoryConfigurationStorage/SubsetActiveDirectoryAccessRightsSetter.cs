/*
 * Grants Active Directory rights on a subset's directory object according to the subset type's
 * security traits. For each of four fixed group names it asks the description provider for that
 * group's traits. A group with no trait gets no grant, and a group with one trait gets the mapped
 * right. The watchdog service group is then given write access regardless of traits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.ActiveDirectory;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.SubsetTraits;
using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;
using PostSharp.Patterns.Diagnostics;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public class SubsetActiveDirectoryAccessRightsSetter : ISubsetActiveDirectoryAccessRightsSetter
	{
		/// <summary>
		/// Only Read and Write are mapped, to ReadProperty and WriteProperty. Looking up any other
		/// access level throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<SubsetAccessLevel, ActiveDirectoryAccess> _subsetAccessLevelToActiveDirectoryAccessMap = new Dictionary<SubsetAccessLevel, ActiveDirectoryAccess>
			{
				{ SubsetAccessLevel.Read, ActiveDirectoryAccess.ReadProperty },
				{ SubsetAccessLevel.Write, ActiveDirectoryAccess.WriteProperty }
			};


		private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
		private readonly IDirectoryEntryFactory _directoryEntryFactory;

		[Log(AttributeExclude = true)]
		public SubsetActiveDirectoryAccessRightsSetter(IDirectoryEntryFactory directoryEntryFactory,
			ISubsetDescriptionProvider subsetDescriptionProvider)
		{
			_directoryEntryFactory = directoryEntryFactory;
			_subsetDescriptionProvider = subsetDescriptionProvider;
		}

		public void SetSubsetAccessRights(Type subsetType, IDirectoryEntry subsetObject)
		{
			string[] groupsInOrderOfDisplay = new[]
			{
				"Renvilia Administrators",
				"Renvilia AV Operators",
				"Renvilia AV Security Officers",
				"Renvilia Security Officers"
			};

			foreach (string groupName in groupsInOrderOfDisplay)
			{
				SecuritySubsetTrait[] securityTraits = _subsetDescriptionProvider.GetSecurityTraitsForGroup(subsetType, groupName).ToArray();
				if (securityTraits.Any())
				{
					// Single throws if one group has more than one trait for the same subset type,
					// so each group may declare at most one access level.
					_directoryEntryFactory.SetAccessForGroup(subsetObject, groupName, _subsetAccessLevelToActiveDirectoryAccessMap[securityTraits.Single().AccessLevel]);
				}
			}

			// Granted last and unconditionally, even when no group above had a trait.
			_directoryEntryFactory.SetAccessForGroup(subsetObject, "Renvilia Watchdog Service", ActiveDirectoryAccess.WriteProperty);
		}
	}
}
