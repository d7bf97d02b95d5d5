/*
 * Returns the configured maximum trace level, or PelnelixTraceLevel.Any when a marker file is
 * present in the product binary directory.
 */
namespace Enterprise.Logging.ComponentLogging
{
    using Enterprise.Common;
    using Enterprise.Pelnelix.Interfaces;

    public class ConfigurableComponentMaximumTraceLevelProvider : IComponentMaximumTraceLevelProvider
    {
        private readonly PelnelixTraceLevel _ekaTraceLevel;

        public ConfigurableComponentMaximumTraceLevelProvider(PelnelixTraceLevel ekaTraceLevel)
        {
            _ekaTraceLevel = ekaTraceLevel;
        }

        public PelnelixTraceLevel GetMaximumTraceLevel()
        {
            // The existence check is made on every call, so the returned level follows the file's
            // presence at that moment.
            const string fileName = "full_traces_in_memory_log.enabler";

            var shouldDisableFullTracesInMemoryLog = !SpecialBehaviourFileExistsChecker
                .DoesFileExistInProductBinaryDirectory(fileName);

            return shouldDisableFullTracesInMemoryLog ? _ekaTraceLevel : PelnelixTraceLevel.Any;
        }
    }
}
