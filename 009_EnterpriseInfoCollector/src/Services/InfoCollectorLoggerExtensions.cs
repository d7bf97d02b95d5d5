/*
 * Records a failed collector as the exception followed by a note between blank lines; for "Dumps"
 * the note reads "Collected Dumps with errors, some data may be not collected."
 */
using System;
using Enterprise.Common.Logging;

namespace Enterprise.InfoCollector.Services
{
    static internal class InfoCollectorLoggerExtensions
    {
        public static void WriteCollectorFailException(this InfoCollectorLogger logger, Exception exception, string collectorDescription)
        {
            logger.WriteException(exception);
            var collectorFailedNotes = string.Format("{1}Collected {0} with errors, some data may be not collected.{1}{1}", collectorDescription, Environment.NewLine);
            logger.WriteInformation(collectorFailedNotes);
        }
    }
}
