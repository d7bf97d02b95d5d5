using System;

namespace Enterprise.Configuration.Validation
{
	/// <summary>
	/// Class representing a validation exception.
	/// </summary>
	[Serializable]
	public sealed class ValidationException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Detailed message about the exception.</param>
		public ValidationException( String message ) : base( message )
		{
		}
	}
}
