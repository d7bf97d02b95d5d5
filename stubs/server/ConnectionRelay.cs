// Relays the console's connections to the stand-in's service host. Mono's net.tcp server (TcpReplyChannel) takes one
// request on each connection and closes it after its reply, while the console, like WCF, sends all the requests of a
// channel on one connection, which the product's server keeps open for them: on Mono the second call failed ("Preamble
// Ack Record is expected"). The relay listens at the console's port and passes each request of a connection, record by
// record as the .NET Message Framing protocol ([MC-NMF]) lays them out, to the host over a connection of its own.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ServerStandIn
{
    /// <summary>
    /// Accepts the console's connections on one port and answers any number of requests on each of them, each through a
    /// new connection to the service host at another port.
    /// </summary>
    internal sealed class ConnectionRelay
    {
        // The record types of [MC-NMF] 2.2.3.
        private const int PreambleAckRecord = 0x0B;
        private const int PreambleEndRecord = 0x0C;
        private const int EndRecord = 0x07;
        private const int FaultRecord = 0x08;

        private readonly TcpListener _listener;
        private readonly string _hostName;
        private readonly int _hostPort;

        /// <param name="port">The port that the console connects to.</param>
        /// <param name="hostName">The name of the service host's machine.</param>
        /// <param name="hostPort">The port that the service host listens on.</param>
        public ConnectionRelay(int port, string hostName, int hostPort)
        {
            _listener = new TcpListener(IPAddress.Any, port);
            _hostName = hostName;
            _hostPort = hostPort;
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Passes the requests of a client's connection to the host, one host connection for each, until the client
        /// closes its connection.
        /// </summary>
        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream console = client.GetStream();
                    for (int type = console.ReadByte(); type >= 0; type = console.ReadByte())
                    {
                        var preamble = new MemoryStream();
                        CopyRecords(type, console, preamble, PreambleEndRecord);
                        using (var host = new TcpClient(_hostName, _hostPort))
                        {
                            NetworkStream service = host.GetStream();
                            preamble.WriteTo(service);
                            if (CopyRecords(ReadByte(service), service, console, PreambleAckRecord, FaultRecord) == FaultRecord)
                            {
                                return;
                            }

                            CopyRecords(ReadByte(console), console, service, EndRecord);
                            CopyRecords(ReadByte(service), service, console, EndRecord, FaultRecord);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException)
            {
                Console.WriteLine("Relay: a connection ended: {0}", e.Message);
            }
        }

        /// <summary>
        /// Copies records, the first of which has its type read, up to one of the given types.
        /// </summary>
        /// <returns>The last record's type.</returns>
        private static int CopyRecords(int type, Stream from, Stream to, params int[] last)
        {
            while (Array.IndexOf(last, CopyRecord(type, from, to)) < 0)
            {
                type = ReadByte(from);
            }

            return type;
        }

        /// <summary>
        /// Copies a record whose type byte has been read, with what follows the type in its kind of record.
        /// </summary>
        /// <returns>The record's type.</returns>
        private static int CopyRecord(int type, Stream from, Stream to)
        {
            var record = new MemoryStream();
            record.WriteByte((byte)type);
            switch (type)
            {
                case 0x00: // version: major and minor
                    Copy(from, record, 2);
                    break;
                case 0x01: // mode
                case 0x03: // known encoding
                    Copy(from, record, 1);
                    break;
                case 0x02: // via
                case 0x04: // extensible encoding
                case 0x06: // sized envelope
                case FaultRecord:
                    Copy(from, record, CopySize(from, record));
                    break;
                case 0x05: // unsized envelope: data chunks, a chunk of size 0 ends it
                    for (int size = CopySize(from, record); size != 0; size = CopySize(from, record))
                    {
                        Copy(from, record, size);
                    }

                    break;
                case EndRecord:
                case PreambleAckRecord:
                case PreambleEndRecord:
                    break;
                default: // an upgrade (0x09) would need the upgraded stream, which the stand-in's peers do not ask for
                    throw new IOException(string.Format("record type {0} is not relayed", type));
            }

            record.WriteTo(to);
            return type;
        }

        /// <summary>
        /// Copies a record's size, written 7 bits a byte, the lowest first, the high bit telling that more follow.
        /// </summary>
        private static int CopySize(Stream from, Stream to)
        {
            int size = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = ReadByte(from);
                to.WriteByte((byte)b);
                size |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    return size;
                }
            }
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[Math.Min(count, 65536)];
            while (count > 0)
            {
                int read = from.Read(buffer, 0, Math.Min(count, buffer.Length));
                if (read == 0)
                {
                    throw new EndOfStreamException();
                }

                to.Write(buffer, 0, read);
                count -= read;
            }
        }

        private static int ReadByte(Stream from)
        {
            int b = from.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException();
            }

            return b;
        }
    }
}
