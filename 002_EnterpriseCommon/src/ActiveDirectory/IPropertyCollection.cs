namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// The attributes of an Active Directory object.
    /// </summary>
    public interface IPropertyCollection
    {
        /// <summary>
        /// Gets the values of the attribute; an attribute the object lacks has no values.
        /// </summary>
        IPropertyValueCollection this[string propertyName] { get; }
    }
}
