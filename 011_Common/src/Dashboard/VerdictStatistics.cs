using Enterprise.Common;

namespace Common.Dashboard
{
    /// <summary>
    /// Verdict statistics for a period.
    /// </summary>
    public sealed class VerdictStatistics
    {
        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public VerdictStatistics()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="total">
        /// Number of all objects.
        /// </param>
        /// <param name="bad">
        /// Number of bad objects.
        /// </param>
        /// <param name="optionalBad">
        /// Number of optional bad objects.
        /// </param>
        /// <param name="good">
        /// Number of good objects.
        /// </param>
        /// <param name="unchecked">
        /// Number of unchecked objects.
        /// </param>
        public VerdictStatistics(ulong total, ulong bad, ulong optionalBad, ulong good, ulong @unchecked)
        {
            // The sum of the four parts is ulong arithmetic, so a very large sum wraps around and
            // can pass this check. Equality is allowed, which gives Other a value of zero.
            Guard.CheckTrue(
                total >= bad + optionalBad + good + @unchecked,
                string.Format("Inconsistent values: total({0}) < bad({1}) + optionalBad({2}) + good({3}) + @unchecked({4})", 
                total, bad, optionalBad, good, @unchecked));

            this.Total = total;
            this.Bad = bad;
            this.OptionalBad = optionalBad;
            this.Good = good;
            this.Unchecked = @unchecked;
        }

        public ulong Total { get; set; }

        public ulong Bad { get; set; }

        public ulong OptionalBad { get; set; }

        public ulong Good { get; set; }

        public ulong Unchecked { get; set; }

        public ulong Other
        {
            get
            {
                // This is never negative when the instance comes from the checking constructor.
                // The setters skip that check, so lowering Total afterwards makes this subtraction
                // wrap around to a very large ulong.
                ulong other = this.Total - (this.Bad + this.OptionalBad + this.Good + this.Unchecked);

                return other;
            }
        }

        /// <summary>
        /// Addition operator.
        /// </summary>
        /// <param name="left">
        /// Left operand.
        /// </param>
        /// <param name="right">
        /// Right operand.
        /// </param>
        /// <returns>
        /// Summed statistics.
        /// </returns>
        public static VerdictStatistics operator +(VerdictStatistics left, VerdictStatistics right)
        {
            // This goes through the checking constructor, so two consistent operands still give a
            // consistent sum unless a field wraps around. A null operand throws before any
            // addition is done.
            VerdictStatistics result = new VerdictStatistics(
                left.Total + right.Total,
                left.Bad + right.Bad,
                left.OptionalBad + right.OptionalBad,
                left.Good + right.Good,
                left.Unchecked + right.Unchecked);

            return result;
        }
    }
}
