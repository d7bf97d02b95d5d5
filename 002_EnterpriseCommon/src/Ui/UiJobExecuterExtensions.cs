using System;

namespace Enterprise.Common.Ui
{
    /// <summary>
    /// Reads values on the user interface's thread.
    /// </summary>
    public static class UiJobExecuterExtensions
    {
        /// <summary>
        /// Evaluates the function on the user interface's thread and returns its value once it has run.
        /// </summary>
        public static T EvaluateInJob<T>(this IUiJobExecuter uiJobExecuter, Func<T> evaluate)
        {
            T value = default(T);
            uiJobExecuter.Await(() => value = evaluate());
            return value;
        }
    }
}
