using System;

namespace Enterprise.Common.Collections
{
    /// <summary>
    /// A run of positions in a sequence: from <see cref="StartIndex"/>, <see cref="Length"/> long.
    /// </summary>
    [Serializable]
    public struct Range
    {
        public Range(int startIndex, int length)
            : this()
        {
            StartIndex = startIndex;
            Length = length;
        }

        public int StartIndex { get; set; }

        public int Length { get; set; }

        /// <summary>
        /// The first position after the range.
        /// </summary>
        public int AfterEndIndex
        {
            get { return StartIndex + Length; }
        }

        /// <summary>
        /// The same length, moved by <paramref name="offset"/> positions.
        /// </summary>
        public Range Shift(int offset)
        {
            return new Range(StartIndex + offset, Length);
        }
    }
}
