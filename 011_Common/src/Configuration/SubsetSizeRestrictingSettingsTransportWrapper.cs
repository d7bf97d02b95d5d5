/*
 * Wraps another settings transport and refuses to save serialized settings longer than a
 * configured limit. Reads pass through unchanged. Writes are checked before being forwarded, so an
 * oversized subset never reaches the target. The limit is compared with the string's character
 * count, not its encoded byte size.
 */
using System;

using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Transport;


namespace Common.Configuration
{
    public sealed class SubsetSizeRestrictingSettingsTransportWrapper : ISettingsTransport
    {
        private readonly uint _maximumSubsetSize;
        private readonly ISettingsTransport _target;
        private readonly IResourceProvider _resourceProvider;

        public SubsetSizeRestrictingSettingsTransportWrapper(ISettingsTransport target
            , uint maximumSubsetSize, IResourceProvider resourceProvider)
        {
            _target = target;
            _maximumSubsetSize = maximumSubsetSize;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// No size check on reads, so an oversized subset that is already stored can still be
        /// loaded.
        /// </summary>
        public string GetSerializedSettings(Type settingsType)
        {
            string serializedSettings = _target.GetSerializedSettings(settingsType);

            return serializedSettings;
        }

        public void SetSerializedSettings(Type settingsType, string serializedSettings)
        {
            // The check runs first, so a rejected write leaves the target untouched.
            CheckSerializedSubsetSize(settingsType, serializedSettings);

            _target.SetSerializedSettings(settingsType, serializedSettings);
        }

        private void CheckSerializedSubsetSize(Type settingsType, string serializedSettings)
        {
            // Example: with a limit of 1000, a 1000-character string passes and a 1001-character
            // one raises HumanReadableException with a localized message naming the settings type.
            // A null string throws NullReferenceException here.
            Guard.CheckTrue<HumanReadableException>(serializedSettings.Length <= _maximumSubsetSize,
                                                   () =>
                                                   new HumanReadableException(
                                                       _resourceProvider.GetString_Configuration_CanNotSaveSubsetBecauseItIsTooLarge(
                                                           settingsType.Name)));
        }
    }
}
