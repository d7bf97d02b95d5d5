using System;

namespace Enterprise.Common.Patterns
{
    /// <summary>
    /// A handler that refuses the inputs it cannot handle before its own handling runs.
    /// </summary>
    public abstract class HandlerBase<TInput, TOutput> : IHandler<TInput, TOutput>
    {
        public abstract bool CanHandle(TInput input);

        /// <summary>
        /// Throws <see cref="ArgumentException"/> for an input that <see cref="CanHandle"/> refuses.
        /// </summary>
        public TOutput Handle(TInput input)
        {
            Guard.CheckTrue(CanHandle(input), () => new ArgumentException(GetType().Name + " cannot handle " + input, nameof(input)));

            return GuardedHandle(input);
        }

        protected abstract TOutput GuardedHandle(TInput input);
    }
}
