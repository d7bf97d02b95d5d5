/*
 * Holds a reference value and synchronously calls every ValueChanged subscriber on each set, even
 * when the new value equals the old one. Subscribing and unsubscribing are lock-free
 * compare-and-swap loops on a single delegate field.
 */
using System;
using System.Threading;
using Enterprise.Common;

namespace Common.UserScanExclusion
{
    public sealed class PersistedValueHolder<T> where T : class
    {
        /// <summary>
        /// Starts as a no-op delegate rather than null, so the setter can invoke it without a null
        /// check. Removing the handlers that were added leaves the no-op in place.
        /// </summary>
        private Action _valueChangedHandlers = Actions.DoNothing;
        private T      _value;


        public PersistedValueHolder(T value)
        {
            _value = value;
        }


        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // Handlers run on the setting thread after the field is written. An exception from
                // a handler propagates to the setter, with the new value already stored.
                _valueChangedHandlers();
            }
        }

        public event Action ValueChanged
        {
            add
            {
                var eventHandlersSnapshot = _valueChangedHandlers;
                Action comparand;

                do
                {
                    comparand = eventHandlersSnapshot;
                    // A new combined delegate is built from the snapshot and published only if the
                    // field still holds that snapshot. Otherwise CompareExchange returns the newer
                    // delegate, which becomes the next snapshot, so a concurrent add or remove is
                    // never lost.
                    var combinedHandlers = (Action)Delegate.Combine(comparand, value);
                    eventHandlersSnapshot = Interlocked.CompareExchange(ref _valueChangedHandlers, combinedHandlers, comparand);
                } while (eventHandlersSnapshot != comparand);
            }
            remove
            {
                var eventHandlersSnapshot = _valueChangedHandlers;
                Action comparand;

                do
                {
                    comparand = eventHandlersSnapshot;
                    // Delegate.Remove drops the last matching occurrence. Removing a handler that
                    // was never added leaves the list unchanged, and the swap succeeds as a no-op.
                    var remainingHandlers = (Action)Delegate.Remove(comparand, value);
                    eventHandlersSnapshot = Interlocked.CompareExchange(ref _valueChangedHandlers, remainingHandlers, comparand);
                } while (eventHandlersSnapshot != comparand);
            }
        }
    }
}
