namespace Enterprise.Common
{
    /// <summary>
    /// Gives the product's components their current time provider; no component of the copy asks it for one.
    /// </summary>
    public interface ICurrentTimeProviderFactory
    {
    }
}
