using System;

namespace Enterprise.Ui.Mmc.InputServices
{
    /// <summary>
    /// Asks the user for the path of a file and goes on with it when one is given.
    /// </summary>
    public interface IFilePathRequester
    {
        void RequestFilePath(string pathSuggestion, string filter, Action<string> filePathProvidedContinuation);
    }
}
