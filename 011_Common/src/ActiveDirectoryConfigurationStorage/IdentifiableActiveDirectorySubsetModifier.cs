/*
 * Keeps several subsets in one multi-valued directory property, one value per identifier, and
 * works only on the value whose deserialized Id matches. Saving looks up the Id inside the bytes
 * being saved, then replaces the value with that Id or appends a new one. Loading and Remove use
 * the server identifier passed to the constructor. Finding an index deserializes each stored value
 * in turn.
 */
using System;
using System.Linq;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration;
using PostSharp.Patterns.Diagnostics;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public class IdentifiableActiveDirectorySubsetModifier : ActiveDirectorySubsetModifier
	{
		private readonly string _serverIdentifier;

		[Log(AttributeExclude = true)]
		public IdentifiableActiveDirectorySubsetModifier(ISubsetSerializer subsetSerializer, string serverIdentifier)
			: base(subsetSerializer)
		{
			_serverIdentifier = serverIdentifier;
		}

		public void Remove(IDirectoryEntry entry)
		{
			IPropertyValueCollection subsetActiveDirectoryProperty = GetSubsetBodyProperty(entry);

			int subsetIndex;
			// When no value carries this server's identifier, Remove leaves the entry untouched
			// and commits nothing.
			if (GetSubsetIndex(subsetActiveDirectoryProperty, out subsetIndex))
			{
				entry.Properties["msDS-ByteArray"].RemoveAt(subsetIndex);
				entry.CommitChanges();
			}
		}

		protected override void SaveSubsetToDirectoryEntryProperty(IPropertyValueCollection subsetActiveDirectoryProperty, byte[] subsetBytes)
		{
			int subsetIndex;
			// The index comes from the Id inside subsetBytes rather than _serverIdentifier. Saving
			// bytes whose Id is "B" into values with Ids "A" and "B" replaces index 1, and an
			// unknown Id is appended.
			if (GetSubsetIndex(subsetActiveDirectoryProperty, subsetBytes, out subsetIndex))
			{
				subsetActiveDirectoryProperty.Set(subsetIndex, new AdPropertyValue(subsetBytes));
			}
			else
			{
				subsetActiveDirectoryProperty.Add(new AdPropertyValue(subsetBytes));
			}
		}

		protected override SubsetLoadingResult LoadSubsetFromDirectoryEntryProperty(IPropertyValueCollection subsetActiveDirectoryProperty)
		{
			var subsets = subsetActiveDirectoryProperty.Values.Select(value => DeserializeDistributedItem(value.GetBytes()))
				.Where(subset => subset.Id == _serverIdentifier)
				.ToArray();
			
			// A missing value counts as unavailable rather than an error. If two values share this
			// identifier, Single throws.
			if (!subsets.Any())
			{
				return SubsetLoadingResult.SubsetIsUnavailable;
			}
			return new SubsetLoadingResult(subsets.Single());
		}

		private bool GetSubsetIndex(IPropertyValueCollection subsetActiveDirectoryProperty, byte[] subsetBytes, out int subsetIndex)
		{
			return GetSubsetIndex(subsetActiveDirectoryProperty, DeserializeDistributedItem(subsetBytes).Id, out subsetIndex);
		}

		private bool GetSubsetIndex(IPropertyValueCollection subsetActiveDirectoryProperty, out int subsetIndex)
		{
			return GetSubsetIndex(subsetActiveDirectoryProperty, _serverIdentifier, out subsetIndex);
		}

		private IIdentifiable DeserializeDistributedItem(byte[] instanceSubset)
		{
			// The cast throws InvalidCastException if the serializer returns an object that is not
			// IIdentifiable.
			return (IIdentifiable)DeserializeSubset(instanceSubset);
		}


		/// <summary>
		/// Linear scan, and the first match wins. With stored Ids A, B, C and instanceId "C" it
		/// returns true with index 2; with no match it returns false and -1.
		/// </summary>
		private bool GetSubsetIndex(IPropertyValueCollection subsetActiveDirectoryProperty, string instanceId, out int subsetIndex)
		{
			for (int i = 0; i < subsetActiveDirectoryProperty.Count; ++i)
			{
				IIdentifiable subset = DeserializeDistributedItem(subsetActiveDirectoryProperty.Get(i).GetBytes());
				if (subset.Id == instanceId)
				{
					subsetIndex = i;
					return true;
				}
			}

			subsetIndex = -1;
			return false;
		}
	}
}
