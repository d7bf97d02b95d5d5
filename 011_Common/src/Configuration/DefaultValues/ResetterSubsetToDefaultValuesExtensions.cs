/*
 * Overloads that turn a Type, a generic type argument or a sequence of types into calls to the
 * string-based reset, passing each type's assembly-qualified name.
 */
using System;
using System.Collections.Generic;

namespace Common.Configuration.DefaultValues
{
    public static class ResetterSubsetToDefaultValuesExtensions
    {
        /// <summary>
        /// keepProtectionEnabled defaults to true, and the generic and batch overloads rely on that
        /// default, so they always keep protection.
        /// </summary>
        public static void ResetSubsetToDefaultValues(this IResetterSubsetToDefaultValues resetterSubsetToDefaultValues, Type subsetInterface, bool keepProtectionEnabled = true)
        {
            resetterSubsetToDefaultValues.ResetSubsetToDefaultValues(
                subsetInterface.AssemblyQualifiedName,
                keepProtectionEnabled);
        }

        public static void ResetSubsetToDefaultValues<TSubsetType>(this IResetterSubsetToDefaultValues resetterSubsetToDefaultValues)
        {
            ResetSubsetToDefaultValues(resetterSubsetToDefaultValues, typeof(TSubsetType));
        }

        public static void ResetSubsetsToDefaultValues(this IResetterSubsetToDefaultValues resetterSubsetToDefaultValues, IEnumerable<Type> subsetInterfaces)
        {
            // Types are reset one by one in sequence order; if one throws, the loop stops, later
            // types are not reset, and earlier resets stay saved.
            foreach (var subsetInterface in subsetInterfaces)
                ResetSubsetToDefaultValues(resetterSubsetToDefaultValues, subsetInterface);
        }
    }
}
