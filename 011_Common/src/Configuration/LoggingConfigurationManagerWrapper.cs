/*
 * Adds diagnostic logging to a configuration manager. Load and Save delegate to the wrapped
 * manager first and then log the subset serialized as XML, prefixed by the wrapped manager's
 * string form. Logging follows the delegated call, so a call that throws leaves no entry.
 */
using System;
using Enterprise.Common.Logging;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;

namespace Common.Configuration
{
    /// <summary>
    /// Класс для расширения кофигурационного менеджера взможностью логирования, используется для диагностики работы механизмов RENVILIA
    /// </summary>
    public sealed class LoggingConfigurationManagerWrapper : IConfigurationManager
    {
        private readonly IConfigurationManager _configurationManager;
        private readonly IXmlSerializerProvider _xmlSerializerProvider;
        private readonly IVerboseLogger _verboseLogger;

        public LoggingConfigurationManagerWrapper(IConfigurationManager configurationManager, IXmlSerializerProvider xmlSerializerProvider, IVerboseLogger verboseLogger)
        {
            _configurationManager = configurationManager;
            _xmlSerializerProvider = xmlSerializerProvider;
            _verboseLogger = verboseLogger;
        }

        public object Load(Type subsetInterface)
        {
            var result = _configurationManager.Load(subsetInterface);
            // A lambda is passed so that XML serialization and string building are left to the
            // logger and are not done here.
            _verboseLogger.Write(() => _configurationManager + " loaded subset: " + SubsetToString(result));
            return result;
        }

        public void Save(object subset)
        {
            _configurationManager.Save(subset);
            // The logged subset is the caller's object as it stands after the inner Save returns.
            _verboseLogger.Write(() => _configurationManager + " saved subset: " + SubsetToString(subset));
        }

        private string SubsetToString(object subset)
        {
            return _xmlSerializerProvider.Serialize(subset);
        }
    }
}
