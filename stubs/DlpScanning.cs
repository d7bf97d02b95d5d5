// Stands in for the DLP scanning framework that the console's DLP categories talk to (Enterprise.Scanning.Dlp and
// Enterprise.Scanning.Common.Dlp): the DLP server's category contracts and its keyword expression parser. No package
// served here provides them and no DLP server is on this machine. It declares only the members that the console
// uses; nothing here scans.
using System;

namespace Enterprise.Scanning.Common.Dlp.Fingerprinting
{
    /// <summary>
    /// The DLP server's result of an operation on one document of a fingerprint category. Success is 0: the console
    /// counts any other value as a file that was skipped.
    /// </summary>
    public enum FingerprintCategoryOperationStatus
    {
        Success = 0,
        ServerError,
        NotEnoughDataError,
        PasswordProtectedError,
        FileAccessError,
        TimeoutError,
        FileIsTooBigError,
        ClientError,
        NetworkCommunicationError,
        DatabaseError
    }
}

namespace Enterprise.Scanning.Dlp
{
    /// <summary>Deletes what depends on a DLP category (its policies) once the category is removed.</summary>
    public interface IDlpCategoryDependenciesDeleter
    {
        void DeleteDependencies(Guid categoryId);
    }
}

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
