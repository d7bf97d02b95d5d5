namespace Enterprise.Common.Mailing
{
    public static class EmailConstants
    {
        /// <summary>
        /// Stands between the addresses of a list of recipients.
        /// </summary>
        public const string EmailSeparatorString = ";";
    }
}
