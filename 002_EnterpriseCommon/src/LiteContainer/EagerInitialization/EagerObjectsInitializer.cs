/*
 * Runs object-creating actions once the container announces that registration is complete. Actions
 * added before that are queued under a lock; actions added after it run at once on the caller's
 * thread.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Common.LiteContainer.EagerInitialization
{
    /// <summary>
    /// Makes the added objects, in the order they were added, when the container's registration is complete; one
    /// added after that is made at once.
    /// </summary>
    public sealed class EagerObjectsInitializer : IEagerObjectsInitializer
    {
        private readonly object _sync = new object();
        private readonly List<Action> _createObjects = new List<Action>();
        private bool _isRegistrationComplete;

        public EagerObjectsInitializer(ILiteContainer container)
        {
            Guard.CheckNotNull("container", container);
            container.ProvidersRegistrationIsComplete += OnProvidersRegistrationIsComplete;
        }

        public void Add(Action createObject)
        {
            Guard.CheckNotNull("createObject", createObject);
            lock (_sync)
            {
                // The flag and the queue are read under one lock, so an action is either queued
                // before the flush takes its copy or run directly; it is never lost.
                if (!_isRegistrationComplete)
                {
                    _createObjects.Add(createObject);
                    return;
                }
            }

            createObject();
        }

        private void OnProvidersRegistrationIsComplete(object sender, EventArgs e)
        {
            Action[] createObjects;
            lock (_sync)
            {
                _isRegistrationComplete = true;
                createObjects = _createObjects.ToArray();
                _createObjects.Clear();
            }

            // Actions run outside the lock, so one of them may call Add, and that action then runs
            // at once. If one throws, the rest of the copy does not run and the queue stays
            // cleared.
            foreach (Action createObject in createObjects)
            {
                createObject();
            }
        }
    }
}
