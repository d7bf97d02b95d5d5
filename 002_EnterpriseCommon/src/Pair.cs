namespace Enterprise.Common
{
    /// <summary>
    /// Two values that belong together: the left one and the right one.
    /// </summary>
    public sealed class Pair<TLeft, TRight>
    {
        public Pair(TLeft left, TRight right)
        {
            Left = left;
            Right = right;
        }

        public TLeft Left { get; }

        public TRight Right { get; }
    }
}
