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
			// The bytes are decoded as UTF-8 whatever the property name suggests.
			UnicodeData = new MemoryStream(unicodeData).ConvertToString(Encoding.UTF8, false);
		}

		public string UnicodeData { get; }

		public string Name { get; }

		public override string ToString()
		{
			// The reported size counts decoded characters, not bytes.
			return string.Format("{0}, size: {1}", Name, UnicodeData.Length);
		}
	}
}
