/*
 * Builds a Spring application context from a resource through ParametrizedContextFactory,
 * injecting named objects and optionally chaining a parent context, then readies the lite
 * container. The shorter overloads supply an empty injection dictionary or no parent and forward
 * to the full one.
 */
using System.Collections.Generic;
using Enterprise.Common;
using Enterprise.Common.Helpers;
using Spring.Context;
using Spring.Context.Support;
using LiteContainer.Spring;
using Enterprise.LiteContainer;

namespace Common.Helpers
{
    public static class LiteContainerAwareParametrizedContextFactory
    {
        public static AbstractApplicationContext CreateApplicationContext(IApplicationContext parentContext, string sourceResource)
        {
            return CreateApplicationContext(parentContext, sourceResource, new Dictionary<string, object>());
        }

        public static AbstractApplicationContext CreateApplicationContext(string sourceResource, IDictionary<string, object> injectedObjects)
        {
            return CreateApplicationContext(null, sourceResource, injectedObjects);
        }

        public static AbstractApplicationContext CreateApplicationContext(IApplicationContext parentContext, string sourceResource, IDictionary<string, object> injectedObjects)
        {
            AdvancedGuard.CheckValuesNotNull(sourceResource, injectedObjects);
            var result = new ParametrizedContextFactory().CreateApplicationContext(parentContext, sourceResource, injectedObjects);

            // Forces creation of the SpringAwareLiteContainerBase objects, prototypes excluded, so
            // they exist before registration is declared complete; the returned objects are not
            // needed.
            result.GetObjectsOfType(typeof(SpringAwareLiteContainerBase), false, true);
            // Uses the type-only lookup, so the context must hold exactly one lifecycle manager.
            result.GetObject<ILiteContainerLifeCycleManager>().OnProvidersRegistrationIsComplete();

            return result;
        }
    }
}
