namespace Enterprise.Common.XmlSerialization
{
    /// <summary>
    /// Turns the objects of one type into XML text and back.
    /// </summary>
    public interface IXmlSerializer
    {
        string Serialize(object value);

        T Deserialize<T>(string serializedValue);
    }
}
