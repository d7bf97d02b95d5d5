using System.Collections.Generic;

namespace Configuration.SecurityForExchange.Cytazo
{
	/// <summary>
	/// The cloud reputation service that the product uses.
	/// </summary>
	public interface ICytazoCloudSettingsSubset4
	{
		CytazoCloudType CytazoCloudType { get; set; }

		/// <summary>
		/// The private cloud's client key file (ksncli_private.dat).
		/// </summary>
		IList<byte> KsncliPrivateDat { get; set; }

		/// <summary>
		/// The private cloud's packed client configuration (kc_private.xms).
		/// </summary>
		IList<byte> KcPrivateXms { get; set; }

		/// <summary>
		/// The private cloud's packed help (kh_private.xms).
		/// </summary>
		IList<byte> KhPrivateXms { get; set; }
	}
}
