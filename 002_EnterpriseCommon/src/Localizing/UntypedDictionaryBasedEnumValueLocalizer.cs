using System;
using System.Collections;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Gives the display text of the values of an enum known only at run time, from the dictionary of the
    /// <see cref="EnumLocalizer{TEnum}"/> that the enum names by its <see cref="EnumLocalizerTypeAttribute"/>.
    /// </summary>
    public sealed class UntypedDictionaryBasedEnumValueLocalizer
    {
        private readonly IDictionary _localizedValues;

        private UntypedDictionaryBasedEnumValueLocalizer(IDictionary localizedValues)
        {
            _localizedValues = localizedValues;
        }

        public static UntypedDictionaryBasedEnumValueLocalizer Create(Type enumType, IResourceProvider resourceProvider)
        {
            var localizerTypeAttribute = (EnumLocalizerTypeAttribute)Attribute.GetCustomAttribute(enumType, typeof(EnumLocalizerTypeAttribute));
            Guard.CheckTrue(localizerTypeAttribute != null, () => new ArgumentException(enumType + " names no EnumLocalizer."));

            Type localizerType = localizerTypeAttribute.LocalizerType;
            object localizer = Activator.CreateInstance(localizerType);
            var localizedValues = (IDictionary)localizerType.GetMethod("GetLocalizedValuesDictionary").Invoke(localizer, new object[] { resourceProvider });
            return new UntypedDictionaryBasedEnumValueLocalizer(localizedValues);
        }

        /// <summary>
        /// The display text of the value; null when the localizer has none for it.
        /// </summary>
        public string GetLocalizedString(object enumValue)
        {
            return (string)_localizedValues[enumValue];
        }
    }
}
