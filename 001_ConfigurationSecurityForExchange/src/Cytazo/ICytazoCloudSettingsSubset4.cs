namespace Configuration.SecurityForExchange.Cytazo
{
	/// <summary>
	/// The cloud reputation service that the product uses.
	/// </summary>
	public interface ICytazoCloudSettingsSubset4
	{
		CytazoCloudType CytazoCloudType { get; set; }
	}
}
