using System;

namespace Enterprise.Ui.Mmc.InputServices
{
    /// <summary>
    /// Asks the user a yes/no question and goes on only when the answer is yes.
    /// </summary>
    public interface IConfirmationRequester
    {
        void RequestConfirmation(string question, Action confirmationGrantedContinuation, ConfirmationDefaultMessageBoxButton defaultButton);
    }
}
