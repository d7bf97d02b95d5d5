using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Configuration.Cryptography;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Chooses how a subset is encoded when stored; subsets holding sensitive information are told
	/// apart from the others.
	/// </summary>
	public sealed class CryptographyCodecProvider
	{
		private readonly ICodec _codec;
		private readonly ICodec _sensitiveInformationCodec;

		public CryptographyCodecProvider(ICodec codec, ICodec sensitiveInformationCodec)
		{
			_codec = codec;
			_sensitiveInformationCodec = sensitiveInformationCodec;
		}

		/// <summary>
		/// The codec of the subsets of the type: the sensitive information codec for those holding sensitive information.
		/// </summary>
		public ICodec GetCodec(Type subsetType)
		{
			return ContainsSensitiveInformation(subsetType) ? _sensitiveInformationCodec : _codec;
		}

		/// <summary>
		/// True when the subset type, an interface it implements, or a property of either is marked
		/// [SensitiveInformation]; a generated subset class is judged by its interfaces.
		/// </summary>
		public static bool ContainsSensitiveInformation(Type subsetType)
		{
			return new[] { subsetType }.Concat(subsetType.GetInterfaces()).Any(type =>
				type.IsDefined(typeof(SensitiveInformationAttribute), false) ||
				type.GetProperties().Any(property => property.IsDefined(typeof(SensitiveInformationAttribute), true)));
		}
	}
}
