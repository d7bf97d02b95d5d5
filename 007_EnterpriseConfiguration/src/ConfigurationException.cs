using System;

namespace Enterprise.Configuration
{
	/// <summary>
	/// A configuration that could not be loaded or saved.
	/// </summary>
	[Serializable]
	public sealed class ConfigurationException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Detailed message about the exception.</param>
		/// <param name="innerException">The exception that caused it.</param>
		public ConfigurationException( String message, Exception innerException ) : base( message, innerException )
		{
		}
	}
}
