/*
 * Introduces into the target type a public virtual ToString that lists the instance's public
 * instance properties, sorted by name, in the form TypeName(A = x, B = y). Each value is read by
 * reflection. A null value becomes "<null>", and a getter that throws contributes its exception
 * text. The value then passes through the converter chain before it is formatted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;
using Enterprise.Common.Patterns;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Reflection;

namespace Enterprise.Common.Aspects
{
    /// <summary>
    /// Generates overriden ToString() method with string that contains names and values
    /// of all public properties of a type.
    /// </summary>
    [Serializable]
    public class AutoToStringAttribute : InstanceLevelAspect
    {
        #region Overridden methods.

        /// <summary>
        /// With OverrideAction Ignore, the member is not introduced when the target type already
        /// defines ToString, so the type's own ToString is kept.
        /// </summary>
        [IntroduceMember(IsVirtual = true, OverrideAction = MemberOverrideAction.Ignore, Visibility = Visibility.Public)]
        public override string ToString()
        {
            var propertiesRepresentation =
                from property in GetProperties(Instance)
                select String.Format("{0} = {1}", property.Name, _toStringConverter.Handle(GetValueSafe(property)));

            var joinedPropertiesToStringRepresentation = propertiesRepresentation.JoinToString(", ");

            return String.Format("{0}({1})", GetTypeName(Instance), joinedPropertiesToStringRepresentation);
        }

        #endregion

        #region Auxilliaries.

        /// <summary>
        /// Each aspect instance holds one converter chain, and every property value in each
        /// ToString call goes through it.
        /// </summary>
        private readonly IHandler<object, string> _toStringConverter = new FirstHandlingAggregatingHandler<object, string>(
            new EnumerableToStringConverter(),
            new TrivialObjectToStringConverter());

        private object GetValueSafe(PropertyInfo property)
        {
            return ExceptionHandling.CriticalExceptionSafeHandle(
                () => property.GetValue(Instance, null) ?? "<null>",
                exception => exception.ToString());
        }

        private static string GetTypeName(object instance)
        {
            return instance.GetType().Name;
        }

        static IEnumerable<PropertyInfo> GetProperties(object instance)
        {
            var typeProperties = instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            var includedTypeProperties = typeProperties.Where(PropertyShouldBeIncludedInStringPresentation);

            return includedTypeProperties.OrderBy(property => property.Name);
        }

        /// <summary>
        /// Properties carrying either marker attribute are skipped, so their names and values never
        /// appear in the output.
        /// </summary>
        private static bool PropertyShouldBeIncludedInStringPresentation(PropertyInfo property)
        {
            return
                !property.IsDefined(typeof(NotInStringPresentationAttribute), /* inherited */ true) &&
                !property.IsDefined(typeof(SensitiveInformationAttribute), true);
        }

        #endregion
    }
}
