/*
 * Checks how Term merges two overlapping terms found in a text, shifts a term's range and cuts its
 * end at a limit. A Range is built from a start and a length, and AfterEndIndex is start plus
 * length.
 */
using System;
using Enterprise.Common.Collections;
using Enterprise.Common.Dlp;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Terms found in a text by DLP: merging overlapping ones, moving and cutting them.
    /// </summary>
    public sealed class DlpTermTests
    {
        [Fact]
        public void MergeKeepsTheFirstStartReachesTheFartherEndAndUnitesNamesWithoutRepeats()
        {
            // first covers 2 up to 5 and second covers 4 up to 9, so they overlap from 4.
            var first = new Term(new Range(2, 3), new[] { "cards", "ids" }, new[] { "a.txt" });
            var second = new Term(new Range(4, 5), new[] { "ids", "phones" }, new[] { "a.txt", "b.txt" });

            Term merged = first.MergeWith(second);

            Assert.Equal(2, merged.Range.StartIndex);
            Assert.Equal(9, merged.Range.AfterEndIndex);
            Assert.Equal(new[] { "cards", "ids", "phones" }, merged.SubcategoriesNames);
            Assert.Equal(new[] { "a.txt", "b.txt" }, merged.FingerprintFileNames);

            // Range(3,1) ends at 4, inside first, so the merged end stays at first's 5.
            Term inner = first.MergeWith(new Term(new Range(3, 1)));
            Assert.Equal(5, inner.Range.AfterEndIndex);

            // Merging is refused when the other term starts earlier: here second starts at 4 and
            // first at 2.
            Assert.Throws<InvalidOperationException>(() => second.MergeWith(first));
        }

        [Fact]
        public void ShiftMovesTheRangeAndTruncationCutsTheEndAtTheLimit()
        {
            // This range covers 3 up to 10.
            var term = new Term(new Range(3, 7), new[] { "cards" });

            Term shifted = term.Shift(10);
            Assert.Equal(13, shifted.Range.StartIndex);
            Assert.Equal(7, shifted.Range.Length);
            Assert.Equal(new[] { "cards" }, shifted.SubcategoriesNames);

            // Cutting at 7 leaves 7 − 3 = 4; a limit of 20 lies past the end at 10, so the length
            // stays 7; a limit equal to the start, 3, throws.
            Assert.Equal(4, term.TruncateRight(7).Range.Length);
            Assert.Equal(7, term.TruncateRight(20).Range.Length);
            Assert.Throws<InvalidOperationException>(() => term.TruncateRight(3));
        }
    }
}
