namespace Common
{
    using System;

    /// <summary>
    /// Attribute for denoting obsolete methods in 9.3.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ObsoleteIn93Attribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the ObsoleteIn93Attribute class.
        /// </summary>
        /// <param name="description">The description of the rule.</param>
        public ObsoleteIn93Attribute(String description)
        {
            // The description is stored exactly as given. It is not checked for null or empty.
            Description = description;
        }

        #region properties

        /// <summary>
        /// Gets the description of the rule.
        /// </summary>
        public String Description { get; private set; }

        #endregion
    }
}
