/*
 * Maps enum values to localized strings and back. Each enum field carries a
 * LocalizationIdAttribute, and its ResourceName is looked up in an IResourceProvider. The reverse
 * lookup localizes every value of the enum and returns the one whose text matches. The generic
 * class passes the provider it was given at construction to the static helpers.
 */
using System;
using System.Linq;
using Enterprise.Common.Aspects.Attributes;
using Enterprise.Common.Helpers;
using JetBrains.Annotations;

namespace Enterprise.Common.Localizing
{
    [ConstructorCalledOnlyOnceAspect]
    public sealed class EnumValueAttributeBasedValueLocalizer<TEnum> : IEnumValueLocalizer<TEnum> where TEnum : struct
    {
        private readonly IResourceProvider _resourceProvider;

        public EnumValueAttributeBasedValueLocalizer(IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
        }

        public string GetLocalizedString([NotNull] TEnum enumerationValue)
        {
            return EnumValueLocalizer.GetLocalizedValue(enumerationValue, _resourceProvider);
        }

        public TEnum GetEnumValueFromLocalizedString([NotNull] string localizedString)
        {
            return EnumValueLocalizer.GetEnumValueFromLocalizedString<TEnum>(localizedString, _resourceProvider);
        }
    }

    public static class EnumValueLocalizer
    {
        /// <summary>
        /// A null nullable returns defaultString without asking the provider. A non-null one goes
        /// through the same path as a plain enum value.
        /// </summary>
        public static string GetLocalizedValue<T>(T? enumeration, IResourceProvider resourceProvider, [NotNull] string defaultString) where T : struct
        {
            return enumeration.HasValue == false
                        ? defaultString
                        : EnumValueLocalizer.GetLocalizedValue(enumeration.Value, resourceProvider);
        }

        /// <typeparam name="T">Type of the enum being localized.</typeparam>
        public static string GetLocalizedValue<T>([NotNull] T enumeration, IResourceProvider resourceProvider) where T : struct
        {
            //does not work with extensions method defined as 'this T enumeration'

            CheckIsEnum<T>();

            // Single throws when the field has no LocalizationIdAttribute or has more than one.
            return GetEnumFieldLocalizedName(ReflectionHelper.GetEnumItemAttributes<T, LocalizationIdAttribute>(enumeration).Single(), resourceProvider);
        }

        public static T GetEnumValueFromLocalizedString<T>([NotNull]string localizedValue, IResourceProvider resourceProvider) where T : struct
        {
            CheckIsEnum<T>();

            // Scans every value of the enum and compares with case-sensitive ordinal string
            // equality. Single throws if no value, or more than one value, localizes to the given
            // text. Every value must have a resource string, because a null result makes the
            // Equals call throw.
            return Enum.GetValues(typeof(T)).Cast<T>().Single(enumValue => GetLocalizedValue(enumValue, resourceProvider).Equals(localizedValue));
        }

        /// <summary>
        /// The struct constraint still admits types such as int, so the enum check runs at run
        /// time.
        /// </summary>
        private static void CheckIsEnum<T>()
        {
            Guard.CheckTrue(typeof(T).IsEnum, () => new ArgumentException(typeof(T) + " is not a enum."));
        }

        private static string GetEnumFieldLocalizedName(LocalizationIdAttribute localizationIdAttribute, IResourceProvider resourceProvider)
        {
            object localizedEnumValue = resourceProvider.GetString(localizationIdAttribute.ResourceName);
            // A missing resource gives null rather than an exception.
            return localizedEnumValue != null ? localizedEnumValue.ToString() : null;
        }
    }
}
