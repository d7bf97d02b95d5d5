/*
 * Acts as a Spring method replacer that turns each call to a replaced method into a fresh child
 * application context. The call's arguments are keyed by parameter name, optionally renamed
 * through ContextParameters, and injected into a new context built from the configured resource
 * with ApplicationContext as parent. The object named in the constructor is then returned from
 * that context. Every created context is kept so Dispose can dispose them all, and
 * ApplicationContext should be set by the container before the first call.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Enterprise.Common;
using Spring.Context;
using Spring.Objects.Factory.Support;

namespace Common.Helpers
{
    public sealed class ParametrizedObjectFactory : IMethodReplacer, IApplicationContextAware
    {
        private readonly string _contextResource;
        private readonly string _objectName;
        /// <summary>
        /// Grows by one context for each created object until Dispose releases them.
        /// </summary>
        private readonly List<IApplicationContext> _createdContexts = new List<IApplicationContext>();

        public ParametrizedObjectFactory(string contextResource, string objectName)
        {
            Guard.CheckNotNull(contextResource, "contextResource");
            Guard.CheckNotNull(objectName, "objectName");
            _contextResource = contextResource;
            _objectName = objectName;
        }

        public Dictionary<string, string> ContextParameters { get; set; }

        public object CreateContextResidedObject(string injectedObjectName, object injectedObject)
        {
            Guard.CheckNotNull(injectedObjectName, "injectedObjectName");
            return CreateContextResidedObject(new Dictionary<string, object> { { injectedObjectName, injectedObject } });
        }

        public object CreateContextResidedObject(IDictionary<string, object> objectsToInjectInContext)
        {
            Guard.CheckNotNull(objectsToInjectInContext, "objectsToInjectInContext");
            var context = LiteContainerAwareParametrizedContextFactory.CreateApplicationContext(ApplicationContext, _contextResource, objectsToInjectInContext);
            _createdContexts.Add(context);
            return context.GetObject(_objectName);
        }

        object IMethodReplacer.Implement(object target, MethodInfo method, object[] arguments)
        {
            Guard.CheckNotNull(target, "target");
            Guard.CheckNotNull(method, "method");

            // A null argument array is treated as a parameterless call and produces an empty
            // injection dictionary.
            object[] argumentsList = arguments ?? new object[] { };
            Dictionary<string, string> updatedParameterNames = ContextParameters ?? new Dictionary<string, string>();

            // Pairs argument i with parameter i by index, so any argument or parameter without a
            // partner is dropped. For example, Create(string name, int size) called with ("a", 3)
            // and ContextParameters {size: "capacity"} injects name="a" and capacity=3.
            // ToDictionary throws if two names become equal after renaming.
            var objectsToInject = argumentsList
                .Select((value, index) => new { Value = value, Index = index }) // Attach values to their index to be used later on to convert to list of key-value pairs
                .Join(method.GetParameters().Select((parameter, index) => new { Name = parameter.Name, Index = index }), element => element.Index, element => element.Index, // Match parameter names with their values - DYNAMICALLY
                        (value, parameterInfo) => new { Value = value.Value, Name = parameterInfo.Name })
                .Select(namedValue => new { Value = namedValue.Value, Name = updatedParameterNames.ContainsKey(namedValue.Name) ? updatedParameterNames[namedValue.Name] : namedValue.Name }) // Rename parameters with the given names
                .ToDictionary(entry => entry.Name, entry => entry.Value); // Build key-value pairs set
            return CreateContextResidedObject(objectsToInject);
        }

        public IApplicationContext ApplicationContext { private get; set; }

        public void Dispose()
        {
            foreach (var context in _createdContexts)
            {
                context.Dispose();
            }
        }
    }
}
