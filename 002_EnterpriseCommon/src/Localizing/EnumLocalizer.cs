using System.Collections.Generic;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Gives the display text of each value of an enum.
    /// </summary>
    public abstract class EnumLocalizer<TEnum>
    {
        public abstract IDictionary<TEnum, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider);
    }
}
