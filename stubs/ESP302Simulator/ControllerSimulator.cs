// Stand-in for the ESP302 controller, a device that these machines lack. It listens on
// 127.0.0.1, answers each command line with one reply line ("errorCode,field1,..."), one
// connection after another, and remembers what it is told. Moves end at once; nothing else of
// the device is modelled.
using System;
using System.Collections.Generic;
using System.Diagnostics;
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
        private const int ErrorUnknownCommand = 6;
        private const int ErrorParameterOutOfRange = 7;
        private const int ErrorAxisOutOfRange = 9;
        private const int AxisCount = 3;
        private const int ProgramMemory = 65536;
        private const string Version = "ESP302 simulator version 1.0";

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
            ["BK"] = "0,0", ["BM"] = "0,0", ["BP"] = "0,0", ["QR"] = "0,0", ["HB"] = "0,0", ["HC"] = "0,0,0",
            ["EO"] = "0,0",
            ["VU"] = "20", ["AU"] = "80", ["AE"] = "80", ["JK"] = "800", ["CL"] = "1", ["QM"] = "1", ["QI"] = "1", ["QV"] = "48"
        };
        private static readonly Dictionary<int, string> s_errorMessages = new Dictionary<int, string>
        {
            [0] = "NO ERROR DETECTED", [ErrorUnknownCommand] = "COMMAND DOES NOT EXIST", [ErrorParameterOutOfRange] = "PARAMETER OUT OF RANGE", [ErrorAxisOutOfRange] = "AXIS NUMBER OUT OF RANGE"
        };
        private static readonly Regex s_syntax = new Regex(@"^(\d*)(TS1|TX1|VE\d|[A-Z]{2})(\?)?(.*)$");

        private readonly Dictionary<string, string[]> m_values = new Dictionary<string, string[]>();
        private readonly double[] m_position = new double[AxisCount + 1];
        private readonly bool[] m_motorOn = new bool[AxisCount + 1];
        private int[] m_group = new int[0];
        private bool m_groupOn;
        private int m_outputs;
        private int m_lastError;
        private int m_lastErrorTime;
        private readonly Stopwatch m_clock = Stopwatch.StartNew();
        private readonly Dictionary<int, List<string>> m_programs = new Dictionary<int, List<string>>();
        private int m_recording;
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
                if (m_recording != 0 && mnemonic != "QP")
                {
                    m_programs[m_recording].Add(line.Trim());
                    return "0,";
                }

                switch (mnemonic)
                {
                    case "TP":
                        return Reply(m_position[n]);
                    case "DP":
                        if (query) return Reply(m_position[n]);
                        break;
                    // Actual velocity is always 0 in this stub, since moves end at once, whereas
                    // the device reports the actual velocity while an axis moves.
                    case "TV":
                        return "0,0";
                    case "DV":
                        if (query) return "0,0";
                        break;
                    case "MD":
                    case "MV":
                    case "HS":
                        // A move ends at once, so motion is always done and the group stopped.
                        if (query) return "0,1";
                        break;
                    case "MT":
                        // No move is in progress, so there is no direction of motion.
                        if (query) return "0,0";
                        break;
                    case "MZ":
                        // The home direction is 0 or 1, sent plain.
                        if (!query && rest != "0" && rest != "1") return Refuse(ErrorParameterOutOfRange);
                        break;
                    case "EX":
                        // A task ends at once, so none runs.
                        if (query) return "0,0";
                        break;
                    case "MO":
                    case "MF":
                        if (query) return m_motorOn[n] ? "0,1" : "0,0";
                        m_motorOn[n] = mnemonic == "MO";
                        break;
                    case "HO":
                    case "HF":
                        if (query) return m_groupOn ? "0,1" : "0,0";
                        m_groupOn = mnemonic == "HO";
                        break;
                    case "HN":
                        if (query) break;
                        // Axis numbers are whole numbers; "2.000000" names no axis.
                        int[] axes = args.Select(a => int.TryParse(a, out int axis) ? axis : -1).ToArray();
                        if (axes.Any(axis => axis < 1 || axis > AxisCount)) return Refuse(ErrorAxisOutOfRange);
                        m_group = axes;
                        break;
                    case "HL":
                        if (query && !m_values.ContainsKey(key)) return GroupPositions();
                        for (int i = 0; !query && i < m_group.Length && i < args.Length; i++)
                        {
                            m_position[m_group[i]] = Number(args, i);
                        }
                        break;
                    case "HP":
                        return GroupPositions();
                    case "UH":
                        m_outputs |= 1 << n;
                        break;
                    case "UL":
                        m_outputs &= ~(1 << n);
                        break;
                    case "TE":
                        if (!query) break;
                        int code = m_lastError;
                        m_lastError = 0;
                        return "0," + code;
                    case "TB":
                        if (!query) return "0," + Message((int)Number(args, 0));
                        string error = m_lastError + "," + m_lastErrorTime + "," + Message(m_lastError);
                        m_lastError = 0;
                        return "0," + error;
                    case "ZZ":
                    case "ZU":
                        // ZZ is set in decimal and read in hex with a trailing h.
                        if (!query && mnemonic == "ZZ") break;
                        string[] configuration;
                        m_values.TryGetValue("ZZ", out configuration);
                        return "0," + ((int)Number(configuration, 0)).ToString("X") + "h";
                    case "PH":
                        // No limit or fault signal is ever raised.
                        return "0,0h,0h";
                    case "VE":
                    case "VE1":
                    case "VE2":
                    case "VE3":
                    case "VE4":
                        // Every version query gets the same fixed string here, not the firmware
                        // version the device reports.
                        return "0," + Version;
                    case "ID":
                        // The identity is made up from the axis number alone, not read from the
                        // stage that is connected.
                        return "0,STAGE-" + n + ",SN000" + n + ",CONFIG-" + n;
                    case "HZ":
                        return "0," + AxisCount;
                    case "TS":
                        return "0," + string.Join(";", Enumerable.Range(1, AxisCount).Where(a => n == 0 || a == n).Select(AxisStatus));
                    case "TS1":
                        return "0," + AxisStatus(n);
                    case "TX":
                    case "TX1":
                        return "0,group " + (m_groupOn ? "on" : "off") + ";" + (m_recording != 0 ? "recording program " + m_recording : "no program recording");
                    case "XM":
                        return "0," + (ProgramMemory - m_programs.Values.Sum(p => p.Sum(c => c.Length + 1))) + " bytes free";
                    case "EP":
                        m_recording = n;
                        m_programs[n] = new List<string>();
                        return "0,";
                    case "QP":
                        m_recording = 0;
                        return "0,";
                    case "LP":
                        return "0," + (m_programs.TryGetValue(n, out List<string> program) ? string.Join(";", program) : "");
                    case "XX":
                        if (n == 0) m_programs.Clear();
                        m_programs.Remove(n);
                        return "0,";
                    case "EO":
                        // EO? answers the program number and the count of the last EO.
                        if (query) break;
                        key = mnemonic;
                        args = new[] { prefix }.Concat(args).ToArray();
                        break;
                    case "SB":
                        if (query) return "0," + m_outputs;
                        m_outputs = (int)Number(args, 0);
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
            m_lastErrorTime = (int)m_clock.ElapsedMilliseconds;
            return errorCode.ToString(CultureInfo.InvariantCulture) + ",";
        }

        private static string Message(int errorCode)
        {
            string message;
            return s_errorMessages.TryGetValue(errorCode, out message) ? message : "UNKNOWN ERROR";
        }

        private string AxisStatus(int axis)
        {
            return axis + " motion done motor " + (m_motorOn[axis] ? "on" : "off");
        }

        private string GroupPositions()
        {
            return "0," + string.Join(",", m_group.Select(axis => m_position[axis].ToString(CultureInfo.InvariantCulture)));
        }

        private static string Reply(double value)
        {
            return "0," + value.ToString(CultureInfo.InvariantCulture);
        }

        private static double Number(string[] args, int index)
        {
            double value;
            if (args != null && index < args.Length && double.TryParse(args[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return 0;
        }
    }
}
