/*
 * Describes an attachment by file name, content type and the Guid of its stored content, without
 * holding the content itself.
 */
using System;

namespace Common.Emailing
{
    [Serializable]
    public sealed class AntispamMessageAttachment
    {
        public AntispamMessageAttachment(string fileName, string contentType, Guid storedContentId)
        {
            FileName = fileName;
            ContentType = contentType;
            StoredContentId = storedContentId;
        }

        private AntispamMessageAttachment()
        {
        }

        public string FileName { get; set; }

        public string ContentType { get; set; }

        public Guid StoredContentId { get; set; }

        public override string ToString()
        {
            // The doubled braces print as literal braces, giving "{filename: a.txt, contentType:
            // text/plain}". StoredContentId is left out of the output.
            return string.Format("{{filename: {0}, contentType: {1}}}", FileName, ContentType);
        }
    }
}
