namespace Enterprise.Notifications.Transformation
{
    /// <summary>
    /// Fills a notification template with entity values.
    /// </summary>
    public interface ITemplateTransformer
    {
        /// <summary>
        /// Transforms the template.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <param name="valueProvider">The provider of the entity values.</param>
        /// <returns>The filled text.</returns>
        string Transform(string template, IEntityValueProvider valueProvider);
    }
}
