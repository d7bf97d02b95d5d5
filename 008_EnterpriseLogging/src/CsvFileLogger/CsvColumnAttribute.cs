/*
 * Attribute allowed only on properties; it carries an optional Caption string and an integer
 * SortOrder, which defaults to zero.
 */
namespace Enterprise.Logging.CsvFileLogger
{
    using System;
    using Enterprise.Common;

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CsvColumnAttribute : Attribute
    {
        [CanBeNull]
        public string Caption { get; set; }

        public int SortOrder { get; set; }
    }
}
