/*
 * Console log event set with a single member, for an endpoint that was not found.
 */
namespace Common.Logging
{
    public enum ConsoleLogEvents
    {
        EnpdointNotFound,
    }
}
