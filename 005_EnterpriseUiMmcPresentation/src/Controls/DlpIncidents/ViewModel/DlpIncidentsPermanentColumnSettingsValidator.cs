/*
 * Checks column settings against the metadata store schema. Every column the user can sort must
 * have a sort member path equal to the name of one of the database's indexed fields, or
 * Guard.CheckTrue reports the offending path. Columns that cannot be sorted are skipped, so their
 * sort path is not examined.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	using System.Collections.Generic;
	using System.Linq;

	using Enterprise.Backup.MetadataStore;
	using Enterprise.Common;
	using Enterprise.Common.Collections;
	using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;

	public sealed class DlpIncidentsPermanentColumnSettingsValidator : IDlpIncidentsPermanentColumnSettingsValidator
	{
		readonly IMetadataStoreSchemaDefinitions _metadataStoreSchemaDefinitions;

		public DlpIncidentsPermanentColumnSettingsValidator(IMetadataStoreSchemaDefinitions metadataStoreSchemaDefinitions)
		{
			_metadataStoreSchemaDefinitions = metadataStoreSchemaDefinitions;
		}

		public void Validate(ICollection<PermanentColumnSettings> permanentColumnSettings)
		{
			permanentColumnSettings.ForEach(CheckSortMemberPathIsValid);
		}

		void CheckSortMemberPathIsValid(PermanentColumnSettings columnSettings)
		{
			Guard.CheckTrue(
				!columnSettings.CanUserSort || IsIndexedFieldName(columnSettings.SortMemberPath),
				string.Format("The sortMemberPath '{0}' must be an indexed field name.", columnSettings.SortMemberPath)
			);
		}

		bool IsIndexedFieldName(string sortMemberPath)
		{
			// Names are matched with ordinary string equality, which is case-sensitive, so a path
			// that differs only in letter case fails.
			return _metadataStoreSchemaDefinitions.DatabaseSchemaDefinition.IndexedFields.Any(field => field.Name == sortMemberPath);
		}
	}
}
