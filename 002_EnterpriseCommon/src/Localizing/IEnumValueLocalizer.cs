namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Turns the values of an enum into their display texts and back.
    /// </summary>
    public interface IEnumValueLocalizer<TEnum> where TEnum : struct
    {
        string GetLocalizedString(TEnum enumerationValue);

        TEnum GetEnumValueFromLocalizedString(string localizedString);
    }
}
