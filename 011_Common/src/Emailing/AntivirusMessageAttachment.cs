using System.Diagnostics;
using Enterprise.Common;
using PostSharp.Patterns.Diagnostics;

namespace Common.Emailing
{
    /// <summary>
    /// Attachment of an email message
    /// </summary>
    [System.Serializable]
    [DebuggerDisplay("{ToString()}")]
    [Log(AttributeExclude = true)]
    public sealed class AntivirusMessageAttachment
    {
        private string fileName;
        private long fileSizeInBytes;

        /// <summary>
        /// Initializes a new instance of the <see cref="AntivirusMessageAttachment" /> class.
        /// </summary>
        public AntivirusMessageAttachment(string fileName, long fileSizeInBytes)
        {
            // Neither value is checked, so a null name or a negative size is stored unchanged.
            this.FileName = fileName;
            this.FileSizeInBytes = fileSizeInBytes;
        }

        /// <summary>
        /// The private parameterless constructor and the private setters let a serializer rebuild
        /// the object while other code can only construct it with both values.
        /// </summary>
        private AntivirusMessageAttachment()
        {
        }

        /// <summary>
        /// Gets the name of the attachment.
        /// </summary>
        /// <value>The name of the attachment.</value>
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            [UsedImplicitly]
            private set
            {
                this.fileName = value;
            }
        }

        /// <summary>
        /// Gets the size of the file in bytes.
        /// </summary>
        /// <value>The size of the file in bytes.</value>
        public long FileSizeInBytes
        {
            get
            {
                return this.fileSizeInBytes;
            }
            [UsedImplicitly]
            private set
            {
                this.fileSizeInBytes = value;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:Common.Emailing.AntivirusMessageAttachment"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:Common.Emailing.AntivirusMessageAttachment"/>.
        /// </returns>
        [Log(AttributeExclude = true)]
        public override string ToString()
        {
            // Built by concatenation, so a null FileName prints as empty, for example {Name:  ;
            // Size: 0}.
            return "{Name: " + this.FileName + " ; Size: " + this.FileSizeInBytes + "}";
        }
    }
}
