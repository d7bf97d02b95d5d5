/*
 * Contract that turns an identifier string into a resolved string.
 */
namespace Enterprise.Common.Localizing
{
    public interface IStringResolver
    {
        string Resolve(string id);
    }
}
