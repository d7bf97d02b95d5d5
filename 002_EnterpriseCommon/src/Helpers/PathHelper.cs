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
        /// The path of a file named <paramref name="fileName"/> with the extension in the folder, with " (2)",
        /// " (3)" and so on added to the name while a file of that name is there.
        /// </summary>
        public static string GetUniqueFileName(this string directoryPath, string fileName, string extension)
        {
            string filePath = Path.Combine(directoryPath, fileName + extension);
            for (int index = 2; File.Exists(filePath); index++)
            {
                filePath = Path.Combine(directoryPath, fileName + " (" + index + ")" + extension);
            }

            return filePath;
        }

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
