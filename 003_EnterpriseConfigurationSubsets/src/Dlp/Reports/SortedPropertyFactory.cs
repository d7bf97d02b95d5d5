/*
 * Creates ISortedProperty instances through IObjectCreator. It fills Name from either an incident
 * property expression or an enum value, and LocalizedName from the text supplied or from the
 * resource provider.
 */
using System;
using System.Linq.Expressions;

using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    /// <summary>
    /// Keeps the object creator and resource provider that every Create call uses.
    /// </summary>
    public sealed class SortedPropertyFactory
    {
        private readonly IObjectCreator _objectCreator;
        private readonly IResourceProvider _resourceProvider;

        public SortedPropertyFactory(IObjectCreator objectCreator, IResourceProvider resourceProvider)
        {
            _objectCreator = objectCreator;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// PropertyInfoExtractor reads the member named in the expression to get Name. The
        /// localized text is stored exactly as passed in.
        /// </summary>
        public ISortedProperty Create<TIncident, T>(Expression<Func<TIncident, T>> getField, string localizedValue)
            where TIncident : DlpIncidentBase
        {
            var sortedProperty =  _objectCreator.CreateObject<ISortedProperty>();
            sortedProperty.Name = PropertyInfoExtractor<TIncident>.GetName(getField);
            sortedProperty.LocalizedName = localizedValue;
            return sortedProperty;
        }

        /// <summary>
        /// Name is enumValue.ToString(), so Department gives "Department".
        /// AttributeBasedEnumValueLocalizer looks up the localized text through the resource
        /// provider. The struct constraint does not restrict T to enums.
        /// </summary>
        public ISortedProperty CreateFromEnum<T>(T enumValue) where T: struct
        {
            var sortedProperty = _objectCreator.CreateObject<ISortedProperty>();
            sortedProperty.Name = enumValue.ToString();
            sortedProperty.LocalizedName = AttributeBasedEnumValueLocalizer<T>.GetLocalizedValue(enumValue, _resourceProvider);
            return sortedProperty;
        }
    }
}
