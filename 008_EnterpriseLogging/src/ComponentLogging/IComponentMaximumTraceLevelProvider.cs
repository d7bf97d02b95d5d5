/*
 * Supplies a component's maximum PelnelixTraceLevel for its trace output.
 */
using Enterprise.Pelnelix.Interfaces;

namespace Enterprise.Logging.ComponentLogging
{
    public interface IComponentMaximumTraceLevelProvider
    {
        PelnelixTraceLevel GetMaximumTraceLevel();
    }
}
