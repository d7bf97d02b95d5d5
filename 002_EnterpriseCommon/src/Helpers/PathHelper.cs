using System;
using System.IO;

namespace Enterprise.Common.Helpers
{
    /// <summary>
    /// Paths of files and folders.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// A path in the temporary folder that no file has yet, ending with the given extension.
        /// </summary>
        public static string GenerateTempFilePath(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// The full path of the folder that holds the assembly of this code.
        /// </summary>
        public static string GetExecutingAssemblyDirectoryFullPath()
        {
            return Path.GetDirectoryName(Path.GetFullPath(typeof(PathHelper).Assembly.Location));
        }
    }
}
