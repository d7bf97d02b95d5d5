/*
 * Marks a field or property with the type of the event object tied to it, plus an optional
 * description that starts as an empty string.
 */
using System;
using Enterprise.Common;

namespace Common.Logging
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class EventObjectTypeAttribute : Attribute
    {
        public EventObjectTypeAttribute(Type eventObjectType)
        {
            AdvancedGuard.CheckValuesNotNull(eventObjectType);
            EventObjectType = eventObjectType;
            Description = string.Empty;
        }

        public Type EventObjectType { get; set; }

        public string Description { get; set; }
    }
}
