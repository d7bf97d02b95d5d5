using System;
using System.Linq;
using System.Xml.Serialization;
#region Additional namespaces.

using Enterprise.Common.Collections;

#endregion

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Represents concrete term in text.
    /// </summary>
    [Serializable]
    public sealed class Term
    {
        /// <summary>
        /// Empty arrays instead of null, so that MergeWith can always Union and Concat the name
        /// lists without a null check.
        /// </summary>
        public Term(Range range)
            : this(range, new string[0], new string[0])
        {
        }

        public Term(Range range, string[] subcategoriesNames)
            : this(range, subcategoriesNames, new string[0])
        {
        }
        public Term(Range range, string[] subcategoriesNames, string[] fingerprintFileNames)
        {
            Range = range;
            SubcategoriesNames = subcategoriesNames;
            FingerprintFileNames = fingerprintFileNames;
        }

        #region Private fields.

        private Range _range;
        private string[] _subcategoriesNames;
        private string[] _fingerprintFileNames;

        #endregion

        #region Construction.

        private Term()
        {
        }

        #endregion

        #region Public properties.

        /// <summary>
        /// Range of text that corresponds to the current term.
        /// </summary>
        public Range Range
        {
            get
            {
                return _range;
            }
            set
            {
                _range = value;
            }
        }
        /// <summary>
        /// List of subcategories names that contain same term.
        /// </summary>
        public string[] SubcategoriesNames
        {
            get
            {
                return _subcategoriesNames;
            }
            set
            {
                _subcategoriesNames = value;
            }
        }
        /// <summary>
        /// List of file names of fingerprint dictionary which contain same term.
        /// </summary>
        [XmlIgnore]
        public string[] FingerprintFileNames
        {
            get
            {
                return _fingerprintFileNames;
            }

            private set
            {
                _fingerprintFileNames = value;
            }
        }

        #endregion

        #region Public methods.

        /// <summary>
        /// Merges current term with other the one.
        /// </summary>
        /// <param name="otherTerm">Other term to merge.</param>
        /// <returns>New merged term.</returns>
        public Term MergeWith(Term otherTerm)
        {
            // The precondition is that this term starts at or before the other. The merged range
            // keeps this start and reaches the farther end. Example: this term spans 2 to
            // after-end 5 and the other spans 4 to after-end 9, giving Range(2, 9 - 2 = 7).
            Guard.CheckTrue(
                Range.StartIndex <= otherTerm.Range.StartIndex,
                "Range.StartIndex expected to be less or equal then otherTerm.Range.StartIndex");
            var range = new Range(
                Range.StartIndex,
                Math.Max(otherTerm.Range.AfterEndIndex, Range.AfterEndIndex) - Range.StartIndex);

            // Union drops duplicate subcategory names and keeps the order of first occurrence.
            var subcategoriesNames = SubcategoriesNames.Union(otherTerm.SubcategoriesNames).ToArray();
            // Concat followed by Distinct gives the same result as Union: no duplicates, first
            // occurrence kept.
            var fingerprintFileNames = FingerprintFileNames.Concat(otherTerm.FingerprintFileNames).Distinct().ToArray();

            return new Term(range, subcategoriesNames, fingerprintFileNames);
        }
        /// <summary>
        /// Shifts the current term via build a new one.
        /// </summary>
        /// <param name="offset">Sift offset.</param>
        /// <returns>Shifted new term.</returns>
        public Term Shift(int offset)
        {
            // The new term gets the same array instances as this one, so changing an element in
            // one term's arrays shows in the other.
            return new Term(Range.Shift(offset), SubcategoriesNames, FingerprintFileNames);
        }
        /// <summary>
        /// Throws the eempty characters at the end of the term.
        /// </summary>
        /// <param name="rightLimitIndex">Right limit index.</param>
        /// <returns>Truncated new term.</returns>
        public Term TruncateRight(int rightLimitIndex)
        {
            // The limit must lie strictly after the start, so the truncated range never has zero
            // or negative length.
            Guard.CheckTrue(
                Range.StartIndex < rightLimitIndex,
                "Range.StartIndex expected to be less then rightLimitIndex");

            // The end is clamped to the limit, and a limit past the current end leaves the length
            // unchanged. Example: start 3, after-end 10 and limit 7 give Range(3, 4).
            return new Term(
                new Range(
                    Range.StartIndex,
                    Math.Min(
                        Range.AfterEndIndex,
                        rightLimitIndex) - Range.StartIndex),
                SubcategoriesNames,
                FingerprintFileNames);
        }

        #endregion
    }
}
