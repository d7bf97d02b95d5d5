using System.Diagnostics.CodeAnalysis;
using Enterprise.Common.Helpers;
using PostSharp.Patterns.Diagnostics;

namespace Common.Emailing
{
	/// <summary>
	/// X-RENVILIA-ServerInfo header provider.
	/// </summary>
    [Log(AttributeExclude = true)]
	public sealed class ServerInfoHeaderProvider : IServerInfoHeaderProvider
	{
		private readonly MessageHeader messageHeader;

		/// <summary>
		/// Initializes a new instance of the <see cref="ServerInfoHeaderProvider"/> class.
		/// </summary>
		/// <param name="serverFqdn">The server FQDN.</param>
		[ExcludeFromCodeCoverage]
		public ServerInfoHeaderProvider(string serverFqdn)
		{
			string productVersion = AssemblyHelper.GetProductMajorVersion();
			// The value joins the server name and major version with a comma and space, for
			// example "mail.example.org, 9"; a null FQDN leaves just ", 9".
			this.messageHeader = new MessageHeader("X-RENVILIA-ServerInfo", serverFqdn + ", " + productVersion);
		}

		/// <summary>
		/// Gets the message header.
		/// </summary>
		/// <value>The message header.</value>
		public MessageHeader MessageHeader
		{
			get
			{
				// The same header instance is returned on every call, so changing its Name or
				// Value changes it for every later caller.
				return this.messageHeader;
			}
		}
	}
}
