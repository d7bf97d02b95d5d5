using System;

namespace Enterprise.Ui.Mmc.InputServices
{
    /// <summary>
    /// Asks the user for the paths of several files and goes on with them when they are given.
    /// </summary>
    public interface IMultiFilePathRequester
    {
        void RequestPathsToMultipleFiles(Action<string[]> filePathProvidedContinuation);
    }
}
