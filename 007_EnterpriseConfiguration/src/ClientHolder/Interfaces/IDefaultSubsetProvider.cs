namespace Enterprise.Configuration.ClientHolder.Interfaces
{
    using System;

    /// <summary>
    ///   Creates a subset with its default values.
    /// </summary>
    public interface IDefaultSubsetProvider
    {
        object CreateDefaultSubset(Type type);
    }
}
