using System;
using System.Linq.Expressions;

namespace Enterprise.Common.Helpers
{
    /// <summary>
    /// Reads the property that an expression such as <c>item =&gt; item.Name</c> selects.
    /// </summary>
    public static class PropertyInfoExtractor<T>
    {
        /// <summary>
        /// The name of the selected property; throws <see cref="ArgumentException"/> when the expression selects none.
        /// </summary>
        public static string GetName<TProperty>(Expression<Func<T, TProperty>> selectProperty)
        {
            Expression body = selectProperty.Body;
            // A value-typed property read as object comes wrapped in a conversion.
            var conversion = body as UnaryExpression;
            if (conversion != null && conversion.NodeType == ExpressionType.Convert)
            {
                body = conversion.Operand;
            }

            var member = body as MemberExpression;
            Guard.CheckTrue(member != null, () => new ArgumentException("The expression " + selectProperty + " does not select a property.", nameof(selectProperty)));

            return member.Member.Name;
        }
    }
}
