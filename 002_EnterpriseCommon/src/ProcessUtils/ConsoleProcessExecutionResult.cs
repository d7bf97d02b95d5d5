namespace Enterprise.Common.ProcessUtils
{
    /// <summary>
    /// What a finished console process left: its exit code and the text of its two output streams.
    /// </summary>
    public sealed class ConsoleProcessExecutionResult
    {
        public ConsoleProcessExecutionResult(int exitCode, string standardOutput, string errorOutput)
        {
            ExitCode = exitCode;
            StandardOutput = standardOutput;
            ErrorOutput = errorOutput;
        }

        public int ExitCode { get; private set; }

        public string StandardOutput { get; private set; }

        public string ErrorOutput { get; private set; }

        public override string ToString()
        {
            return string.Format("exit code {0}, output:{1}{2}{1}error output:{1}{3}", ExitCode, System.Environment.NewLine, StandardOutput, ErrorOutput);
        }
    }
}
