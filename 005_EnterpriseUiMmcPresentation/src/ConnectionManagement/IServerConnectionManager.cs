using System;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.ConnectionManagement
{
    /// <summary>
    /// The servers that the console is connected to; it adds and removes connections and tells of them.
    /// </summary>
    public interface IServerConnectionManager
    {
        IEnumerable<string> ConnectedServers { get; }

        event Action<string> ConnectionAdded;

        event Action<string> ConnectionRemoved;

        /// <summary>
        /// Connects to the named server.
        /// </summary>
        void AddConnection(string serverName);

        /// <summary>
        /// Asks the user for a server and connects to it.
        /// </summary>
        void CreateConnection();

        void RemoveConnection(string serverName);
    }
}
