/*
 * Stands in for an instrument in tests: a background thread accepts one loopback connection, reads
 * one command line per scripted reply, writes back each non-null reply ending in CRLF, then reads
 * until the client closes.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CommandInterfaceESP302.Tests
{
    /// <summary>
    /// A loopback listener that answers one connection's commands with fixed lines in turn; a
    /// null line is left unanswered. It keeps the commands it received.
    /// </summary>
    internal sealed class ScriptedController
    {
        public readonly List<string> Received = new List<string>();
        public readonly int Port;

        public ScriptedController(params string[] replies)
        {
            // Port 0 lets the system pick a free port, which is read back into Port for tests to
            // connect to.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    // Stopping after the first accept leaves later connection attempts unserved.
                    listener.Stop();
                    StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                    foreach (string reply in replies)
                    {
                        // The test thread also reads Received, so both sides must lock it; a
                        // command is recorded even when its reply is null.
                        lock (Received) Received.Add(reader.ReadLine());
                        if (reply != null)
                        {
                            byte[] data = Encoding.ASCII.GetBytes(reply + "\r\n");
                            client.GetStream().Write(data, 0, data.Length);
                        }
                    }
                    // Holds the connection open until the client closes it.
                    reader.ReadToEnd();
                }
            }) { IsBackground = true }.Start();
        }
    }
}
