using System.Runtime.Serialization;

namespace Enterprise.Scanning.Common.Dlp
{
    /// <summary>
    /// The detail of a fault that the DLP server returns when it cannot import an SDF category's file.
    /// </summary>
    [DataContract]
    public sealed class SdfCategoryImportError
    {
    }
}
