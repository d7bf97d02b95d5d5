using System.Linq;
using Enterprise.Backup.MetadataStore;

namespace Renvilia.Dlp.Incidents
{
	/// <summary>
	/// The incidents store's database as the product defines it: the fields of its mail incidents that it indexes,
	/// by which the incidents list sorts.
	/// </summary>
	public sealed class DlpIncidentsStoreSchemaDefinitions : IMetadataStoreSchemaDefinitions
	{
		private static readonly string[] IndexedFieldNames =
		{
			"IncidentDisplayId", "Status", "Severity", "PolicyName", "CategoryName", "DetectedViolationsCount", "DetectionTimeUtc",
			"SenderName", "ToAddresses", "Subject"
		};

		public DatabaseSchemaDefinition DatabaseSchemaDefinition
		{
			get { return new DatabaseSchemaDefinition { IndexedFields = IndexedFieldNames.Select(name => new FieldDefinition { Name = name }).ToList() }; }
		}
	}
}
