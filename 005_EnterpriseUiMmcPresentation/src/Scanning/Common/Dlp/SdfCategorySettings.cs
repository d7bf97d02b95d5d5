using System;
using System.Runtime.Serialization;

namespace Enterprise.Scanning.Common.Dlp
{
    /// <summary>
    /// The settings of a structured data (SDF) category that the console sends to the DLP server: a table matches
    /// when it holds at least the threshold of columns and rows of the category's data.
    /// </summary>
    [DataContract]
    public sealed class SdfCategorySettings
    {
        public SdfCategorySettings(Guid categoryId, string name, int columnsDetectThreshold, int rowsDetectThreshold, string comment)
        {
            CategoryId = categoryId;
            Name = name;
            ColumnsDetectThreshold = columnsDetectThreshold;
            RowsDetectThreshold = rowsDetectThreshold;
            Comment = comment;
        }

        [DataMember]
        public Guid CategoryId { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public int ColumnsDetectThreshold { get; private set; }

        [DataMember]
        public int RowsDetectThreshold { get; private set; }

        [DataMember]
        public string Comment { get; private set; }
    }
}
