/*
 * Reuses the base file storage for everything except Save, which becomes a no-op, so subsets are
 * read from the file but never written through this class.
 */
using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
    public sealed class OverriddenFileConfigurationStorage : FileConfigurationStorage
    {
        public OverriddenFileConfigurationStorage(string storagePath, SerializableConfigurationStorageParameters parameters)
            : base(storagePath, parameters)
        {
        }

        public override void Save(object subset)
        {
            // Storing subset isn't permitted for overridden.
        }
    }
}
