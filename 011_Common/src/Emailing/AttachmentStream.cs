/*
 * Pairs an attachment's file name and content type with a disposable content store. This object
 * owns the store, so disposing it disposes the content.
 */
using System;

namespace Common.Emailing
{
    public sealed class AttachmentStream<TStore> : IDisposable
        where TStore : IDisposable
    {
        public AttachmentStream(string fileName, string contentType, TStore content)
        {
            FileName = fileName;
            ContentType = contentType;
            Content = content;
        }

        public string FileName { get; private set; }

        public string ContentType { get; private set; }

        public TStore Content { get; private set; }

        public void Dispose()
        {
            Content.Dispose();
        }
    }
}
