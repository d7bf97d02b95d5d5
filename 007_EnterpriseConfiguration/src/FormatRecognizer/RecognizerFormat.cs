namespace Enterprise.Configuration.FormatRecognizer
{
	/// <summary>
	/// The file types that the file format recognizer tells apart, numbered as the recognizer numbers them; the
	/// copy holds no list of them.
	/// </summary>
	public enum RecognizerFormat : ulong
	{
	}
}
