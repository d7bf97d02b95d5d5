using System;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// The attribute is used for member fields and properties that refer to localizable message ids.
    /// If a field or property contains an id of a localizable message of a specific exception type
    /// then it is marked by this attribute, so that during tests we can assert that all 
    /// message ids are used and there are no unused message ids.
    /// </summary>
    /// <remarks>
    /// There are two ways to create localization ids.
    /// The preferred way is to use this attribute. The attribute is inherited and no need to generate
    /// new ids. Resource name could be passed as a parameter to attribute. It is the way to create
    /// localization id that is defined by developer.
    /// The another way is to use default constructor without parameters - resource name will be
    /// generated automatically.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = true)]
    public sealed class LocalizationIdAttribute : Attribute
    {
        /// <summary>
        /// The empty resource name is passed through unchanged; this class itself generates no name
        /// from it.
        /// </summary>
        public LocalizationIdAttribute()
            : this(string.Empty)
        { }
        /// <summary>
        /// The resource name is stored as given, including null; no check is made here.
        /// </summary>
        public LocalizationIdAttribute(string resourceName)
        {
            ResourceName = resourceName;
        }
        public string ResourceName { get; private set; }
    }
}
