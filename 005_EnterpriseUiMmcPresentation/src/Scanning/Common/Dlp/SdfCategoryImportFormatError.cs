using System.Runtime.Serialization;

namespace Enterprise.Scanning.Common.Dlp
{
    /// <summary>
    /// The detail of a fault that the DLP server returns when an SDF category's file is not in a format it reads.
    /// </summary>
    [DataContract]
    public sealed class SdfCategoryImportFormatError
    {
    }
}
