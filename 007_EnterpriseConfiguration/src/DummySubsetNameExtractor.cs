namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   Overrides the base name extraction behaviour. The name of the subset is derived directly from its type name.
    /// </summary>
    public sealed class DummySubsetNameExtractor : ISubsetNameExtractor
    {
        /// <summary>
        ///   Extracts the name of a subset based on its type.
        /// </summary>
        /// <param name="subsetType">The type of the subset.</param>
        /// <returns>The name of the subset.</returns>
        public string ExtractName(Type subsetType)
        {
            // Uses the bare type name without its namespace, so two subset types with the same
            // name in different namespaces get the same subset name.
            return subsetType.Name;
        }
    }
}
