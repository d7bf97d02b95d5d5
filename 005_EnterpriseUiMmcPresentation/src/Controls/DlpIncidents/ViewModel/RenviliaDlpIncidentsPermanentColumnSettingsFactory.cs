/*
 * Supplies the three product-specific columns, and passes the validator through to the base
 * factory, which combines these columns with the common ones.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	using System.Collections.Generic;

	using Enterprise.Common.Helpers;
	using Enterprise.Common.Localizing;
	using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
	using Renvilia.Dlp.Incidents;

	/// <summary>
	/// The columns of the product's incidents list: the common ones, then the message's sender, recipients and
	/// subject, which the store indexes.
	/// </summary>
	public sealed class RenviliaDlpIncidentsPermanentColumnSettingsFactory : DlpIncidentsPermanentColumnSettingsFactoryBase<RenviliaDlpIncidentViewModel, DlpIncident>
	{
		public RenviliaDlpIncidentsPermanentColumnSettingsFactory(IDlpIncidentsPermanentColumnSettingsValidator validator)
			: base(validator)
		{
		}

		/// <summary>
		/// Property names come from expressions over the view model, so renaming a property keeps
		/// its column bound. All three columns are sortable. Sender and subject are default
		/// columns, and recipients is not.
		/// </summary>
		protected override IEnumerable<PermanentColumnSettings> CreateProductSpecificSettings(IResourceProvider resourceProvider)
		{
			return new[]
			{
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<RenviliaDlpIncidentViewModel>.GetName(model => model.SenderName),
					header : resourceProvider.GetString_DlpIncidentDetailedReport_IncidentSender(),
					canUserSort : true,
					isDefault : true
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<RenviliaDlpIncidentViewModel>.GetName(model => model.ToAddresses),
					header : resourceProvider.GetString_DlpIncidentDetailedReport_IncidentToAddresses(),
					canUserSort : true,
					isDefault : false
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<RenviliaDlpIncidentViewModel>.GetName(model => model.Subject),
					header : resourceProvider.GetString_DlpIncidentDetailedReport_IncidentSubject(),
					canUserSort : true,
					isDefault : true
				),
			};
		}
	}
}
