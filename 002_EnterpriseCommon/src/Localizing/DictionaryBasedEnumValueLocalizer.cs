using System.Collections.Generic;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Gives the display text of the values of an enum from the dictionary of its <see cref="EnumLocalizer{TEnum}"/>.
    /// </summary>
    public sealed class DictionaryBasedEnumValueLocalizer<TEnum> where TEnum : struct
    {
        private readonly IDictionary<TEnum, string> _localizedValues;

        public DictionaryBasedEnumValueLocalizer(IDictionary<TEnum, string> localizedValues)
        {
            _localizedValues = localizedValues;
        }

        /// <summary>
        /// The display text of the value; null when the dictionary has none for it.
        /// </summary>
        public string GetLocalizedString(TEnum enumerationValue)
        {
            string localizedValue;
            return _localizedValues.TryGetValue(enumerationValue, out localizedValue) ? localizedValue : null;
        }
    }
}
