/*
 * Writes objects of one type as CSV lines. The type's public properties are read once in the
 * constructor and ordered either by CsvColumnAttribute.SortOrder or by name. Each Write turns
 * their values into escaped cells joined by commas and passes the line to the supplied write
 * delegate. Header pairs the caller's log headers with a caption line in the same property order.
 */
namespace Enterprise.Logging.CsvFileLogger
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Enterprise.Common;
    using Enterprise.Common.Collections;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Reflection;
    using Enterprise.Common.Text;

    public class CsvDataLogger<TCsvLoggingDataItem> : ICsvDataLogger<TCsvLoggingDataItem>
    {
        /// <summary>
        /// A new header object is built on each access; it uses the same property array as the
        /// rows, so captions line up with cells.
        /// </summary>
        public object Header => new CsvDataLoggerHeader(this._logHeaders, ConvertToCsvString(this._propertiesInfo.Select(GetColumnName)));
        private const char CsvDelimeter = ',';
        private readonly Action<string> _writeText;
        private readonly IEnumerable _logHeaders;
        private readonly PropertyInfo[] _propertiesInfo;

        public CsvDataLogger(Action<string> writeText, IEnumerable logHeaders)
        {
            this._writeText = writeText;
            this._logHeaders = logHeaders;
            this._propertiesInfo = GetSortedProperties();
        }

        public void Write(TCsvLoggingDataItem entry) => this._writeText(this.ConvertToCsvString(entry));

        private string ConvertToCsvString(TCsvLoggingDataItem value) =>
            ConvertToCsvString(
                from column in this._propertiesInfo select (column.GetValue(value, null) ?? string.Empty).ToString());

        private static string ConvertToCsvString(IEnumerable<string> values)
        {
            return values.Select(CsvStringFormatter.FormatCellWithQuotesEscaping).JoinToString(CsvDelimeter);
        }

        private static PropertyInfo[] GetSortedProperties()
        {
            var allProperties = typeof(TCsvLoggingDataItem).GetProperties();

            // All is true for a type with no public properties, so such a type takes this branch
            // and produces lines with no cells.
            if (allProperties.All(property => property.HasCustomAttribute<CsvColumnAttribute>()))
            {
                // OrderBy is stable, so properties with equal SortOrder keep the order
                // GetProperties returned them in.
                return allProperties.OrderBy(property => property.RequestCustomAttribute<CsvColumnAttribute>().SortOrder).ToArray();
            }

            if ( ! allProperties.Any(property => property.HasCustomAttribute<CsvColumnAttribute>()))
            {
                return allProperties.OrderBy(property => property.Name).ToArray();
            }

            // A mix of attributed and unattributed properties fails here, during construction.
            throw new ContractViolationException("Error parsing type " + typeof(TCsvLoggingDataItem) +
                                                 "Either all properties must have CsvColumnAttribute specifed, or none.");
        }

        private static string GetColumnName(PropertyInfo propertyInfo)
        {
            if ( ! propertyInfo.HasCustomAttribute<CsvColumnAttribute>())
            {
                return propertyInfo.Name;
            }
            // An attribute with a null Caption falls back to the property name.
            return propertyInfo.RequestCustomAttribute<CsvColumnAttribute>().Caption ?? propertyInfo.Name;
        }

        private class CsvDataLoggerHeader
        {
            private readonly LogHeadersAggregator _logHeadersAggregator;
            private readonly string _columnsHeaderLine;

            public CsvDataLoggerHeader(IEnumerable logHeaders, string columnsHeaderLine)
            {
                this._logHeadersAggregator = new LogHeadersAggregator(logHeaders);
                this._columnsHeaderLine = columnsHeaderLine;
            }

            /// <summary>
            /// The header text is the aggregated log headers, a newline, then the column caption
            /// line.
            /// </summary>
            public override string ToString() => this._logHeadersAggregator + Environment.NewLine + this._columnsHeaderLine;
        }
    }
}
