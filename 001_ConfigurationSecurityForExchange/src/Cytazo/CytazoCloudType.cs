namespace Configuration.SecurityForExchange.Cytazo
{
	/// <summary>
	/// Which cloud reputation service the product uses, if any.
	/// </summary>
	public enum CytazoCloudType
	{
		Off,
		PrivateMode
	}
}
