namespace Enterprise.Notifications.Notifiers
{
    /// <summary>
    /// The subject and body templates of a notification e-mail.
    /// </summary>
    public sealed class EmailTemplate
    {
        /// <summary>
        /// Gets or sets the subject template.
        /// </summary>
        public string SubjectTemplate { get; set; }

        /// <summary>
        /// Gets or sets the body template.
        /// </summary>
        public string BodyTemplate { get; set; }
    }
}
