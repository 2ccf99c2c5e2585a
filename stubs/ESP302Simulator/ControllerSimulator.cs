// Stand-in for the ESP302 controller, a device that these machines lack. It listens on
// 127.0.0.1, answers each command line with one reply line ("errorCode,field1,..."), one
// connection after another, and remembers what it is told. Moves end at once; nothing else of
// the device is modelled.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ESP302Simulator
{
    public class ControllerSimulator
    {
        public const int ErrorUnknownCommand = 6;
        public const int ErrorAxisOutOfRange = 9;
        private const int AxisCount = 3;

        private static readonly HashSet<string> s_mnemonics = new HashSet<string>((
            "AB AC AE AF AP AU BA BG BK BL BM BN BO BP BQ CL CO DC DD DE DF DH DP DV EO EP EX FE FP GR " +
            "HA HB HC HE HF HJ HL HN HO HP HQ HS HV HW HX HZ ID JH JK JW KD KF KI KP KS KT LC LP MD MF " +
            "MO MT MV MZ OH OL OM OR PA PH PR QI QM QP QR QV RQ RS SA SB SH SI SL SN SR SS ST SU TB TE " +
            "TP TS TS1 TV TX TX1 UF UH UL VA VE VE1 VE2 VE3 VE4 VF VU WP WS WT XM XX ZE ZF ZH ZS ZU ZZ").Split(' '));
        // Commands whose number prefix is a bit or a program number, not an axis.
        private static readonly HashSet<string> s_notAxisPrefixed = new HashSet<string>("BG UH UL EO EP LP XX".Split(' '));
        // What a fresh controller answers to a getter that was never set; "0" for the others.
        private static readonly Dictionary<string, string> s_initialValues = new Dictionary<string, string>
        {
            ["BK"] = "0,0", ["BM"] = "0,0", ["BP"] = "0,0", ["QR"] = "0,0", ["HC"] = "0,0,0"
        };
        private static readonly Regex s_syntax = new Regex(@"^(\d*)(TS1|TX1|VE\d|[A-Z]{2})(\?)?(.*)$");

        private readonly Dictionary<string, string[]> m_values = new Dictionary<string, string[]>();
        private readonly double[] m_position = new double[AxisCount + 1];
        private int m_lastError;
        private TcpListener m_listener;

        /// <summary>
        /// Listens on 127.0.0.1 at port (0 takes a free one) and returns the port.
        /// </summary>
        public int Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            return ((IPEndPoint)m_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                        Stream output = client.GetStream();
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            byte[] reply = Encoding.ASCII.GetBytes(Answer(line) + "\r\n");
                            output.Write(reply, 0, reply.Length);
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Carries out one command line and returns its reply.
        /// </summary>
        public string Answer(string line)
        {
            lock (m_values)
            {
                Match match = s_syntax.Match(line.Trim());
                if (!match.Success || !s_mnemonics.Contains(match.Groups[2].Value))
                {
                    return Refuse(ErrorUnknownCommand);
                }
                string prefix = match.Groups[1].Value;
                string mnemonic = match.Groups[2].Value;
                bool query = match.Groups[3].Success;
                string rest = match.Groups[4].Value;
                string[] args = rest.Length == 0 ? new string[0] : rest.Split(',').Select(a => a.Trim().Trim('"')).ToArray();
                int n = 0;
                if (prefix.Length > 0 && !int.TryParse(prefix, out n))
                {
                    n = -1;
                }
                if (prefix.Length > 0 && !s_notAxisPrefixed.Contains(mnemonic) && (n < 1 || n > AxisCount) && !(mnemonic == "TS" && n == 0))
                {
                    return Refuse(ErrorAxisOutOfRange);
                }
                string key = prefix + mnemonic;

                switch (mnemonic)
                {
                    case "TP":
                        return Reply(m_position[n]);
                    case "DP":
                        if (query) return Reply(m_position[n]);
                        break;
                    case "TV":
                        return "0,0";
                    case "DV":
                        if (query) return "0,0";
                        break;
                    case "MD":
                    case "MT":
                    case "MV":
                    case "MZ":
                        // A move ends at once, so motion is always done.
                        if (query) return "0,1";
                        break;
                    case "PA":
                    case "DH":
                        if (!query) m_position[n] = Number(args, 0);
                        break;
                    case "PR":
                        if (!query) m_position[n] += Number(args, 0);
                        break;
                    case "OR":
                        m_position[n] = m_values.TryGetValue(prefix + "SH", out string[] home) ? Number(home, 0) : 0;
                        break;
                }

                if (query)
                {
                    string[] values;
                    if (m_values.TryGetValue(key, out values))
                    {
                        return "0," + string.Join(",", values);
                    }
                    string initial;
                    return "0," + (s_initialValues.TryGetValue(mnemonic, out initial) ? initial : "0");
                }
                m_values[key] = args;
                return "0,";
            }
        }

        private string Refuse(int errorCode)
        {
            m_lastError = errorCode;
            return errorCode.ToString(CultureInfo.InvariantCulture) + ",";
        }

        private static string Reply(double value)
        {
            return "0," + value.ToString(CultureInfo.InvariantCulture);
        }

        private static double Number(string[] args, int index)
        {
            double value;
            if (index < args.Length && double.TryParse(args[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return 0;
        }
    }
}
