/*
 * Builds the permanent column list for incident grids: eight columns shared by every incident
 * kind, followed by those a derived class supplies. The combined list goes through the injected
 * validator before it is returned. Column property names are read from lambda expressions over the
 * view model type. Two columns instead take their sort paths from the underlying incident model
 * type.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	using System.Collections.Generic;
	using System.Linq;

	using Enterprise.Common;
	using Enterprise.Common.Dlp;
	using Enterprise.Common.Helpers;
	using Enterprise.Common.Localizing;
	using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;

	public abstract class DlpIncidentsPermanentColumnSettingsFactoryBase<TDlpIncidentViewModel, TDlpIncident> : IDlpIncidentsPermanentColumnSettingsFactory
		where TDlpIncidentViewModel : DlpIncidentViewModelBase<TDlpIncident>
		where TDlpIncident : DlpIncidentBase
	{
		readonly IDlpIncidentsPermanentColumnSettingsValidator _validator;

		protected DlpIncidentsPermanentColumnSettingsFactoryBase(IDlpIncidentsPermanentColumnSettingsValidator validator)
		{
			_validator = validator;
		}
		public IEnumerable<PermanentColumnSettings> Create(IResourceProvider resourceProvider)
		{
			// ToArray runs both sequences once, so the validator and the caller get the same
			// column instances. Validate sees common and product-specific columns together, so a
			// bad sort path from either part is caught before Create returns.
			var result = CreateCommonSettings(resourceProvider).Concat(CreateProductSpecificSettings(resourceProvider)).ToArray();
			_validator.Validate(result);
			return result;
		}

		/// <summary>
		/// Results are appended after the common columns and pass the same indexed-field check, so
		/// any column marked sortable here needs a sort path that names an indexed field.
		/// </summary>
		protected abstract IEnumerable<PermanentColumnSettings> CreateProductSpecificSettings(IResourceProvider resourceProvider);

		/// <summary>
		/// Depends only on the type parameters and the resource provider, so it needs no instance
		/// state. Only the incident ID column is shown by default, and Action is the only common
		/// column users cannot sort.
		/// </summary>
		static IEnumerable<PermanentColumnSettings> CreateCommonSettings(IResourceProvider resourceProvider)
		{
			// PolicyDescription and FormattedDetectionTime are view model properties, so their
			// sort paths name the incident's PolicyName and DetectionTimeUtc instead. The other
			// sortable columns use the sort path PermanentColumnSettings gives them when none is
			// passed.
			return new[]
			{
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<TDlpIncidentViewModel>.GetName(model => model.IncidentDisplayId),
					header : EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_IncidentId(resourceProvider),
					canUserSort : true,
					isDefault : true
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<TDlpIncidentViewModel>.GetName(model => model.Status),
					header : EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_Status(resourceProvider),
					canUserSort : true,
					isDefault : false,
					cellTemplateName : "StatusCellTemplate"
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<TDlpIncidentViewModel>.GetName(model => model.Severity),
					header : EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_Severity(resourceProvider),
					canUserSort : true,
					isDefault : false
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<TDlpIncidentViewModel>.GetName(model => model.Action),
					header : EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_Action(resourceProvider),
					canUserSort : false,
					isDefault : false
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<TDlpIncidentViewModel>.GetName(model => model.PolicyDescription),
					header : EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_PolicyName(resourceProvider),
					canUserSort : true,
					isDefault : false,
					sortMemberPath : PropertyInfoExtractor<TDlpIncident>.GetName(incident => incident.PolicyName)
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<TDlpIncidentViewModel>.GetName(model => model.CategoryName),
					header : EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_CategoryName(resourceProvider),
					canUserSort : true,
					isDefault : false
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<TDlpIncidentViewModel>.GetName(model => model.DetectedViolationsCount),
					header : EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_DetectedRowsCount(resourceProvider),
					canUserSort : true,
					isDefault : false
				),
				new PermanentColumnSettings
				(
					propertyName : PropertyInfoExtractor<TDlpIncidentViewModel>.GetName(model => model.FormattedDetectionTime),
					header : EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncident_DetectionTime(resourceProvider),
					canUserSort : true,
					isDefault : false,
					sortMemberPath : PropertyInfoExtractor<TDlpIncident>.GetName(incident => incident.DetectionTimeUtc)
				),
			};
		}
	}
}
