namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    /// Represents PELNELIX tracer.
    /// </summary>
    public interface IPelnelixTracer
    {
        /// <summary>
        /// Writes message to trace according to trace level.
        /// </summary>
        /// <param name="traceLevel">Trace level</param>
        /// <param name="message">Message to write to trace</param>
        void WriteMessage(PelnelixTraceLevel traceLevel, string message); 
    }
}
