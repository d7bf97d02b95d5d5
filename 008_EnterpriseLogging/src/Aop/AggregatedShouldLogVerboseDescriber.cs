/*
 * Combines several verbose-logging describers into one: a category counts as verbose-enabled when
 * at least one wrapped describer reports it enabled.
 */
namespace Enterprise.Logging.Aop
{
    using System.Linq;

    public class AggregatedShouldLogVerboseDescriber : IShouldLogVerboseDescriber
    {
        private readonly IShouldLogVerboseDescriber[] _describers;

        public AggregatedShouldLogVerboseDescriber(IShouldLogVerboseDescriber[] describers)
        {
            this._describers = describers;
        }

        public bool IsVerboseLoggingEnabledForCategory(string categoryName)
        {
            // Any stops at the first describer that returns true, and an empty array yields false
            // for every category.
            return this._describers.Any(describer => describer.IsVerboseLoggingEnabledForCategory(categoryName));
        }
    }
}
