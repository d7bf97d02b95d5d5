namespace Enterprise.Common.Patterns
{
    /// <summary>
    /// Turns an input into an output, for the inputs that it can handle.
    /// </summary>
    public interface IHandler<in TInput, out TOutput>
    {
        bool CanHandle(TInput input);

        /// <summary>
        /// Handles an input for which <see cref="CanHandle"/> is true.
        /// </summary>
        TOutput Handle(TInput input);
    }
}
