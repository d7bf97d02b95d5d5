using System;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Asks the user for an entity (in a dialog), starting from the proposed one when given, and passes what the user
    /// confirmed on to the continuation; nothing is passed on when the user cancels.
    /// </summary>
    public interface IEntityRequester<T>
    {
        void Request(Action<T> entityProvidedContinuation, T proposedEntityObject = default(T));
    }
}
