using System;
using System.Linq.Expressions;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Checks of constructor arguments that name the argument from the expression that reads it.
    /// </summary>
    public static class ValidationUtilities
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> for the first value that is null, e.g. <c>_ => settings</c>
        /// gives the parameter name "settings".
        /// </summary>
        public static void CheckForNull(params Expression<Func<object, object>>[] values)
        {
            foreach (Expression<Func<object, object>> value in values)
            {
                if (value.Compile()(null) == null)
                {
                    throw new ArgumentNullException(GetName(value.Body));
                }
            }
        }

        private static string GetName(Expression body)
        {
            var unary = body as UnaryExpression;
            var member = (unary != null ? unary.Operand : body) as MemberExpression;
            return member != null ? member.Member.Name : body.ToString();
        }
    }
}
