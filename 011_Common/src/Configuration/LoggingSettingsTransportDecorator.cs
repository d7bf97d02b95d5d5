using System;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Transport;

namespace Common.Configuration
{
    /// <summary>
    /// Декоратор для транспорта работы с криптографическими подсетами RENVILIA.
    /// В основном используется в качестве концевого компонента механизма сбора диагностической информации с 
    /// целью отображения максимально исходных данных, передаваемых в службу конфигурации
    /// </summary>
    public sealed class LoggingSettingsTransportDecorator : ISettingsTransport
    {
        private readonly ISettingsTransport _settingsTransport;
        private readonly IVerboseLogger _verboseLogger;

        public LoggingSettingsTransportDecorator (ISettingsTransport settingsTransport, IVerboseLogger verboseLogger)
        {
            _settingsTransport = settingsTransport;
            _verboseLogger = verboseLogger;
        }

        public string GetSerializedSettings(Type settingsType)
        {
            var result = _settingsTransport.GetSerializedSettings(settingsType);
            // Only the first 1000 characters of the raw serialized text are logged; subsets marked
            // as holding sensitive information are replaced by a placeholder entirely.
            _verboseLogger.Write(() => "Subset: " + (CryptographyCodecProvider.ContainsSensitiveInformation(settingsType) ? "#sensitive data#" : result.Substring(0, Math.Min(result.Length, 1000))));
            return result;
        }

        public void SetSerializedSettings(Type settingsType, string serializedSettings)
        {
            // Writes are passed on without logging; only reads are traced here.
            _settingsTransport.SetSerializedSettings(settingsType, serializedSettings);
        }
    }
}
