namespace Enterprise.Notifications
{
    /// <summary>
    /// Gives the values of the named entities that a notification template refers to.
    /// </summary>
    public interface IEntityValueProvider
    {
        /// <summary>
        /// Gets the value of the entity with the given name.
        /// </summary>
        /// <param name="entityName">The entity name, as the template writes it.</param>
        /// <param name="value">The entity value.</param>
        /// <returns><c>true</c> when the provider knows the entity.</returns>
        bool TryGetValue(string entityName, out string value);
    }
}
