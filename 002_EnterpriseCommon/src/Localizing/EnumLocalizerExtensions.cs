namespace Enterprise.Common.Localizing
{
    public static class EnumLocalizerExtensions
    {
        /// <summary>
        /// The display text of the value, from the <see cref="EnumLocalizer{TEnum}"/> that its enum names by its
        /// <see cref="EnumLocalizerTypeAttribute"/>.
        /// </summary>
        public static string GetLocalizedValue<TEnum>(this TEnum value, IResourceProvider resourceProvider) where TEnum : struct
        {
            return UntypedDictionaryBasedEnumValueLocalizer.Create(typeof(TEnum), resourceProvider).GetLocalizedString(value);
        }
    }
}
