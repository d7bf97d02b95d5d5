using System;
using System.Linq;

namespace Enterprise.Common.Patterns
{
    /// <summary>
    /// Hands each input to the first of its handlers, in the order given, that can handle it.
    /// </summary>
    public sealed class FirstHandlingAggregatingHandler<TInput, TOutput> : IHandler<TInput, TOutput>
    {
        private readonly IHandler<TInput, TOutput>[] _handlers;

        public FirstHandlingAggregatingHandler(params IHandler<TInput, TOutput>[] handlers)
        {
            _handlers = handlers;
        }

        public bool CanHandle(TInput input)
        {
            return _handlers.Any(handler => handler.CanHandle(input));
        }

        /// <summary>
        /// Throws <see cref="ArgumentException"/> when none of the handlers can handle the input.
        /// </summary>
        public TOutput Handle(TInput input)
        {
            var handler = _handlers.FirstOrDefault(candidate => candidate.CanHandle(input));
            if (handler == null)
            {
                throw new ArgumentException("No handler can handle " + input, nameof(input));
            }

            return handler.Handle(input);
        }
    }
}
