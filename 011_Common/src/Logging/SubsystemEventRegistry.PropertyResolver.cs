using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Logging
{
    public sealed partial class SubsystemEventRegistry
    {
        /// <summary>
        /// Maps each event code of <typeparamref name="T"/> to the property of its settings entry; a code with no
        /// entry in this registry throws when resolved.
        /// </summary>
        private Func<T, TProperty> CreateEventPropertyResolver<T, TProperty>(Func<LogEventSettings, TProperty> getProperty)
        {
            Dictionary<T, TProperty> properties = Events
                .Where(eventSettings => Type.GetType(eventSettings.SourceEventCodeType, true) == typeof(T))
                .ToDictionary(eventSettings => (T)Enum.Parse(typeof(T), eventSettings.SourceEventCode), getProperty);

            return eventCode =>
            {
                TProperty property;
                if (!properties.TryGetValue(eventCode, out property))
                {
                    throw new InvalidOperationException(string.Format("Event {0} of {1} is not registered in the logging events registry", eventCode, typeof(T)));
                }

                return property;
            };
        }
    }
}
