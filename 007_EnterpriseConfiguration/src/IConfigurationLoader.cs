namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   Loads the current value of a subset.
    /// </summary>
    public interface IConfigurationLoader
    {
        object Load(Type subsetInterface);
    }
}
