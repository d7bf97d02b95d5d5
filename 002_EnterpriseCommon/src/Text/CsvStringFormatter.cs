namespace Enterprise.Common.Text
{
    /// <summary>
    /// Cells of comma-separated files.
    /// </summary>
    public static class CsvStringFormatter
    {
        /// <summary>
        /// A cell that holds a comma, a quote or a line break is put in quotes, its quotes doubled; any other cell is
        /// written as it is.
        /// </summary>
        public static string FormatCellWithQuotesEscaping(string value)
        {
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
