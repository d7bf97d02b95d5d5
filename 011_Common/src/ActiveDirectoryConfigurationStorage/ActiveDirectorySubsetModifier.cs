/*
 * Converts one configuration subset to and from the "msDS-ByteArray" property of a directory
 * entry. Save serializes the subset to a string with the injected serializer, encodes it as UTF-16
 * bytes and passes them to SaveSubsetToDirectoryEntryProperty. Load reads the same property and
 * passes it to LoadSubsetFromDirectoryEntryProperty, which decodes and deserializes it. Subclasses
 * override these two protected virtual hooks to change how the property is read or written, while
 * the property name and encoding stay shared.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    using System.IO;
    using System.Text;

    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.XmlSerialization;
    using Enterprise.Configuration.Storage;

    using SubsetLoadingResult = Enterprise.Configuration.Storage.SubsetLoadingResult;


    public class ActiveDirectorySubsetModifier : IActiveDirectorySubsetModifier
    {
        private readonly ISubsetSerializer _subsetSerializer;
        

        public ActiveDirectorySubsetModifier(ISubsetSerializer subsetSerializer)
        {
            _subsetSerializer = subsetSerializer;
        }

      
        public SubsetLoadingResult Load(IDirectoryEntry subsetEntry)
        {
            return LoadSubsetFromDirectoryEntryProperty(GetSubsetBodyProperty(subsetEntry));
        }     
        public virtual void Save(IDirectoryEntry subsetEntry, object subset)
        {
            // The subset is serialized and encoded before the property is touched, so a serializer
            // failure leaves the entry unchanged.
            byte[] subsetBytes = ConvertStringToByte(Serialize(subset));
            SaveSubsetToDirectoryEntryProperty(GetSubsetBodyProperty(subsetEntry), subsetBytes);
        }        
        protected virtual void SaveSubsetToDirectoryEntryProperty(IPropertyValueCollection subsetActiveDirectoryProperty, byte[] subsetBytes)
        {
            subsetActiveDirectoryProperty.Value = new AdPropertyValue(subsetBytes);
        }        
        protected virtual SubsetLoadingResult LoadSubsetFromDirectoryEntryProperty(IPropertyValueCollection subsetActiveDirectoryProperty)
        {
            return new SubsetLoadingResult(DeserializeSubset(subsetActiveDirectoryProperty.Value.GetBytes()));
        }        
        protected static IPropertyValueCollection GetSubsetBodyProperty(IDirectoryEntry subsetDirectoryEntry)
        {
            return subsetDirectoryEntry.Properties["msDS-ByteArray"];
        }
       
        protected object DeserializeSubset(byte[] instanceSubset)
        {
            // Decoding must use Encoding.Unicode to match ConvertStringToByte; with a different
            // encoding the stored text would not read back as the same string.
            using (var stream = new MemoryStream(instanceSubset))
            using (var streamReader = new StreamReader(stream, Encoding.Unicode))
            {
                return _subsetSerializer.Deserialize(streamReader.ReadToEnd());
            }
        }

        private byte[] ConvertStringToByte(string serializedConfiguration)
        {
            using (var stream = new MemoryStream())
            {
                // The writer is disposed before ToArray so its buffered text is flushed into the
                // stream; reading the array first could return too few bytes.
                using (var streamWriter = new StreamWriter(stream, Encoding.Unicode))
                {
                    streamWriter.Write(serializedConfiguration);
                }

                return stream.ToArray();
            }
        }

        private string Serialize(object subset)
        {
            return _subsetSerializer.Serialize(subset);
        }
    }
}
