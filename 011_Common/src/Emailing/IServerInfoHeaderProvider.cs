/*
 * Supplies one MessageHeader through a read-only property.
 */
namespace Common.Emailing
{
    public interface IServerInfoHeaderProvider
    {
        MessageHeader MessageHeader { get; }
    }
}
