using System;
using System.Reflection;

namespace Enterprise.Common.Reflection
{
    /// <summary>
    /// Reads the attributes of types and their members.
    /// </summary>
    public static class MemberInfoExtensions
    {
        /// <summary>
        /// True when the member, or a member it inherits from, carries an attribute of type <typeparamref name="TAttribute"/>.
        /// </summary>
        public static bool HasCustomAttribute<TAttribute>(this MemberInfo member)
            where TAttribute : Attribute
        {
            return member.IsDefined(typeof(TAttribute), true);
        }

        /// <summary>
        /// The attribute of type <typeparamref name="TAttribute"/> that the member carries; throws when it carries none.
        /// </summary>
        public static TAttribute RequestCustomAttribute<TAttribute>(this MemberInfo member)
            where TAttribute : Attribute
        {
            return member.GetCustomAttribute<TAttribute>(true).GetNotNull(() => new InvalidOperationException(member.Name + " has no " + typeof(TAttribute).Name + "."));
        }
    }
}
