namespace Enterprise.Configuration
{
    /// <summary>
    ///   A subset that carries the login of the user who saved it last.
    /// </summary>
    public interface IAuditDataHolder
    {
        string AuditDataUserLogin { get; set; }
    }
}
