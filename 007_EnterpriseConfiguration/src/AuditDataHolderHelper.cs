/*
 * Turns a subset object into its IAuditDataHolder view and refuses anything else.
 */
using System;
using Enterprise.Common;

namespace Enterprise.Configuration
{
    /// <summary>
    ///   Gives the audit data of a subset.
    /// </summary>
    public static class AuditDataHolderHelper
    {
        public static IAuditDataHolder CastSubsetToAuditDataHolder(object subset)
        {
            var auditDataHolder = subset as IAuditDataHolder;
            // A null subset, or one that does not implement IAuditDataHolder, makes the cast null
            // and fails this check with an ArgumentException.
            Guard.CheckTrue(auditDataHolder != null, () => new ArgumentException("Subset " + subset + " holds no audit data.", "subset"));

            return auditDataHolder;
        }
    }
}
