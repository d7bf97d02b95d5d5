namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// The product's string resources, looked up by name in the current culture.
    /// </summary>
    public interface IResourceProvider
    {
        string GetString(string name);
    }
}
