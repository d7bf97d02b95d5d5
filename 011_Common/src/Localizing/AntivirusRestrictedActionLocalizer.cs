/*
 * Maps the antivirus restricted-action values to localized action names taken from the given
 * resource provider.
 */
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Antivirus;
using System.Collections.Generic;

namespace Common.Localizing
{
    public sealed class AntivirusRestrictedActionLocalizer : EnumLocalizer<AntivirusRestrictedAction>
    {
        public override IDictionary<AntivirusRestrictedAction, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            // Built fresh on every call from the provider passed in. Only Skip and DeleteMessage
            // get entries.
            return new Dictionary<AntivirusRestrictedAction, string>
                       {
                           { AntivirusRestrictedAction.Skip, resourceProvider.GetString_Action_Skip() },
                           { AntivirusRestrictedAction.DeleteMessage, resourceProvider.GetString_Action_DeleteMessage() }
                       };
        }
    }
}
