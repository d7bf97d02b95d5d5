using System;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Security.Tests
{
    /// <summary>
    /// A dialog that asks for an entity: the user changes the entity given and confirms.
    /// </summary>
    internal sealed class UserAtDialog<TEntity> : IEntityRequester<TEntity>
    {
        private readonly Action<TEntity> _user;

        public UserAtDialog(Action<TEntity> user)
        {
            _user = user;
        }

        public void Request(Action<TEntity> entityProvidedContinuation, TEntity proposedEntityObject = default(TEntity))
        {
            _user(proposedEntityObject);
            entityProvidedContinuation(proposedEntityObject);
        }
    }
}
