/*
 * Contract for writing product start and stop audit rows.
 */
namespace Enterprise.Logging.AdvancedProtection
{
    public interface IProductStartStopAdvancedProtectionLoggingFacility
    {
        void LogProductStart();
        void LogProductStop();
    }
}
