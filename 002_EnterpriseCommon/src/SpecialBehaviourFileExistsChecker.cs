using System;
using System.IO;

namespace Enterprise.Common
{
    /// <summary>
    /// Marker files beside the product's binaries switch on special behaviours for testing and support.
    /// </summary>
    public static class SpecialBehaviourFileExistsChecker
    {
        /// <summary>
        /// True when a file named <paramref name="fileName"/> is in the folder of the product's binaries.
        /// </summary>
        public static bool DoesFileExistInProductBinaryDirectory(string fileName)
        {
            return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
        }
    }
}
