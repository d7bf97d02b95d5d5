using System;
using System.Runtime.Serialization;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// A directory path that could not be read: the server failed or is down, or the account may not read it.
	/// </summary>
	[Serializable]
	public sealed class ActiveDirectoryPermissionsException : Exception
	{
		public ActiveDirectoryPermissionsException(string path, Exception innerException) : base("Active Directory path " + path + " cannot be read", innerException)
		{
			Path = path;
		}

		public ActiveDirectoryPermissionsException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		public string Path { get; private set; }
	}
}
