using System;

namespace Enterprise.Common.XmlSerialization
{
    /// <summary>
    /// Turns objects into XML text and back.
    /// </summary>
    public interface IXmlSerializerProvider
    {
        string Serialize(object value);

        T Deserialize<T>(string serializedValue);

        IXmlSerializer GetXmlSerializer(Type type);
    }
}
