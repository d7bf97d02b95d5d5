/*
 * Sets and clears the IsModified flag on a PersistenceEvents instance given at construction, which
 * must not be null.
 */
using Enterprise.Common;
using Enterprise.Configuration.Persistence.EventHandlers;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public sealed class ModifyEventBinder
    {        
        private readonly PersistenceEvents _events;

        public ModifyEventBinder(PersistenceEvents events)
        {
            Guard.CheckNotNull(events, "events");

            _events = events;
        }

        public void SetModify()
        {
            _events.IsModified = true;
        }

        public void ClearModify()
        {
            _events.IsModified = false;
        }
    }
}
