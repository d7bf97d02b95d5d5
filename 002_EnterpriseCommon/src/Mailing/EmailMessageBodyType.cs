namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// How the body of an e-mail message is to be read.
    /// </summary>
    public enum EmailMessageBodyType
    {
        Text,
        Html
    }
}
