/*
 * Debug-only checks that take lambda expressions. Every public method is marked
 * Conditional("DEBUG"), so in builds without that symbol the call, including building its
 * expression argument, is removed entirely. In debug builds each method compiles its expression
 * tree, invokes it and discards the value. The private GetExpressionMessage and
 * GetMemberExpressionMessage turn an expression tree back into source-like text by recursing
 * through its nodes, taking operator symbols from the lazily built Operator table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq.Expressions;

    using Enterprise.Common;

    /// <summary>
    /// The debugger steps over these methods instead of into them.
    /// </summary>
    [DebuggerStepThrough]
    public static class DebugVerify
    {
        /// <summary>
        /// Evaluates the passed expression in debug builds.
        /// </summary>
        /// <param name="arg">An expression containing just a variable reference and nothing else.</param>
        [Conditional("DEBUG")]
        public static void IsNotNull<T>(Expression<Func<T>> arg) where T : class
        {
            // The tree is compiled on each call and invoked once. The only observable effect is an
            // exception thrown by the expression itself.
            var _ = arg.Compile()();
        }

        [Conditional("DEBUG")]
        public static void IsNotNull<T>(Expression<Func<T?>> arg) where T : struct
        {
            // For a nullable value type, the result's HasValue is read and discarded.
            var _ = arg.Compile()().HasValue;
        }

        [Conditional("DEBUG")]
        public static void IsNotEmpty(Expression<Func<string>> arg)
        {
            string property = arg.Compile()();
            // Null and empty strings both fall through to the member-name step; any other value
            // returns at once.
            if (String.IsNullOrEmpty(property) == false)
            {
                return;
            }

            // The cast assumes the body is a member access such as () => name. Any other body, for
            // example a method call, throws InvalidCastException here.
            var _ = ((MemberExpression)arg.Body).Member.Name;
        }

        /// <summary>
        /// Evaluates the verified expression in debug builds.
        /// </summary>
        /// <param name="arg">Expression being verified.</param>
        [Conditional("DEBUG")]
        public static void IsTrue(Expression<Func<bool>> arg)
        {
            // The tree is compiled anew on every call before being invoked once.
            var _ = arg.Compile()();
        }

        /// <summary>
        /// Evaluates the verified expression in debug builds.
        /// </summary>
        /// <param name="arg">Expression that is being verified to be True.</param>
        /// <param name="detailMessage">Detail message for the verification.</param>
        [Conditional("DEBUG")]
        public static void IsTrue(Expression<Func<bool>> arg, string detailMessage)
        {
            var _ = arg.Compile()();
        }

        /// <summary>
        /// Renders an expression tree as readable text by recursing into child nodes. Example for
        /// () =&gt; a.B &gt; 3 with a captured local a: the parameterless lambda yields its body,
        /// then GreaterThan joins the left side 'a.B' and the right side '3' with '&gt;' from
        /// Operator, giving 'a.B &gt; 3'. Node types without a case fall back to
        /// Expression.ToString.
        /// </summary>
        private static string GetExpressionMessage(Expression expression)
        {
            // if it is simple member then, return its name
            var expressionNodeType = expression.NodeType;
            switch (expressionNodeType)
            {
                case ExpressionType.MemberAccess:
                    return GetMemberExpressionMessage((MemberExpression)expression);
                case ExpressionType.Lambda:
                    {
                        var lambda = (LambdaExpression)expression;

                        // if lambda has no parameters then only its body is shown
                        if (lambda.Parameters.Count == 0)
                        {
                            return GetExpressionMessage(lambda.Body);
                        }
                    }
                    // Reached only by a lambda with parameters, which is then printed whole by
                    // ToString below, e.g. x => (x > 1).
                    break;
                case ExpressionType.Conditional:
                    {
                        var conditionalExpression = (ConditionalExpression)expression;
                        return GetExpressionMessage(conditionalExpression.Test) + " ? "
                            + GetExpressionMessage(conditionalExpression.IfTrue) + " : "
                            + GetExpressionMessage(conditionalExpression.IfFalse);
                    }
                // TypeOperand is printed by Type.ToString, so x is string appears as 'x is
                // System.String'.
                case ExpressionType.TypeIs:
                    {
                        var typeIsExpression = (TypeBinaryExpression)expression;
                        return GetExpressionMessage(typeIsExpression.Expression) + " "
                               + Operator[typeIsExpression.NodeType] + " " + typeIsExpression.TypeOperand;
                    }
                // For as, the node's own Type is the target type, printed the same way.
                case ExpressionType.TypeAs:
                    {
                        var unaryExpression = (UnaryExpression)expression;
                        return GetExpressionMessage(unaryExpression.Operand) + " "
                               + Operator[expression.NodeType] + " " + unaryExpression.Type;
                    }
                // Every binary operator listed here has an entry in Operator, so the dictionary
                // lookup below cannot miss.
                case ExpressionType.Add:
                case ExpressionType.And:
                case ExpressionType.AndAlso:
                case ExpressionType.Divide:
                case ExpressionType.Equal:
                case ExpressionType.ExclusiveOr:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                case ExpressionType.LeftShift:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.Modulo:
                case ExpressionType.Multiply:
                case ExpressionType.NotEqual:
                case ExpressionType.Or:
                case ExpressionType.OrElse:
                case ExpressionType.RightShift:
                case ExpressionType.Subtract:
                    {
                        var binaryExpression = (BinaryExpression)expression;
                        return GetExpressionMessage(binaryExpression.Left) + " "
                            + Operator[binaryExpression.NodeType] + " "
                            + GetExpressionMessage(binaryExpression.Right);
                    }
                // Indexing renders with spaces inside the brackets, e.g. 'arr[ i ]'.
                case ExpressionType.ArrayIndex:
                    {
                        var binaryExpression = (BinaryExpression)expression;
                        return GetExpressionMessage(binaryExpression.Left) + "[ "
                            + GetExpressionMessage(binaryExpression.Right) + " ]";
                    }
                case ExpressionType.Call:
                    {
                        var callExpression = (MethodCallExpression)expression;

                        // show '.' after object, as show as expression to the left of '.' ends
                        // if expression non-static as method should be called
                        var afterObject = callExpression.Object == null
                                          ? String.Empty
                                          : GetExpressionMessage(callExpression.Object) + ".";

                        // show parameters separated by comma
                        var args = callExpression.Arguments.Count == 0
                                   ? String.Empty
                                   : callExpression.Arguments.Select(GetExpressionMessage).Aggregate((first, second) => first + ", " + second);

                        // A static call has a null Object and so shows no type prefix: Math.Max(a,
                        // b) renders as 'Max(a, b)'. Aggregate without a seed throws on an empty
                        // sequence, hence the separate empty-argument branch above.
                        return afterObject + callExpression.Method.Name + "(" + args + ")";
                    }
                default:
                    // Constants, parameters and other unlisted nodes use ToString, so a constant 3
                    // shows as '3' and a parameter by its name.
                    return expression.ToString();
            }

            return expression.ToString();
        }

        /// <summary>
        /// Example: for a captured local a and () =&gt; a.B, the inner access to a is on a
        /// compiler-generated closure class and yields 'a'. The outer access to B is not, so it
        /// yields 'a' + '.B'.
        /// </summary>
        private static string GetMemberExpressionMessage(MemberExpression expression)
        {
            // members of compiler generated types are captured variables, so only their name is shown
            var customAttributeData = Attribute.GetCustomAttribute(
                expression.Member.ReflectedType,
                typeof(CompilerGeneratedAttribute));

            if (customAttributeData != null)
            {
                return expression.Member.Name;
            }

            // Static members have a null Expression, so DateTime.Now renders as just 'Now'.
            if (expression.Expression != null)
            {
                // for instance members show full info with all nested objects
                return GetExpressionMessage(expression.Expression) + "." + expression.Member.Name;
            }

            // for static members show member name
            return expression.Member.Name;
        }
        
        private static Dictionary<ExpressionType, string> _operator;

        /// <summary>
        /// Built on first access and cached in _operator. Concurrent first calls may each build an
        /// identical dictionary, and the last assignment is kept.
        /// </summary>
        private static Dictionary<ExpressionType, string> Operator
        {
            get
            {
                return _operator ?? (_operator = new Dictionary<ExpressionType, string>
                {
                    { ExpressionType.And, "&" },
                    { ExpressionType.Or, "|" },
                    { ExpressionType.ExclusiveOr, "^" },
                    { ExpressionType.LeftShift, "<<" },
                    { ExpressionType.RightShift, ">>" },

                    { ExpressionType.Add, "+" },
                    { ExpressionType.Divide, "/" },
                    { ExpressionType.Modulo, "%" },
                    { ExpressionType.Multiply, "*" },
                    { ExpressionType.Subtract, "-" },

                    { ExpressionType.AndAlso, "&&" },
                    { ExpressionType.OrElse, "||" },
                    { ExpressionType.Equal, "==" },
                    { ExpressionType.NotEqual, "!=" },
                    { ExpressionType.GreaterThan, ">" }, 
                    { ExpressionType.GreaterThanOrEqual, ">=" },
                    { ExpressionType.LessThan, "<" },
                    { ExpressionType.LessThanOrEqual, "<=" },
                    { ExpressionType.TypeIs, "is" },
                    { ExpressionType.TypeAs, "as" } 
                });
            }
        }
    }
}
