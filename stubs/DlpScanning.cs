// Stands in for the DLP engine's keyword expression parser (Enterprise.Scanning.Dlp.Keywords.Expressions), which
// the console's keywords category dialog checks each keyword with. No package served here provides it and no DLP
// engine is on this machine. It declares only the members that the console uses; nothing here scans.

namespace Enterprise.Scanning.Dlp.Keywords.Expressions
{
    /// <summary>
    /// A keyword of a keywords category, as the DLP engine reads it: words and phrases in double quotes, grouped by
    /// parentheses. The stand-in reads no more than that: a line parses when it holds something besides white space,
    /// its quotes are paired and its parentheses are balanced.
    /// </summary>
    public sealed class KeywordExpression
    {
        private KeywordExpression(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }

        public static KeywordExpressionParsingResult TryParse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return new KeywordExpressionParsingResult(null);

            int depth = 0;
            bool inQuotes = false;
            foreach (char character in text)
            {
                if (character == '"')
                    inQuotes = !inQuotes;
                else if (!inQuotes && character == '(')
                    depth++;
                else if (!inQuotes && character == ')' && --depth < 0)
                    return new KeywordExpressionParsingResult(null);
            }

            return new KeywordExpressionParsingResult(inQuotes || depth != 0 ? null : new KeywordExpression(text));
        }
    }

    /// <summary>The result of reading a keyword: the expression when it parsed.</summary>
    public sealed class KeywordExpressionParsingResult
    {
        public KeywordExpressionParsingResult(KeywordExpression expression)
        {
            Expression = expression;
        }

        public KeywordExpression Expression { get; private set; }

        public bool IsSucceeded
        {
            get { return Expression != null; }
        }
    }
}
