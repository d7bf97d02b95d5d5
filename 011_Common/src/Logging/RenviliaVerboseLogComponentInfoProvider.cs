/*
 * Supplies the base verbose-log provider with the component ids it covers, taken as the full list
 * from the logging constants.
 */
using System.Collections.Generic;
using Enterprise.Logging;

namespace Common.Logging
{
    public class RenviliaVerboseLogComponentInfoProvider : VerboseLogComponentInfoProviderBase
    {
        protected override IEnumerable<string> GetLoggingComponentIds()
        {
            return LoggerEventConstants.GetAllLoggingComponents();
        }
    }
}
