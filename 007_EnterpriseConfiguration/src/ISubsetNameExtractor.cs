namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   Gives the name under which a subset is stored.
    /// </summary>
    public interface ISubsetNameExtractor
    {
        string ExtractName(Type subsetType);
    }
}
