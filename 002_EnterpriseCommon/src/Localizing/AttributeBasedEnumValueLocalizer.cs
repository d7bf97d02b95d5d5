using System.Linq;
using Enterprise.Common.Helpers.FlaggedEnum;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Gives the display text of an enum's values from the <see cref="EnumLocalizer{TEnum}"/> that the enum names by
    /// its <see cref="EnumLocalizerTypeAttribute"/>.
    /// </summary>
    /// <typeparam name="TEnum">The enum.</typeparam>
    public static class AttributeBasedEnumValueLocalizer<TEnum> where TEnum : struct
    {
        /// <summary>
        /// The display text of the value; null when the enum's localizer has none for it.
        /// </summary>
        public static string GetLocalizedValue(TEnum value, IResourceProvider resourceProvider)
        {
            return UntypedDictionaryBasedEnumValueLocalizer.Create(typeof(TEnum), resourceProvider).GetLocalizedString(value);
        }

        /// <summary>
        /// The value whose display text is the one given; the first value when none has it.
        /// </summary>
        public static TEnum GetValueFromLocalizedString(string localizedValue, IResourceProvider resourceProvider)
        {
            return EnumExtensions.GetValues<TEnum>().FirstOrDefault(value => GetLocalizedValue(value, resourceProvider) == localizedValue);
        }
    }
}
