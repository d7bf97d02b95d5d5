using System;
using System.Linq;

using Common.Configuration.BigListStorage;
using Configuration.SecurityForExchange;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Covers operations of saving and loading big list subset <typeparam name="TBigListSubset"/> from Active Directory.
	/// Big list is represented by items distributed across multiple cns so case of using single cn is also supported.
	/// </summary>
	public sealed class ActiveDirectoryBigListSubsetStorage<TBigListSubset, TBigListItem> : IActiveDirectorySubsetStorage
		where TBigListSubset : class, IBigListSubset<TBigListItem>
		where TBigListItem : class, IIdentifiable
	{
		private readonly Type _settingsType;
		private readonly string _subsetContainerPath;
		private readonly ActiveDirectoryBigListSubsetStorageParameters _parameters;
		private readonly IActiveDirectorySubsetModifier _subsetModifier;

		// Lazy is used due to initialization inside parameters object
		private readonly Lazy<IServiceSideBigListSubsetModifier<TBigListItem>> _bigListModifier;
		private readonly IActiveDirectorySubsetModifier _auditDataSubsetModifier;

		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveDirectoryBigListSubsetStorage{TBigListSubset,TBigListItem}"/> class.
		/// </summary>
		/// <param name="parameters">ActiveDirectoryBigList parameters</param>
		/// <param name="subsetContainerPath">Subset container path</param>
		/// <param name="settingsType">Subset type</param>
		/// <param name="subsetModifier">Subset modifier</param>
		/// <param name="subsetSerializerProvider">Subset serializer provider</param>
		public ActiveDirectoryBigListSubsetStorage(
			ActiveDirectoryBigListSubsetStorageParameters parameters,
			string subsetContainerPath,
			Type settingsType,
			IActiveDirectorySubsetModifier subsetModifier,
			IXmlSubsetSerializerProvider subsetSerializerProvider)
		{
			_parameters = parameters;
			_subsetContainerPath = subsetContainerPath;
			_settingsType = settingsType;
			_subsetModifier = subsetModifier;

			// The audit entry always uses the serializer built for IAuditDataHolder, independent
			// of the list item type, so it can be read back however the items are serialized.
			_auditDataSubsetModifier = new ActiveDirectorySubsetModifier(subsetSerializerProvider.CreateSubsetSerializer(typeof (IAuditDataHolder)));

			// Created on first Save rather than here, because the factory inside the parameters
			// object is only ready after initialization.
			_bigListModifier = new Lazy<IServiceSideBigListSubsetModifier<TBigListItem>>(() => parameters.BigListSubsetModifierFactory.Create<TBigListSubset, TBigListItem>());
		}

		/// <summary>
		/// Settings type
		/// </summary>
		public Type SettingsType
		{
			get { return _settingsType; }
		}

		/// <summary>
		/// Subset path
		/// </summary>
		public string SubsetPath
		{
			get { return _subsetContainerPath; }
		}

		/// <summary>
		/// Loads subset
		/// </summary>
		public SubsetLoadingResult Load()
		{
			// A missing container is reported as unavailable instead of letting
			// CreateDirectoryEntry fail.
			if (!_parameters.DirectoryEntryFactory.Exists(_subsetContainerPath.ToLdapPath()))
				return SubsetLoadingResult.SubsetIsUnavailable;

			using (var rootValueObject = _parameters.DirectoryEntryFactory.CreateDirectoryEntry(_subsetContainerPath.ToLdapPath()))
			{
				var listSubset = ((IObjectCreator) _parameters.SubsetTypeManager).CreateObject<TBigListSubset>();

				foreach (var childEntry in rootValueObject.Children.Items)
				{
					// The audit entry lives beside the list items under the same container;
					// without this check it would be deserialized as a list item and cast to
					// TBigListItem.
					if (childEntry.Name == "CN=AuditData")
					{
						// Only the login is taken from the audit entry; its other fields are not
						// copied onto the subset.
						var auditDataHolder = (IAuditDataHolder) _auditDataSubsetModifier.Load(childEntry).Subset;
						((IAuditDataHolder) listSubset).AuditDataUserLogin = auditDataHolder.AuditDataUserLogin;
						continue;
					}

					// Every child other than CN=AuditData is treated as one list item, so a
					// container with only the audit entry loads as an empty list.
					var listItem = (TBigListItem) _subsetModifier.Load(childEntry).Subset;

					listSubset.Items.Add(listItem);
				}

				return new SubsetLoadingResult(listSubset);
			}
		}

		/// <summary>
		/// Saves subset
		/// </summary>
		/// <param name="settings">Subset to save</param>
		public void Save(object settings)
		{
			// The whole stored list is replaced by the given items together with the login of
			// whoever made the change; settings must be a TBigListSubset and convertible to an
			// audit data holder, or the cast throws.
			_bigListModifier.Value.ReplaceContent(((TBigListSubset) settings).Items.ToArray(), AuditDataHolderHelper.CastSubsetToAuditDataHolder(settings).AuditDataUserLogin);
		}

	}
}
