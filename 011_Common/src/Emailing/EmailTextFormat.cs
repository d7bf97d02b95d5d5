namespace Common.Emailing
{
	/// <summary>
	/// Represents the text email body format.
	/// </summary>
	public enum EmailTextFormat
	{
		/// <summary>
		/// The chosen format tells the parser how to read the body text.
		/// </summary>
		Html,
		PlainText,
		RichText
	}
}
