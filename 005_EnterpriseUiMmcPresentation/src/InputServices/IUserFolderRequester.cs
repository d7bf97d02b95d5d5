using System;

namespace Enterprise.Ui.Mmc.InputServices
{
    /// <summary>
    /// Asks the user for a folder and goes on with its path when one is chosen.
    /// </summary>
    public interface IUserFolderRequester
    {
        void RequestFolder(Action<string> folderProvidedContinuation, bool showNewFolderButton);
    }
}
