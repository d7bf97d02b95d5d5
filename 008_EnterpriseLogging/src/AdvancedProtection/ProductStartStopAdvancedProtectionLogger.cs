/*
 * Ties the product start and stop records to this object's lifetime. Constructing it logs the
 * start at once, and disposing it logs the stop.
 */
using System;
using Enterprise.Common.Threading;

namespace Enterprise.Logging.AdvancedProtection
{
    public sealed class ProductStartStopAdvancedProtectionLogger : IDisposable
    {
        private readonly IProductStartStopAdvancedProtectionLoggingFacility _loggingFacility;

        private readonly OnceDoer _disposeDoer = new OnceDoer();

        public ProductStartStopAdvancedProtectionLogger(IProductStartStopAdvancedProtectionLoggingFacility loggingFacility)
        {
            _loggingFacility = loggingFacility;
            _loggingFacility.LogProductStart();
        }

        public void Dispose()
        {
            // The stop record goes through DoOnce on this instance's OnceDoer, so repeated Dispose
            // calls share one gate.
            _disposeDoer.DoOnce(() => _loggingFacility.LogProductStop());
        }
    }
}
