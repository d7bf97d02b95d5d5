using System;

namespace Enterprise.Ui.Mmc.InputServices
{
    /// <summary>
    /// Asks the user to choose an account and hands its name on.
    /// </summary>
    public interface IUserNameRequester
    {
        void RequestUserName(Action<string> nameSelected);
    }
}
