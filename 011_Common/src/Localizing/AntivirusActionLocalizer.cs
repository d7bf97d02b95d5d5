/*
 * Maps each AntivirusAction value to its display text, which is read from the given resource
 * provider each time the dictionary is requested.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Antivirus;

namespace Common.Localizing
{
	public sealed class AntivirusActionLocalizer : EnumLocalizer<AntivirusAction>
	{
		public override IDictionary<AntivirusAction, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
		{
			// A new dictionary is built on every call, and it has entries for Skip, DeleteObject
			// and DeleteMessage only.
			return new Dictionary<AntivirusAction, string>
			       	{
			       		{AntivirusAction.Skip, resourceProvider.GetString_Action_Skip()},
			       		{AntivirusAction.DeleteObject, resourceProvider.GetString_Action_DeleteObject()},
			       		{AntivirusAction.DeleteMessage, resourceProvider.GetString_Action_DeleteMessage()},
			       	};
		}
	}
}
