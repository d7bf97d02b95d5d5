using System.Collections.Generic;
using AopAlliance.Intercept;
using IMethodInterceptor = AopAlliance.Intercept.IMethodInterceptor;
using Enterprise.Common.Aop;
using PostSharp.Aspects;

namespace Enterprise.Common.Aspects
{
    [NullIsOkForMembers]
    public static class AspectWeaver
    {
        /// <summary>
        /// Applies specified aspects to the service.
        /// </summary>
        /// <typeparam name="T">Most probably contract/interface type.</typeparam>
        /// <param name="methodInterceptor">Concrete method interceptor aspect.</param>
        /// <param name="weavedService">Object on which aspects should be applied.</param>
        /// <returns>Object with applied aspects.</returns>
        public static T Weave<T>(IMethodInterceptor methodInterceptor, T weavedService)
            where T : class
        {
            // Both the interceptor and the service must be non-null before a proxy is built.
            AdvancedGuard.CheckValuesNotNull(new { methodInterceptor, weavedService });

            // Callers should use the returned object from this point on.
            return new AspectApplier(methodInterceptor).Apply(weavedService);
        }

        /// <summary>
        /// Applies specified aspects to the service.
        /// </summary>
        /// <typeparam name="T">Most probably contract/interface type.</typeparam>
        /// <param name="methodInterceptors">Concrete method interceptor aspects.</param>
        /// <param name="weavedService">Object on which aspects should be applied.</param>
        /// <returns>Object with applied aspects.</returns>
        public static T Weave<T>(IEnumerable<IMethodInterceptor> methodInterceptors, T weavedService)
            where T : class
        {
            // Only the sequence itself is checked for null here; its items are not.
            AdvancedGuard.CheckValuesNotNull(new { methodInterceptors, weavedService });

            return new AspectApplier(methodInterceptors).Apply(weavedService);
        }
    }
}
