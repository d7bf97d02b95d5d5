/*
 * Reads the product's stored configuration out of Active Directory as named text records. The
 * constructor builds the base container path once and checks that it exists. GetAllStoredData then
 * opens the container and recurses through its child containers, turning every value of each
 * binary data entry into one record. A record's name is a relative path below the base container.
 * Any container or entry whose name matches a subset type flagged as sensitive is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Renvilia.InfoCollector.ADConfig
{
	internal sealed class ActiveDirectoryProductConfiguration
	{
		private readonly string _baseObjectPath;
		/// <summary>
		/// This is the plain distinguished name. Its part count sets how many root names are
		/// dropped from entry paths, and its text is the suffix cut from entry names.
		/// </summary>
		private readonly string _baseObjectPathWithoutAdoPrefix;
		private readonly IDirectoryEntryFactory _directoryEntryFactory;
		/// <summary>
		/// Set once at construction. When false, GetAllStoredData returns an empty sequence without
		/// opening the directory.
		/// </summary>
		private readonly bool _hasProductConfigurationInAd;
		private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

		public ActiveDirectoryProductConfiguration(IActiveDirectoryPartitionResolver directoryPathResolver, IDirectoryEntryFactory directoryEntryFactory)
		{
			// The container path is "CN=RENVILIA8.0,CN=DaldarioLab," followed by the resolved services
			// partition; RenviliaPermissionsInfoCollector builds the same path, so the two must change
			// together.
			string baseObjectDistinguishedName = "CN=RENVILIA8.0,CN=DaldarioLab," + directoryPathResolver.ServicesPartition;
			_baseObjectPath = baseObjectDistinguishedName.ToLdapPath();
			_directoryEntryFactory = directoryEntryFactory;

			_baseObjectPathWithoutAdoPrefix = baseObjectDistinguishedName;
			_subsetDescriptionProvider = new Common.Configuration.SubsetsInformation.SubsetDescriptionProvider();

			// The existence probe runs only when the directory is reachable, so an unavailable
			// directory gives false rather than a lookup.
			_hasProductConfigurationInAd = ActiveDirectoryExceptionHandler.ExecuteExtendingKnownActiveDirectoryComExceptions(() =>
				directoryPathResolver.IsActiveDirectoryAvailable &&
				_directoryEntryFactory.DoesDirectoryEntryExist(_baseObjectPath), _baseObjectPath);
		}

		public IEnumerable<SubsetInActiveDirectoryData> GetAllStoredData()
		{
			if (!_hasProductConfigurationInAd)
			{
				return Enumerable.Empty<SubsetInActiveDirectoryData>();
			}

			using (IDirectoryEntry directoryEntry = _directoryEntryFactory.CreateDirectoryEntry(_baseObjectPath))
			{
				// Both inputs to Union are already materialized, so the result stays usable after
				// the entry is disposed.
				return GetSubsetsDataFromDirectoryEntry(directoryEntry);
			}
		}

		private IEnumerable<SubsetInActiveDirectoryData> GetSubsetsDataFromDirectoryEntry(IDirectoryEntry entry)
		{
			var subsetPartDatas = new List<SubsetInActiveDirectoryData>();
			
			// A child container named after a sensitive subset is not walked.
			foreach (IDirectoryEntry directoryEntry in
				entry.Children.Items.Where(directoryEntry => directoryEntry.IsContainer() &&
				!DoesContainSensitiveInformation(directoryEntry.Name)))
			{
				subsetPartDatas.AddRange(GetSubsetsDataFromDirectoryEntry(directoryEntry));
			}

			// This level's records come first, followed by those of the descendant containers.
			return GetSubsets(entry).Union(subsetPartDatas);
		}

		private SubsetInActiveDirectoryData[] GetSubsets(IDirectoryEntry entry)
		{
			// An entry with several values yields one record per value, and the value's position
			// becomes the name suffix.
			return entry.Children.Items.Where(subset => subset.IsBinaryDataEntry() &&
			!DoesContainSensitiveInformation(subset.Name)).SelectMany(subset => 
				subset.Properties["msDS-ByteArray"].Values.Select((value, index) =>
				new SubsetInActiveDirectoryData(CreateFullFileName(subset.GetDistinguishedName(), index), value.GetBytes()))).ToArray();
		}

		private bool DoesContainSensitiveInformation(string entryName)
		{
			SubsetDescription subsetDescription =
				_subsetDescriptionProvider.SingleOrDefault(
					description => FindSubsetInDescriptionProvider(entryName, description));

			// A name that matches no description counts as not sensitive. SingleOrDefault throws
			// if more than one description matches.
			return subsetDescription != null && CryptographyCodecProvider.ContainsSensitiveInformation(subsetDescription.Type);
		}

		private string CreateFullFileName(string distinguishedName, int index)
		{
			// Index 0 keeps the bare path, while index 2 turns "F\S" into "F\S_2".
			return CreateFullFilePathFromDistinguishedName(distinguishedName) + (index > 0 ? "_" + index : string.Empty);
		}

		private string CreateFullFilePathFromDistinguishedName(string distinguishedName)
		{
			// The distinguished name is split into its values, reversed so the root comes first,
			// and as many are dropped as the base object's name has, the DC parts, Configuration,
			// Services, DaldarioLab and RENVILIA8.0, so only the names below RENVILIA8.0 are kept as
			// folders.
			var separators = new[] { "CN=", "DC=" };
			// We need to revert "Cn=1" to "1/Cn"
			string[] partsOfDistinguishedName = distinguishedName.Split(separators, StringSplitOptions.RemoveEmptyEntries).
				Select(path => path.TrimEnd(',')).Reverse().Skip(_baseObjectPathWithoutAdoPrefix.Split(separators, StringSplitOptions.RemoveEmptyEntries).Length).ToArray();

			// Example: for "CN=S,CN=F," followed by the base name, the split gives the base's
			// parts plus "F" and "S". Reversing and skipping leaves "F" and "S", which combine to
			// "F\S" on Windows.
			return Path.Combine(partsOfDistinguishedName);
		}

		private bool FindSubsetInDescriptionProvider(string entryName, SubsetDescription subsetDescription)
		{
			// The comparison is ordinal and case-sensitive against the type's short name.
			return ExtractSubsetNameFromAdoEntry(entryName).Equals(subsetDescription.Type.Name);
		}

		private string ExtractSubsetNameFromAdoEntry(string entryName)
		{
			return CutOffVersionedSubsetTail(ExtractNameFromAdoPath(entryName));
		}

		private string ExtractNameFromAdoPath(string entryName)
		{
			entryName = CutOffLdapPrefix(entryName);

			// Attribute names are case-insensitive: Active Directory writes "CN=", other LDAP servers "cn=".
			if (entryName.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
			{
				entryName = entryName.Remove(0, "CN=".Length);
			}
			
			if (entryName.EndsWith(_baseObjectPathWithoutAdoPrefix, StringComparison.Ordinal))
			{
				// The extra 1 also removes the comma before the base name, so "Sub_2," followed by
				// the base becomes "Sub_2".
				return entryName.Substring(0, entryName.Length - _baseObjectPathWithoutAdoPrefix.Length - 1);
			}

			return entryName;
		}

		private static string CutOffVersionedSubsetTail(string subsetName)
		{
			// Everything from the first underscore on is dropped: "Sub_2" becomes "Sub", and
			// "A_B_1" becomes "A".
			int indexOfSubsetVersionDelimiter = subsetName.IndexOf("_", StringComparison.Ordinal);
			if (indexOfSubsetVersionDelimiter < 0)
			{
				return subsetName;
			}
			return subsetName.Substring(0, indexOfSubsetVersionDelimiter);
		}

		private static string CutOffLdapPrefix(string path)
		{
			int indexOfLdapDelimiter = path.IndexOf("://", StringComparison.Ordinal);
			if (indexOfLdapDelimiter < 0)
			{
				return path;
			}
			return path.Substring(indexOfLdapDelimiter + 3);
		}
	}
}
