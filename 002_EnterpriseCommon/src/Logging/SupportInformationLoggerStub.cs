/*
 * ISupportInformationLogger whose Log ignores every message.
 */
namespace Enterprise.Common.Logging
{
    public sealed class SupportInformationLoggerStub : ISupportInformationLogger
    {
        public void Log(string message)
        {
        }
    }
}
