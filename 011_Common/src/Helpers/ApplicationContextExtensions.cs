/*
 * Fetches objects from a Spring application context with a type check, either by type alone or by
 * name. The type-only lookup asks the listable factory for every object of the requested type and
 * accepts exactly one. The named lookup resolves the object by name and confirms it is an instance
 * of the requested type before casting.
 */
using System;
using System.Linq;
using Spring.Context;
using Enterprise.Common;
using System.Collections;
using Spring.Objects.Factory;

namespace Common.Helpers
{
    public static class ApplicationContextExtensions
    {
        public static T GetObject<T>(this IApplicationContext applicationContext)
        {
            AdvancedGuard.CheckValuesNotNull(applicationContext);
            IDictionary objects = ((IListableObjectFactory)applicationContext).GetObjectsOfType(typeof(T));
            // Zero matches and two or more matches are both rejected, so the Single call below
            // sees exactly one value.
            Guard.CheckTrue(objects.Count > 0, "Container does not contain an object of type " + typeof(T));
            Guard.CheckTrue(objects.Count < 2, "Container contains more than one object of type " + typeof(T));
            return objects.Values.OfType<T>().Single();
        }

        public static T GetObject<T>(this IApplicationContext applicationContext, string objectName)
        {
            AdvancedGuard.CheckValuesNotNull(applicationContext, objectName);
            var result = ((IObjectFactory)applicationContext).GetObject(objectName);
            Guard.CheckTrue<InvalidOperationException>(result is T, () => new InvalidOperationException(string.Concat("object ", objectName, " is not of requested type (", typeof(T), ")")));
            return (T)result;
        }
    }
}
