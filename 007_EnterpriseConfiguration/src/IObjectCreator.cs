namespace Enterprise.Configuration
{
    /// <summary>
    ///   Creates subset objects and copies them.
    /// </summary>
    public interface IObjectCreator
    {
        /// <summary>
        ///   Creates a blank object that implements <typeparamref name="T" />.
        /// </summary>
        T CreateObject<T>();

        /// <summary>
        ///   Creates a deep copy of <paramref name="source" />, which shares no subset or list with it.
        /// </summary>
        T CloneObject<T>(T source);
    }
}
