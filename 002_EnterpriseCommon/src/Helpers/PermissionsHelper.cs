using System;
using System.Collections.Generic;

namespace Enterprise.Common.Helpers
{
    /// <summary>
    /// Combination of access rules into effective rights.
    /// </summary>
    public static class PermissionsHelper
    {
        /// <summary>
        /// Gets the rights that the rules allow and do not deny. A deny rule removes its rights
        /// whatever the order of the rules.
        /// </summary>
        /// <param name="rules">Rules of one account.</param>
        /// <param name="isAllowRule">Tells an allow rule from a deny rule.</param>
        /// <param name="getRights">Gets the rights flags of a rule.</param>
        public static TRights GetEffectiveAccessPermissions<TRule, TRights>(this IEnumerable<TRule> rules, Func<TRule, bool> isAllowRule, Func<TRule, TRights> getRights)
            where TRights : struct, Enum
        {
            long allowedRights = 0;
            long deniedRights = 0;
            foreach (var rule in rules)
            {
                var ruleRights = Convert.ToInt64(getRights(rule));
                if (isAllowRule(rule))
                {
                    allowedRights |= ruleRights;
                }
                else
                {
                    deniedRights |= ruleRights;
                }
            }

            return (TRights)Enum.ToObject(typeof(TRights), allowedRights & ~deniedRights);
        }
    }
}
