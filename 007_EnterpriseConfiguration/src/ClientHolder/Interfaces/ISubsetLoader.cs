namespace Enterprise.Configuration.ClientHolder.Interfaces
{
    using System;

    /// <summary>
    ///   Loads a subset from its storage.
    /// </summary>
    public interface ISubsetLoader
    {
        object LoadSubset(Type subsetInterfaceType);
    }
}
