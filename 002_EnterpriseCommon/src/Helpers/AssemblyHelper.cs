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

        /// <summary>
        /// The major number of the product's version.
        /// </summary>
        public static string GetProductMajorVersion()
        {
            return typeof(AssemblyHelper).Assembly.GetName().Version.Major.ToString();
        }
    }
}
