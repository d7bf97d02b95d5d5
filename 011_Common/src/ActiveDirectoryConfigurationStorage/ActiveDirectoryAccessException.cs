using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Presents condition when AD is not accessible
	/// </summary>
	[Serializable]
	public sealed class ActiveDirectoryAccessException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveDirectoryAccessException"/> class
		/// </summary>
		/// <param name="innerException">Inner exception</param>
		public ActiveDirectoryAccessException(Exception innerException) : base("Active Directory is not accessible", innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveDirectoryAccessException"/> class with serialized data
		/// </summary>
		/// <param name="info">The object that holds the serialized object data</param>
		/// <param name="context">The contextual information about the source or destination</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Standard constructor all have call outs in constructors.")]
		public ActiveDirectoryAccessException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
	}
}
