/*
 * Answers whether verbose logging is turned on for a named category.
 */
namespace Enterprise.Logging.Aop
{
    public interface IShouldLogVerboseDescriber
    {
        bool IsVerboseLoggingEnabledForCategory(string categoryName);
    }
}
