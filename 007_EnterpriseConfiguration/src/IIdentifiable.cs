namespace Enterprise.Configuration
{
    /// <summary>
    ///   A subset or list item known by an identifier that stays the same across its versions.
    /// </summary>
    public interface IIdentifiable
    {
        string Id { get; set; }
    }
}
