using System.IO;

namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Keeps a temporary folder of the product: the folder is created when its path is asked for
    /// and is kept between uses.
    /// </summary>
    public sealed class TempFoldersManager
    {
        private readonly string _tempFolderPath;

        public TempFoldersManager(string tempFolderPath)
        {
            Guard.CheckNotNull("tempFolderPath", (object)tempFolderPath);
            _tempFolderPath = tempFolderPath;
        }

        public string TempFolderPath
        {
            get
            {
                Directory.CreateDirectory(_tempFolderPath);
                return _tempFolderPath;
            }
        }
    }
}
