/*
 * Redirects the cloud configuration location and three file names to private-mode values when the
 * path provider reports private mode, and otherwise defers to the base provider. Each getter
 * checks the mode on every read, so the result follows the current settings. The fixed names match
 * the files that KpsnPathProvider writes into its temp folder.
 */
using Enterprise.Common.Cytazo;

namespace Common.Cytazo
{
	public sealed class KpsnOverridableCytazoPathProvider : CytazoPathProvider
	{
		private readonly KpsnPathProvider _kpsnPathProvider;

		public KpsnOverridableCytazoPathProvider(string cytazoDataPath, KpsnPathProvider kpsnPathProvider, CytazoProductInfo cytazoProductInfo)
			: base(cytazoDataPath, cytazoProductInfo)
		{
			_kpsnPathProvider = kpsnPathProvider;
		}

		public override string CytazoConfigPath
		{
			get
			{
				if (!_kpsnPathProvider.IsKpsnUsed)
				{
					return base.CytazoConfigPath;
				}

				return _kpsnPathProvider.KpsnConfigPath;
			}
		}

		public override string CytazoClientKeysFileNameVariable
		{
			get
			{
				if (!_kpsnPathProvider.IsKpsnUsed)
				{
					return base.CytazoClientKeysFileNameVariable;
				}

				return "ksncli_private.dat";
			}
		}

		public override string CytazoClientPackedConfigFileNameVariable
		{
			get
			{
				if (!_kpsnPathProvider.IsKpsnUsed)
				{
					return base.CytazoClientPackedConfigFileNameVariable;
				}

				return "kc_private.xms";
			}
		}

		public override string CytazoHelpPackedFileNameVariable
		{
			get
			{
				if (!_kpsnPathProvider.IsKpsnUsed)
				{
					return base.CytazoHelpPackedFileNameVariable;
				}

				return "kh_private.xms";
			}
		}
	}
}
