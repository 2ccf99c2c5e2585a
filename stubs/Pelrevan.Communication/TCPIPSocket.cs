// Replacement for the maker's communication library, which can't be had: a small TCP client on
// System.Net.Sockets with only the members that the ESP302 command interface calls. Each command
// is sent with a line end and one reply line is read.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Pelrevan.Communication.TCPIP
{
    /// <summary>
    /// Result codes of the socket calls.
    /// </summary>
    public enum ControlCode
    {
        err_success = 0,
        err_failure = -1,
        err_timeout = -1,
        err_lib_init = -2
    }

    /// <summary>
    /// TCP/IP link to a controller that answers each command line with one reply line.
    /// </summary>
    public class TCPIPSocket
    {
        private NetworkStream m_stream;
        private string m_lastError = string.Empty;

        /// <summary>
        /// Connects to the controller, waiting at most timeout ms. Returns 0, or -1 with the reason
        /// kept for GetLastError.
        /// </summary>
        public int DeviceOpen(string address, int port, int timeout)
        {
            DeviceClose();
            m_lastError = string.Empty;
            Socket socket = null;
            try
            {
                IPAddress ip = Dns.GetHostAddresses(address)[0];
                socket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // A non-blocking connect waited for with Poll keeps the time-out without the
                // thread pool.
                socket.Blocking = false;
                try
                {
                    socket.Connect(new IPEndPoint(ip, port));
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.WouldBlock || ex.SocketErrorCode == SocketError.InProgress)
                {
                }
                if (!socket.Poll(timeout * 1000, SelectMode.SelectWrite))
                {
                    throw new TimeoutException("Connection to " + address + ":" + port + " timed out");
                }
                int error = (int)socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error);
                if (error != 0)
                {
                    throw new SocketException(error);
                }
                socket.Blocking = true;
            }
            catch (Exception ex)
            {
                if (socket != null)
                {
                    socket.Dispose();
                }
                m_lastError = ex.Message;
                return (int)ControlCode.err_failure;
            }
            m_stream = new NetworkStream(socket, true);
            m_stream.WriteTimeout = timeout;
            m_stream.ReadTimeout = timeout;
            return (int)ControlCode.err_success;
        }

        /// <summary>
        /// Sets the sending and reading timeouts, in ms.
        /// </summary>
        public int DeviceTimeout(int sendingTimeout, int readingTimeout)
        {
            if (m_stream != null)
            {
                m_stream.WriteTimeout = sendingTimeout;
                m_stream.ReadTimeout = readingTimeout;
            }
            return (int)ControlCode.err_success;
        }

        /// <summary>
        /// Sends the command with a line end and reads one reply line. Returns 0 with the reply,
        /// -2 when not connected, or -1 on a socket error or time-out.
        /// </summary>
        public int DeviceQuery(string command, out string response)
        {
            response = string.Empty;
            if (m_stream == null)
            {
                return (int)ControlCode.err_lib_init;
            }
            m_lastError = string.Empty;
            try
            {
                byte[] data = Encoding.ASCII.GetBytes(command + "\r\n");
                m_stream.Write(data, 0, data.Length);
                StringBuilder line = new StringBuilder();
                int b;
                while ((b = m_stream.ReadByte()) != '\n')
                {
                    if (b < 0)
                    {
                        m_lastError = "Connection closed by the controller";
                        return (int)ControlCode.err_timeout;
                    }
                    line.Append((char)b);
                }
                response = line.ToString().TrimEnd('\r');
            }
            catch (Exception ex)
            {
                m_lastError = ex.GetBaseException().Message;
                return (int)ControlCode.err_timeout;
            }
            return (int)ControlCode.err_success;
        }

        /// <summary>
        /// Returns the text of the last error, or "" when there is none.
        /// </summary>
        public string GetLastError()
        {
            return m_lastError;
        }

        /// <summary>
        /// Closes the link; a query after it returns -2.
        /// </summary>
        public int DeviceClose()
        {
            if (m_stream != null)
            {
                m_stream.Dispose();
            }
            m_stream = null;
            return (int)ControlCode.err_success;
        }
    }
}
