using System;
using System.IO;
using System.ServiceModel;

namespace Enterprise.Scanning.Common.Dlp
{
    /// <summary>
    /// One document that the console feeds to a fingerprint category's import: its content, which the parameters own
    /// and close when disposed, its file name and the import operation.
    /// </summary>
    [MessageContract]
    public sealed class FeedDocumentOperationParameters : IDisposable
    {
        private FeedDocumentOperationParameters()
        {
        }

        public FeedDocumentOperationParameters(Stream sourceContent, string fileName, Guid operationId)
        {
            SourceContent = sourceContent;
            FileName = fileName;
            OperationId = operationId;
        }

        [MessageBodyMember]
        public Stream SourceContent { get; private set; }

        [MessageHeader]
        public string FileName { get; private set; }

        [MessageHeader]
        public Guid OperationId { get; private set; }

        /// <summary>The content's length in bytes.</summary>
        public long SourceContentSize
        {
            get { return SourceContent.Length; }
        }

        public void Dispose()
        {
            SourceContent.Dispose();
        }
    }
}
