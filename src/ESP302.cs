/*
 * Sends text commands to a motion controller over one TCP/IP socket and turns each command into a
 * typed method call. Each command method builds a short message from an axis or bit number, a
 * command mnemonic and any formatted value, and sends it with a single DeviceQuery round trip. The
 * reply is read as comma-separated fields whose first field is an integer error code. A zero code
 * lets the remaining fields be converted into the out parameters, while a nonzero code, a
 * malformed reply or a socket-level failure becomes text in errstring. Every method shares the
 * socket and resource manager created in the constructor, and the socket is opened through
 * OpenInstrument.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Pelrevan.Communication.TCPIP;
namespace CommandInterfaceESP302
{
    public partial class ESP302
    {
        /// <summary>
        /// Supplies the error texts written into errstring, looked up by keys such as Error_001 and
        /// Error_007. It is created once in the constructor and only read afterwards by the methods
        /// here.
        /// </summary>
        private ResourceManager m_resManager;
        /// <summary>
        /// The one connection that every command passes through. It is assigned in the constructor,
        /// and each public method checks it for null before use, reporting FAILURE or an Error_001
        /// text when it is missing.
        /// </summary>
        private TCPIPSocket m_socket;
        /// <summary>
        /// Returned unchanged by GetLibraryVersion.
        /// </summary>
        private string m_strLibraryVersion = "ESP302 CommandInterface .Net library version 1.0.3 (27 Apr 2021)";
        private string m_logSource = "CommandInterface";
        /// <summary>
        /// Return codes used by the command methods. SUCCESS is also the value the DeviceQuery
        /// result is compared against, and FAILURE has the same value, -1, as the DeviceQuery
        /// result that triggers the system-error branch.
        /// </summary>
        public const int SUCCESS = 0;
        public const int FAILURE = -1;
        /// <summary>
        /// Public constant of 1000. OpenInstrument does not apply it by itself, so callers pass the
        /// timeout explicitly.
        /// </summary>
        public const int TIMEOUT = 1000;

        private string m_getResourceCmdStr = string.Empty;
        private string m_getResourceResponseStr = string.Empty;
        /// <summary>
        /// A standard .NET fixed-point format string with six decimals, used for every float sent
        /// to the controller. With the invariant culture, 2.5f becomes "2.500000", and 0.00001f
        /// (the documented lower bound for acceleration) becomes "0.000010". Any value below
        /// 0.0000005 rounds to "0.000000" before it is sent.
        /// </summary>
        private string m_strPrecision = "F6";

        /// <summary>
        /// ESP302 Constructor
        /// </summary>
        public ESP302()
        {
            // Add resources for error strings
            m_resManager = new ResourceManager("Pelrevan.ESP302.ResourceESP302", typeof(global::Pelrevan.ESP302.ResourceESP302).Assembly);
            // Two text values are read from the same resource set at construction.
            // ResourceManager.GetString returns null rather than throwing when a key is absent.
            m_getResourceCmdStr = m_resManager.GetString("Info_start_CMD");
            m_getResourceResponseStr = m_resManager.GetString("Info_end_CMD");

            // The socket is created here without an address. Address, port and timeout are
            // supplied later through OpenInstrument.
            m_socket = new TCPIPSocket();
        }

        #region Public Functions
        /// <summary>
        /// Returns the library version as a string, that includes the instrument type and version
        /// along with the library version.
        /// </summary>
        public string GetLibraryVersion()
        {
            return m_strLibraryVersion;
        }
        /// <summary>
        /// Opens the communication with the ESP302 controller.
        /// </summary>
        /// <param name="address">
        /// IP Address of the instance of the ESP302 server
        /// </param>
        /// <param name="port">
        /// default is 5001
        /// </param>
        /// <param name="timeout">
        /// default is 1000 ms
        /// </param>
        public int OpenInstrument(String address, int port, int timeout)
        {
            // The result of DeviceOpen is returned unchanged, so callers see whatever code the
            // socket reports. Only the missing-socket case is mapped to FAILURE here.
            int ret = SUCCESS;
            if (m_socket != null)
            {
                ret = m_socket.DeviceOpen(address, port, timeout);
            }
            else
            {
                ret = FAILURE;
            }
            return ret;
        }
        /// <summary>
        /// This function closes the controller or the device.
        /// </summary>
        public int CloseInstrument()
        {
            int ret = 0;
            if (m_socket != null)
            {
                // The result of DeviceClose is passed straight back to the caller.
                ret = m_socket.DeviceClose();
            }
            return ret;
        }
        /// <summary>
        /// This function sets the timeout value with the controller.
        /// </summary>
        /// <param name="sendingTimeout">
        /// in ms
        /// </param>
        /// <param name="readingTimeout">
        /// in ms
        /// </param>
        public int SetTimeout(int sendingTimeout, int readingTimeout)
        {
            int ret = SUCCESS;
            if (m_socket != null)
            {
                // The sending and reading limits are forwarded separately, in milliseconds
                // according to the doc comment. The result of DeviceTimeout is returned without
                // being mapped.
                ret = m_socket.DeviceTimeout(sendingTimeout, readingTimeout);
            }
            else
            {
                ret = FAILURE;
            }
            return ret;
        }
        /// <summary>
        /// This function write commands to controller
        /// </summary>
        /// <param name="command">
        /// command string
        /// </param>
        /// <param name="response">
        /// response on command
        /// </param>
        /// <param name="errstring">
        /// error string
        /// </param>
        public int WriteToInstrument(string command, out string response, out string errstring)
        {
            // Both outputs start empty so that every path leaves them assigned. At the end the
            // return value is chosen only by whether errstring is still empty.
            errstring = string.Empty;
            response = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            int res = 0;
            int errCode = 0;
            // The command text is sent exactly as given, with no axis prefix or terminator added,
            // and the raw reply lands directly in response.
            res = m_socket.DeviceQuery(command, out response);
            if (res == SUCCESS)
            {
                // The length is tested before trimming. A reply with no characters at all is
                // handed to LogResponseError, which must assign errstring through its out
                // parameter.
                if (response.Length > 0)
                {
                    // The trimmed reply stays in response for the caller even after parsing. For
                    // example, the caller receives the whole text "0,12.5", not just the value.
                    response = response.Trim();
                    //parsing error code
                    string[] strValues = response.Split(',');
                    // A reply with no comma has only one field and no separate error code, so the
                    // whole trimmed reply becomes the error text and the call returns FAILURE.
                    if (strValues.Length >= 2)
                    {
                        // Only the first field is checked here. Any further fields are left for
                        // the caller to interpret from response.
                        bool ok = Int32.TryParse(strValues[0], out errCode);
                        if (ok)
                        {
                            if (errCode != 0)
                            {
                                // A nonzero code becomes the error text as plain digits. For
                                // example, the reply "7,xyz" yields errstring "7" and the return
                                // value FAILURE.
                                errstring = errCode.ToString();
                            }
                        }
                        else
                        {
                            // A first field that is not an integer, as in "ok,1", produces a
                            // message that quotes both the command and the offending field.
                            errstring = command + "() has failed: An Error has occurred during " + strValues[0] + " conversion to int type";
                        }
                    }
                    else
                    {
                        errstring = response;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (res == -2)
            {
                // A DeviceQuery result of -2 is reported with the same resource text used when the
                // socket is missing.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                // A result of -1 takes the socket's last error text. When that text is empty, the
                // Error_007 resource is used instead, so this branch always leaves errstring
                // non-empty.
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            // The return value depends only on errstring: any branch above that wrote text yields
            // FAILURE.
            if (!String.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function aborts motion on all axes
        /// </summary>
        public int AB(out string errstring)
        {
            // AB reports only success or failure, so errstring is the only output to initialise.
            errstring = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AB";
            string strParams = string.Empty;
            string strTerminator = string.Empty;
            // With no parameters and no terminator, the message is just the bare mnemonic "AB". It
            // has no axis prefix, so it addresses all axes in one message.
            string msg = strCommand + strParams + strTerminator;
            string strRead = string.Empty;
            // The reply is still read and checked even though AB carries no value, because its
            // error code decides the result.
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            // For AB only the code matters: "0,anything" returns SUCCESS, and
                            // "3,anything" returns FAILURE with errstring "3".
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                        }
                        else
                        {
                            // The message embeds the sent text, so it reads "AB() has failed: ..."
                            // followed by the field that could not be parsed.
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!String.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function gets the acceleration value
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="accelerationValue">
        /// acceleration of axis, Value range 1.0E-5 to 1.0E+8 (units / s^2)
        /// </param>
        public int AC_Get(int axisNumber, out float accelerationValue, out string errstring)
        {
            errstring = string.Empty;
            // float.MinValue marks "no value". It stays in accelerationValue on every failure
            // path, so callers must check the return code before using the number.
            accelerationValue = float.MinValue;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AC?";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            string strTerminator = string.Empty;
            // The axis number comes before the query mnemonic, so axis 2 sends "2AC?". axisNumber
            // is not range-checked before it is sent.
            string msg = strParams + strCommand + strTerminator;
            string strRead = string.Empty;
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    // Trailing h or H characters are stripped from the value field before parsing.
                    // For example, a field "25H" is read as 25.
                    char[] trimChars = { 'h', 'H' };
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        // The code field is parsed before the value. A nonzero code skips value
                        // parsing entirely, so the out value keeps its sentinel.
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                            else
                            {
                                float fAcceleration;
                                // NumberStyles.Any with the invariant culture accepts a sign, a
                                // '.' decimal point and exponent notation whatever the machine's
                                // culture. For example, " 1.0E+5" parses to 100000.
                                ok = Single.TryParse(strValues[1].Trim().TrimEnd(trimChars), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out fAcceleration);
                                if (ok)
                                {
                                    accelerationValue = fAcceleration;
                                }
                                else
                                {
                                    // The message quotes the value field as received, before
                                    // trimming, and prefixes the sent message. For axis 1 it
                                    // starts "1AC?() has failed".
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply such as a bare "0" with no value field falls here, and that
                        // single field becomes the error text.
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function sets the acceleration value
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="accelerationValue">
        /// acceleration of axis, Value range 1.0E-5 to 1.0E+8 (units / s^2)
        /// </param>
        public int AC(int axisNumber, float accelerationValue, out string errstring)
        {
            errstring = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AC";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            // F6 fixes six decimal places in the value. For example, axis 1 with 250.5f sends
            // "1AC250.500000", because the mnemonic sits between the axis number and the value
            // with no separator.
            string strValue = accelerationValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            string msg = strParams + strCommand + strValue;
            string strRead = string.Empty;
            // A setting command still reads a reply, and only its error-code field is examined.
            // Any value fields after the code are ignored.
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                // The controller's code is kept as plain digits, not mapped to a
                                // resource text, so callers compare errstring against the
                                // controller's own numbers.
                                errstring = iErr.ToString();
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function gets the deceleration value
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="decelerationValue">
        /// deceleration of axis, Value range 1.0E-5 to 1.0E+8 (units / s^2)
        /// </param>
        public int AE_Get(int axisNumber, out float decelerationValue, out string errstring)
        {
            errstring = string.Empty;
            // The deceleration output starts at float.MinValue and changes only after both the
            // error code and the value field parse.
            decelerationValue = float.MinValue;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AE?";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            string strTerminator = string.Empty;
            // The message has the same layout as the acceleration query: axis number, then "AE?",
            // with nothing appended. Axis 3 sends "3AE?".
            string msg = strParams + strCommand + strTerminator;
            string strRead = string.Empty;
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    // Only trailing h or H is removed, so a unit letter at the front or in the
                    // middle of the field still makes the float parse fail.
                    char[] trimChars = { 'h', 'H' };
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                            else
                            {
                                float fDeceleration;
                                // Parsing is culture-invariant, so "0,1.25" gives 1.25 even on a
                                // machine whose own decimal separator is a comma. The split on ','
                                // has already separated the code from the value.
                                ok = Single.TryParse(strValues[1].Trim().TrimEnd(trimChars), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out fDeceleration);
                                if (ok)
                                {
                                    decelerationValue = fDeceleration;
                                }
                                else
                                {
                                    // A value field that does not parse leaves decelerationValue
                                    // at float.MinValue, so the sentinel and the FAILURE return
                                    // agree.
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Any reply without a comma, including text from the controller that is
                        // not a code, is passed through as the error.
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function gets the feed forward value
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="feedForwardGainFactor">
        /// feedForwardGainFactor of axis, Value range -0.4 to 1.5
        /// </param>
        public int AF_Get(int axisNumber, out float feedForwardGainFactor, out string errstring)
        {
            errstring = string.Empty;
            // The gain factor also starts at float.MinValue, a value below the documented range of
            // -0.4 to 1.5, so it cannot be mistaken for a real reading.
            feedForwardGainFactor = float.MinValue;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AF?";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            string strTerminator = string.Empty;
            // For axis 4 the message is "4AF?".
            string msg = strParams + strCommand + strTerminator;
            string strRead = string.Empty;
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    char[] trimChars = { 'h', 'H' };
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                            else
                            {
                                float fGainFactor;
                                // NumberStyles.Any allows a leading minus and parentheses, so both
                                // "-0.4" and "(0.4)" parse to -0.4.
                                ok = Single.TryParse(strValues[1].Trim().TrimEnd(trimChars), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out fGainFactor);
                                if (ok)
                                {
                                    feedForwardGainFactor = fGainFactor;
                                }
                                else
                                {
                                    // A bad value field produces FAILURE even though the code
                                    // field was 0.
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function sets the feed forward value
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="feedForwardGainFactor">
        /// feedForwardGainFactor of axis, Value range -0.4 to 1.5
        /// </param>
        public int AF(int axisNumber, float feedForwardGainFactor, out string errstring)
        {
            errstring = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AF";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            // A negative factor keeps its sign in the fixed-point text. For example, -0.4f on axis
            // 3 sends "3AF-0.400000".
            string strValue = feedForwardGainFactor.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            string msg = strParams + strCommand + strValue;
            string strRead = string.Empty;
            // Whatever value is sent, the reply's first field alone decides the outcome; the
            // setting is not read back.
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                // A nonzero code, for example one the controller returns for an
                                // out-of-range factor, is returned as its digits.
                                errstring = iErr.ToString();
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function sends the AP command without a task name
        /// </summary>
        public int AP(out string errstring)
        {
            // This overload sends "AP" with no task name. The other overload sends the same
            // mnemonic followed by a quoted name.
            errstring = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AP";
            string strParams = string.Empty;
            string strTerminator = string.Empty;
            string msg = strCommand + strParams + strTerminator;
            string strRead = string.Empty;
            // The reply must still carry a comma-separated code, or its text becomes the error.
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function sets the task name
        /// </summary>
        public int AP(string taskName, out string errstring)
        {
            errstring = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AP";
            // The task name is trimmed and then wrapped in double quotes, so " demo " is sent as
            // AP"demo". taskName must not be null, because Trim is called on it after the socket
            // check.
            string strParams = "\"" + taskName.Trim() + "\"";
            string strTerminator = string.Empty;
            string msg = strCommand + strParams + strTerminator;
            string strRead = string.Empty;
            // No axis prefix is used. The quoted name follows the mnemonic directly, and the whole
            // string goes out in one query.
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                        }
                        else
                        {
                            // If the code field is not an integer, the message embeds the whole
                            // sent text, quotes included.
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }

        /// <summary>
        /// This function gets the combined acceleration and deceleration value
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="accelerationAndDecelerationValue">
        /// acceleration of axis, Value range 1.0E-5 to 1.0E+8 (units / s^2)
        /// </param>
        public int AU_Get(int axisNumber, out float accelerationAndDecelerationValue, out string errstring)
        {
            errstring = string.Empty;
            // Only one value comes back for this query, covering both acceleration and
            // deceleration, and it starts as the float.MinValue sentinel.
            accelerationAndDecelerationValue = float.MinValue;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "AU?";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            string strTerminator = string.Empty;
            // For axis 1 the message is "1AU?".
            string msg = strParams + strCommand + strTerminator;
            string strRead = string.Empty;
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    char[] trimChars = { 'h', 'H' };
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                            else
                            {
                                float fAccDec;
                                // The same trimming and invariant-culture parse as the other float
                                // queries applies here. For example, "0,5000" gives 5000.
                                ok = Single.TryParse(strValues[1].Trim().TrimEnd(trimChars), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out fAccDec);
                                if (ok)
                                {
                                    accelerationAndDecelerationValue = fAccDec;
                                }
                                else
                                {
                                    // The value field is quoted untrimmed in the message, so stray
                                    // spaces in the reply remain visible in errstring.
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function gets the backlash compensation value
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="backlashCompensationValue">
        /// backlash compensation value of axis, 0 (disable) or motor backlash distance in -12567.1200000000 to 12567.1200000000 (units)
        /// </param>
        public int BA_Get(int axisNumber, out float backlashCompensationValue, out string errstring)
        {
            errstring = string.Empty;
            // Because 0 is a meaningful backlash value that disables compensation according to the
            // doc comment, float.MinValue is used as the sentinel instead of 0.
            backlashCompensationValue = float.MinValue;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "BA?";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            string strTerminator = string.Empty;
            // For axis 2 the message is "2BA?".
            string msg = strParams + strCommand + strTerminator;
            string strRead = string.Empty;
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    char[] trimChars = { 'h', 'H' };
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                            else
                            {
                                float fBacklash;
                                // Negative distances parse with their sign. For example, "0,-1.5"
                                // yields -1.5.
                                ok = Single.TryParse(strValues[1].Trim().TrimEnd(trimChars), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out fBacklash);
                                if (ok)
                                {
                                    backlashCompensationValue = fBacklash;
                                }
                                else
                                {
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function sets the backlash compensation value
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="backlashCompensationValue">
        /// backlash compensation value of axis, 0 (disable) or motor backlash distance in -12567.1200000000 to 12567.1200000000 (units)
        /// </param>
        public int BA(int axisNumber, float backlashCompensationValue, out string errstring)
        {
            errstring = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "BA";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            // Zero is sent as "0.000000", so disabling compensation on axis 1 sends "1BA0.000000".
            // Distances are rounded to six decimals by F6.
            string strValue = backlashCompensationValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            string msg = strParams + strCommand + strValue;
            string strRead = string.Empty;
            // The reply is checked only for its error code; the value just set is not confirmed.
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function gets the task ID
        /// </summary>
        /// <param name="bitNumber">
        /// select Bit number, 1 to 16
        /// </param>
        /// <param name="programNumber">
        /// task ID, 0 is not associated, range 0 to 10 (BG?) and 0 to 20 (BGH?)
        /// </param>
        public int BG_Get(int bitNumber, out int programNumber, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue marks "no task ID", because 0 is a valid reply that the doc comment
            // describes as "not associated".
            programNumber = int.MinValue;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "BG?";
            string strParams = bitNumber.ToString(CultureInfo.InvariantCulture);
            string strTerminator = string.Empty;
            // The bit number takes the place of the axis number in front of the mnemonic. For
            // example, bit 5 sends "5BG?".
            string msg = strParams + strCommand + strTerminator;
            string strRead = string.Empty;
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    char[] trimChars = { 'h', 'H' };
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                            else
                            {
                                int iID;
                                // The integer parse also uses NumberStyles.Any and strips trailing
                                // h or H. "2" and "2H" both give 2, and "2.0" is accepted because
                                // its fractional digits are zero, while "2.5" fails.
                                ok = Int32.TryParse(strValues[1].Trim().TrimEnd(trimChars), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out iID);
                                if (ok)
                                {
                                    programNumber = iID;
                                }
                                else
                                {
                                    // A task ID that does not parse leaves programNumber at
                                    // int.MinValue alongside the FAILURE return.
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function sets the task ID
        /// </summary>
        /// <param name="bitNumber">
        /// select Bit number, 1 to 16
        /// </param>
        /// <param name="programNumber">
        /// task ID, 0 is not associated, range 0 to 10 (BG?) and 0 to 20 (BGH?)
        /// </param>
        public int BG(int bitNumber, int programNumber, out string errstring)
        {
            errstring = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "BG";
            string strParams = bitNumber.ToString(CultureInfo.InvariantCulture);
            // The task ID is sent as a plain invariant integer with no decimals. Bit 5 with task 2
            // sends "5BG2".
            string strValue = programNumber.ToString(CultureInfo.InvariantCulture);
            string msg = strParams + strCommand + strValue;
            string strRead = string.Empty;
            // Neither bitNumber nor programNumber is range-checked before sending, so the
            // controller's reply code is the only check applied here.
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function gets the bit number and bit level
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="bitNumber">
        /// select Bit number, 1 to 16
        /// </param>
        /// <param name="bitLevel">
        /// output state when task is stopped,'false' LOW, 'true' HIGH
        /// </param>
        public int BK_Get(int axisNumber, out int bitNumber, out bool bitLevel, out string errstring)
        {
            errstring = string.Empty;
            // Both outputs get defaults first: bitNumber uses int.MinValue as its sentinel, while
            // bitLevel falls back to false, which looks the same as a real LOW.
            bitNumber = int.MinValue;
            bitLevel = false;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "BK?";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            string strTerminator = string.Empty;
            // For axis 1 the message is "1BK?".
            string msg = strParams + strCommand + strTerminator;
            string strRead = string.Empty;
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    char[] trimChars = { 'h', 'H' };
                    Int32 iErr = 0;
                    //error code
                    if (length >= 3)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                            else
                            {
                                int iBitNumber;
                                // The bit number field gets the h/H trim and the NumberStyles.Any
                                // parse used by the other numeric queries.
                                ok = Int32.TryParse(strValues[1].Trim().TrimEnd(trimChars), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out iBitNumber);
                                if (ok)
                                {
                                    bitNumber = iBitNumber;
                                }
                                else
                                {
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[1] + " converstion to Int32 type";
                                }
                                // The level is parsed whether or not the bit number succeeded. If
                                // both fields fail, the level's message replaces the bit number's
                                // message in errstring.
                                int iBitLevel;
                                // The level field is parsed with default integer rules and no h/H
                                // trim, so "1H" fails here even though it would pass in the bit
                                // number field.
                                ok = Int32.TryParse(strValues[2].Trim(), out iBitLevel);
                                if (ok)
                                {
                                    // Convert.ToBoolean on an int returns true for any nonzero
                                    // value, so "0,3,2" still reports HIGH.
                                    bitLevel = Convert.ToBoolean(iBitLevel);
                                }
                                else
                                {
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[2] + " conversion to bool type";
                                }
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function sets the bit number and bit level
        /// </summary>
        /// <param name="axisNumber">
        /// select axis, 1 to 4
        /// </param>
        /// <param name="bitNumber">
        /// select Bit number, 1 to 16
        /// </param>
        /// <param name="bitLevel">
        /// output state when task is stopped,'false' LOW, 'true' HIGH
        /// </param>
        public int BK(int axisNumber, int bitNumber, bool bitLevel, out string errstring)
        {
            errstring = string.Empty;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            string strCommand = "BK";
            string strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The bit number and level are joined with a comma, and the bool becomes 0 or 1
            // through Convert.ToInt32. For example, axis 2, bit 3, HIGH sends "2BK3,1".
            string strValue = bitNumber.ToString(CultureInfo.InvariantCulture) + "," + Convert.ToInt32(bitLevel).ToString(CultureInfo.InvariantCulture);
            string msg = strParams + strCommand + strValue;
            string strRead = string.Empty;
            // The comma inside the sent value does not affect reply parsing; only the first field
            // of the reply is read as the code.
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        // A reply with only a code and no comma, such as "0", fails the two-field
                        // test and becomes the error text.
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                string strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        /// <summary>
        /// This function gets the state of the motor
        /// </summary>
        public int BL_Get(int axisNumber, out bool isEnabled, out string errstring)
        {
            errstring = string.Empty;
            // isEnabled defaults to false, so callers cannot tell a failed call from a disabled
            // state without checking the return code.
            isEnabled = false;
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return FAILURE;
            }
            String strCommand = "BL?";            
            String strParams = axisNumber.ToString(CultureInfo.InvariantCulture);
            String strTerminator = string.Empty;
            // For axis 4 the message is "4BL?".
            String msg = strParams + strCommand + strTerminator;
            String strRead = string.Empty;
            int res = m_socket.DeviceQuery(msg, out strRead);
            if (res == SUCCESS)
            {
                if (strRead.Length > 0)
                {
                    strRead = strRead.Trim();
                    //parsing error code
                    string[] strValues = strRead.Split(',');
                    int length = strValues.Length;
                    Int32 iErr = 0;
                    //error code
                    if (length >= 2)
                    {
                        bool ok = Int32.TryParse(strValues[0], out iErr);
                        if (ok)
                        {
                            if (iErr != 0)
                            {
                                errstring = iErr.ToString();
                            }
                            else
                            {                                
                                int iState ;
                                // The state field is trimmed but not stripped of trailing h or H,
                                // and default integer parsing applies. "0,1" parses, while "0,1.0"
                                // does not.
                                ok = Int32.TryParse(strValues[1].Trim(), out iState);
                                if (ok)
                                {
                                    // Any nonzero state maps to true. For example, "0,0" gives
                                    // false and "0,1" gives true.
                                    isEnabled = Convert.ToBoolean(iState);
                                }
                                else
                                {
                                    // A state that is not an integer leaves isEnabled at false and
                                    // the method returns FAILURE.
                                    errstring = msg + "() has failed: An Error has occurred during " + strValues[1] + " conversion to bool type";
                                }
                            }
                        }
                        else
                        {
                            errstring = msg + "() has failed: An Error has occurred during " + strValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strRead;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, msg, strRead);
                }
            }
            else if (res == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (res == -1)
            {
                // The socket's last error text is used as is. Only when it is empty is the
                // Error_007 resource used in its place.
                String strSystemError = m_socket.GetLastError();
                if (strSystemError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strSystemError;
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return FAILURE;
            return SUCCESS;
        }
        #endregion
    }
}
