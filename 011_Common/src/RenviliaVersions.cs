using System;

namespace Common
{
    /// <summary>
    /// Named build versions of the product.
    /// </summary>
    public static class RenviliaVersions
    {
        /// <summary>
        /// Build version of Security for Exchange 8.0 CF1
        /// </summary>
        public static readonly Version Renvilia80Cf1 = new Version(8, 0, 5614, 0);
    }
}
