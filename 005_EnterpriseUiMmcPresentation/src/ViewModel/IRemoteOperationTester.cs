using System;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Runs a test of something the server does (e.g. sending a test e-mail) while showing the running message,
    /// then tells the user whether it succeeded.
    /// </summary>
    public interface IRemoteOperationTester
    {
        void TestRemoteOperation(Action remoteOperation, string runningMessage, string successMessage, string failureMessage);
    }
}
