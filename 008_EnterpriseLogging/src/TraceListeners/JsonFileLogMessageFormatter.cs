/*
 * Formats each log message as one JSON object through Newtonsoft.Json, with short property names
 * for date, logger category, level, execution context, thread id and message text.
 */
namespace Enterprise.Logging.TraceListeners
{
    using Enterprise.Common.Logging.ExecutionContext;

    using Newtonsoft.Json;

    public class JsonFileLogMessageFormatter : ILogMessageFormatter
    {
        public string Format(LogMessage logMessage)
        {
            // JSON string escaping keeps line breaks inside a message from splitting the record
            // across lines.
            var jsonMessage = new JsonMessage(logMessage, _executionContextManager.GetCurrentExecutionContext());
            return JsonConvert.SerializeObject(jsonMessage);
        }

        private class JsonMessage
        {
            public JsonMessage(LogMessage message, string context)
            {
                // The round-trip O format keeps full precision and the time kind. LogMessage
                // stamps UTC time, which this format marks with a trailing Z.
                this.Date = message.TimeStamp.ToString("O");
                this.Logger = message.Category;
                this.Level = FormatterUtils.FormatSeverity(message.Severity);
                this.Context = context;
                this.ThreadId = FormatterUtils.GetWin32ThreadId();
                this.Message = message.Message;
            }

            [JsonProperty("date")]
            public string Date { get; }

            [JsonProperty("logger")]
            public string Logger { get; }

            [JsonProperty("level")]
            public string Level { get; }

            [JsonProperty("exct")]
            public string Context { get; }

            [JsonProperty("tid")]
            public string ThreadId { get; }

            [JsonProperty("msg")]
            public string Message { get; }
        }

        private readonly ExecutionContextManager _executionContextManager = new ExecutionContextManager();
    }
}
