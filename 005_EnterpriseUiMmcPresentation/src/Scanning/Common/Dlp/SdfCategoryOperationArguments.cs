using System;
using System.IO;
using System.ServiceModel;

namespace Enterprise.Scanning.Common.Dlp
{
    /// <summary>
    /// What the DLP server needs to check or import an SDF category's CSV file: the category's settings and the file's
    /// content, which the arguments own and close when disposed.
    /// </summary>
    [MessageContract]
    public sealed class SdfCategoryOperationArguments : IDisposable
    {
        private SdfCategoryOperationArguments()
        {
        }

        public SdfCategoryOperationArguments(SdfCategorySettings categorySettings, Stream ownedSourceContent, string fileName,
            char? columnsDelimiter, Guid operationId)
        {
            CategorySettings = categorySettings;
            OwnedSourceContent = ownedSourceContent;
            FileName = fileName;
            ColumnsDelimiter = columnsDelimiter;
            OperationId = operationId;
        }

        [MessageHeader]
        public SdfCategorySettings CategorySettings { get; private set; }

        [MessageBodyMember]
        public Stream OwnedSourceContent { get; private set; }

        [MessageHeader]
        public string FileName { get; private set; }

        /// <summary>The columns' delimiter; none reads the file as plain text.</summary>
        [MessageHeader]
        public char? ColumnsDelimiter { get; private set; }

        [MessageHeader]
        public Guid OperationId { get; private set; }

        public void Dispose()
        {
            OwnedSourceContent.Dispose();
        }
    }
}
