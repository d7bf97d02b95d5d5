/*
 * Holds one stored value as a relative name plus its text, which is decoded from the raw bytes
 * once, in the constructor.
 */
using System.IO;
using System.Text;
using Enterprise.Common;
using Enterprise.Common.Aop;

namespace Renvilia.InfoCollector.ADConfig
{
	internal sealed class SubsetInActiveDirectoryData
	{
		public SubsetInActiveDirectoryData([NotEmpty] string name, byte[] unicodeData)
		{
			Name = name;
			// The product writes these values as UTF-16 with a byte-order mark (ActiveDirectorySubsetModifier).
			UnicodeData = new MemoryStream(unicodeData).ConvertToString(Encoding.Unicode, false);
		}

		public string UnicodeData { get; }

		public string Name { get; }

		public override string ToString()
		{
			// The size is the number of decoded characters, not the number of stored bytes.
			return string.Format("{0}, size: {1}", Name, UnicodeData.Length);
		}
	}
}
