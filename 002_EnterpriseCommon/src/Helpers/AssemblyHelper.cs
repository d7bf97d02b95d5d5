namespace Enterprise.Common.Helpers
{
    /// <summary>
    /// Facts about the product's assemblies.
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// The product's version: the version of the assembly that holds the product's code, as "major.minor.build.revision".
        /// </summary>
        public static string GetProductVersion()
        {
            return typeof(AssemblyHelper).Assembly.GetName().Version.ToString();
        }
    }
}
