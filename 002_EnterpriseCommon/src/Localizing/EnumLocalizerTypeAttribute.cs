using System;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Names the EnumLocalizer that gives the display text of the enum's values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class EnumLocalizerTypeAttribute : Attribute
    {
        public EnumLocalizerTypeAttribute(Type localizerType)
        {
            LocalizerType = localizerType;
        }

        public Type LocalizerType { get; }
    }
}
