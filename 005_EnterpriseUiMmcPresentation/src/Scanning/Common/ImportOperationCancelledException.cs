using System;

namespace Enterprise.Scanning.Common
{
    /// <summary>
    /// Thrown when the user stops an import before it ends.
    /// </summary>
    [Serializable]
    public sealed class ImportOperationCancelledException : Exception
    {
        public ImportOperationCancelledException()
            : base("The import operation was cancelled.")
        {
        }
    }
}
