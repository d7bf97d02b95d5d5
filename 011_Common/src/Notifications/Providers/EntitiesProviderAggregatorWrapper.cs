using System.Collections.Generic;
using Enterprise.Common;

namespace Enterprise.Notifications.Providers
{
    /// <summary>
    /// <see cref="IEntityValueProvider"/> that adds extra named values to another provider.
    /// </summary>
    public sealed class EntitiesProviderAggregatorWrapper : IEntityValueProvider
    {
        /// <summary>
        /// The wrapped provider.
        /// </summary>
        private readonly IEntityValueProvider _provider;

        /// <summary>
        /// The extra values.
        /// </summary>
        private readonly IDictionary<string, string> _values;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntitiesProviderAggregatorWrapper"/> class.
        /// </summary>
        /// <param name="provider">The wrapped provider.</param>
        /// <param name="values">The extra values.</param>
        public EntitiesProviderAggregatorWrapper(IEntityValueProvider provider, IDictionary<string, string> values)
        {
            _provider = Guard.GetNotNull(provider, "provider");
            _values = Guard.GetNotNull(values, "values");
        }

        /// <inheritdoc/>
        public bool TryGetValue(string entityName, out string value)
        {
            // The wrapped provider answers first; an extra value fills only what it does not know.
            return _provider.TryGetValue(entityName, out value) || _values.TryGetValue(entityName, out value);
        }
    }
}
