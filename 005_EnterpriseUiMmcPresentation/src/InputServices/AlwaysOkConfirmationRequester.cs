/*
 * Confirmation requester that asks no one: every request runs the granted continuation at once,
 * ignoring the question and the default button.
 */
using System;
using Enterprise.Ui.Mmc.InputServices;
using PostSharp.Aspects.Advices;


namespace Enterprise.Ui.Mmc.Presentation.InputServices
{
    public sealed class AlwaysOkConfirmationRequester : IConfirmationRequester
    {
        [MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
        public void RequestConfirmation(string question, Action confirmationGrantedContinuation,
            ConfirmationDefaultMessageBoxButton defaultButton)
        {
            // The continuation runs synchronously on the caller's thread, before
            // RequestConfirmation returns.
            confirmationGrantedContinuation();
        }
    }
}
