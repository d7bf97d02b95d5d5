namespace Common.Emailing
{
	/// <summary>
	/// Email text parser interface.
	/// </summary>
	public interface IEmailTextParser
	{
		/// <summary>
		/// Parses the specified email body text into the expected format.
		/// </summary>
		/// <param name="emailText">The email text.</param>
		/// <param name="emailTextFormat">The email body text format.</param>
		/// <returns>The parsed text.</returns>
		string Parse(string emailText, EmailTextFormat emailTextFormat);
	}
}
