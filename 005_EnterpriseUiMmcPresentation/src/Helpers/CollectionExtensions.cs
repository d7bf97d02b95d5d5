/*
 * Shortens a list of strings for display to at most maxItemsPerList entries and, when items are
 * dropped, appends one localized message carrying the number left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using PostSharp.Aspects.Advices;

namespace Enterprise.Ui.Mmc.Presentation.Helpers
{
    public static class CollectionExtensions
    {
        [MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
        public static IEnumerable<string> CoerceItemsQuantity(this IEnumerable<string> source, IResourceProvider resourceProvider, IFormatProvider formatProvider, int maxItemsPerList = 7)
        {
            // Enumerates the source once, so later counting and taking do not run it again.
            var sourceList = source.ToArray();
            // With 10 items and the default maximum of 7, skipped is 3 and the result is 7 items
            // plus a message built from "3"; with 5 items, skipped is -2 and the array comes back
            // unchanged.
            int skipped = sourceList.Length - maxItemsPerList;
            return skipped <= 0
                ? sourceList
                : sourceList.Take(maxItemsPerList).Concat(string.Format(resourceProvider.GetString_Common_MoreItemsSkippedMessage(skipped.ToString(formatProvider)), new object[] { }).Yield());
        }
    }
}
