/*
 * Maps the Equals and NotEquals filter operations to localized display strings read through the
 * given resource provider. A new dictionary is built on each call.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
	public sealed class EnumOperationsLocalizer :
		EnumLocalizer<EnumOperations>
	{
		#region EnumLocalizer<EnumOperations> implementation

		public override IDictionary<EnumOperations, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
		{
			return new Dictionary<EnumOperations, string>
					 {
						 {EnumOperations.Equals, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentFilterOperation_Equals(resourceProvider)},
						 {EnumOperations.NotEquals, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentFilterOperation_NotEquals(resourceProvider)},
					 };
		}

		#endregion EnumLocalizer<EnumOperations> implementation
	}
}
