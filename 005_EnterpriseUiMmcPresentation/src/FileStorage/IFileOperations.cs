using System.IO;

namespace Enterprise.Ui.Mmc.FileStorage
{
    /// <summary>
    /// Creates and deletes the files into which the console saves what it takes from the server.
    /// </summary>
    public interface IFileOperations
    {
        Stream CreateFile(string filePath);

        void DeleteFile(string filePath);
    }
}
