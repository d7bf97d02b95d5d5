using System;
using System.IO;
using System.Linq;
using System.Text;
using Enterprise.Common;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Keeps the subsets of one type in a file of a folder (see <see cref="SettingsFileStorageHelper"/>), as XML
	/// text in UTF-16 passed through the type's codec. A missing file holds no subset; a file that can not be read
	/// is logged and holds none either.
	/// </summary>
	public class FileConfigurationStorage : ISubsetStorage
	{
		private readonly string _fileName;
		private readonly SerializableConfigurationStorageParameters _parameters;

		public FileConfigurationStorage(string storagePath, SerializableConfigurationStorageParameters parameters)
		{
			_parameters = parameters;
			_fileName = SettingsFileStorageHelper.GetConfigurationFileName(parameters.SettingsType, storagePath);
		}

		public Type SettingsType
		{
			get { return _parameters.SettingsType; }
		}

		public SubsetLoadingResult Load()
		{
			if (!File.Exists(_fileName))
			{
				return SubsetLoadingResult.SubsetIsUnavailable;
			}

			return ExceptionHandling.CriticalExceptionSafeHandle(
				() => new SubsetLoadingResult(_parameters.SubsetSerializer.Deserialize(ReadText())),
				exception =>
				{
					_parameters.Logger.WriteSubsetLoadingFailed(SettingsType, _fileName, exception);
					return SubsetLoadingResult.SubsetIsUnavailable;
				});
		}

		public virtual void Save(object settings)
		{
			byte[] text = Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(_parameters.SubsetSerializer.Serialize(settings))).ToArray();
			Directory.CreateDirectory(Path.GetDirectoryName(_fileName));
			File.WriteAllBytes(_fileName, _parameters.Codec.Encode(text));
		}

		/// <summary>
		/// The text in the encoding that its byte order mark names, UTF-8 without one.
		/// </summary>
		private string ReadText()
		{
			using (var reader = new StreamReader(new MemoryStream(_parameters.Codec.Decode(File.ReadAllBytes(_fileName))), Encoding.UTF8, true))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
