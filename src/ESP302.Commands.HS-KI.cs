/*
 * Wraps a set of two-letter controller commands as methods that each build a command string, send
 * it through m_socket.DeviceQuery and turn the reply into out values and an error text. Every
 * method follows the same path: it rejects a null socket, joins an optional axis-number prefix,
 * the command letters and an optional formatted value, runs the query, then splits the trimmed
 * reply on commas and reads the first field as a status code. The query variants (the _Get
 * methods, HZ and ID) parse further fields into out parameters, while the setters and plain
 * commands check only the status. All methods share m_socket, m_resManager for message texts and
 * m_strPrecision for number formatting, and they report failure by returning -1 with a nonempty
 * errstring and success by returning 0.
 */
using System;
using System.Text;
using System.Globalization;
using System.Resources;
using Pelrevan.Communication;
using Pelrevan.Communication.TCPIP;

namespace CommandInterfaceESP302
{
    /// <summary>
    /// This class implements the ESP302 motion controller's command inteface library.
    /// </summary>
    public partial class ESP302
    {
        #region Public Methods

        /// <summary>
        /// Get error code
        /// </summary>
        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int HS(out string errstring)
        {
            // errstring starts empty because the check at the end of the method uses emptiness
            // alone to choose between 0 and -1, and every failing branch below writes some text
            // into it.
            errstring = string.Empty;
            // Without a socket there is nothing to query, so the method returns at once with the
            // resource text stored under Error_001, before any command string is built.
            if  (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "HS";

            // Build optional prefix and groupIdentifier
            string groupHeader = string.Empty;
            // HS takes neither an axis prefix nor an argument, so both parts stay empty and the
            // command sent is just "HS".
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // DeviceQuery hands back the reply through its out parameter; the branches below treat
            // 0 as a received reply and give -2 and -1 their own messages.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                // A successful query with an empty reply still counts as a failure, and the
                // message is built by LogResponseError from the Error_005 key.
                if (response.Length > 0)
                {
                    // Trimming removes surrounding whitespace and line endings so that the first
                    // field can parse as an integer; the fields after the split are not trimmed
                    // one by one.
                    response = response.Trim();
                    int intValue = 0;
                    // Replies are comma-separated with the status first, so a reply of "0,5"
                    // splits into the words "0" and "5".
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // At least two fields are required. A reply with no comma at all falls to the
                    // else branch and is returned verbatim as the error text.
                    if (2 <= length)
                    {
                        // words[0] is the controller status: 0 leaves errstring empty, and any
                        // other integer becomes the error text. For example, the reply "12,0"
                        // gives errstring "12" and a return value of -1.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // When the status field is not an integer, the message quotes the
                            // command and the offending field so the caller can see what actually
                            // came back.
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A one-field reply is copied into errstring as it stands, which makes the
                        // method return -1 even though the socket exchange itself succeeded.
                        errstring = response;
                    }
                }
                else
                {
                    // LogResponseError supplies errstring through its out parameter, built from
                    // the Error_005 resource key, the command and the empty response.
                    LogResponseError("Error_005", out errstring,command, response);
                }
            }
            else if (error == -2)
            {
                // A -2 result from DeviceQuery is reported with the same resource message as a
                // missing socket.
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // For -1 the socket's own last-error text is preferred, and the Error_007 resource
                // message is used only when that text is empty.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The return code depends only on errstring. For a reply of "0,0" no branch above
            // writes anything, so the result is 0; any text written anywhere above turns it into
            // -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }



        /// <summary>
        /// Get vector velocity value.
        /// </summary>
        /// <param name="vectorVelocityValue">Velocity (unit/s).</param>
        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int HV_Get(out float vectorVelocityValue, out string errstring)
        {
            // Both out values are assigned first so the method can leave by any path; errstring
            // stays empty unless a step fails.
            errstring = string.Empty;
            // float.MinValue stays in the out value on every failing path, so a reading is stored
            // only when the status is 0 and the second field parses.
            vectorVelocityValue = float.MinValue;

            // As in the other commands, no query is attempted without a socket, and the velocity
            // keeps its float.MinValue.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "HV?";

            // Build optional prefix and groupIdentifier
            string groupHeader = string.Empty;
            // The velocity query has no axis prefix and no argument, so the full command sent is
            // "HV?".
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The query result code decides which of the three outer branches runs; any reply text
            // is examined only when this code is 0.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are needed here because the value itself is read from words[1].
                    // With a single field, words[1] would not exist.
                    if (2 <= length)
                    {
                        // A nonzero status is reported before any attempt to read the value, so
                        // the velocity stays at float.MinValue in that case.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                float floatValue;
                                // The value field is trimmed and any trailing 'h' or 'H'
                                // characters are cut off, then it is parsed with invariant culture
                                // so '.' is the decimal point on any locale. The reply "0,12.5"
                                // yields 12.5, and with NumberStyles.Any "0,1.5e3" yields 1500.
                                if (float.TryParse(words[1].Trim().TrimEnd(buffer), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out floatValue))
                                {
                                    vectorVelocityValue = floatValue;
                                }
                                else
                                {
                                    // A status of 0 with an unparsable value still fails: the
                                    // message quotes the raw second field and the velocity keeps
                                    // float.MinValue.
                                    errstring = command + "() has failed: An Error has occurred during " + words[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            // A status that is not an integer stops parsing before the value is
                            // looked at.
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text directly.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is handed to LogResponseError, which fills errstring from the
                    // Error_005 key.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's last error is used when it has text; an empty one is replaced by
                // the Error_007 resource message.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The result depends only on errstring, so a reply of "0,12.5" returns 0 with the
            // velocity set to 12.5.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// Set vector velocity value.
        /// </summary>
        /// <param name="vectorVelocityValue">Velocity (unit/s)</param>
        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int HV(float vectorVelocityValue, out string errstring)
        {
            // The setter has only the error text as output; it is cleared so the final emptiness
            // check reflects this call alone.
            errstring = string.Empty;
            // A null socket ends the call before the value is formatted or sent.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "HV";

            // Build optional prefix and groupIdentifier
            string groupHeader = string.Empty;
            // The value is formatted with the format string in m_strPrecision and invariant
            // culture, so the command is "HV" directly followed by the number, with '.' as the
            // decimal separator whatever the machine's locale.
            string groupIdentifier = vectorVelocityValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);   // Unit/s

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The controller is still queried for a reply after a set, and that reply tells
            // whether the setting was accepted.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                // A set with an empty reply is reported through LogResponseError just like a
                // failed read.
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // The reply must still have two fields, although only the status in the first
                    // is examined.
                    if (2 <= length)
                    {
                        // Any fields after the status are ignored; only a nonzero or non-integer
                        // status makes the set fail.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is returned as the error text, so the set counts as
                        // failed.
                        errstring = response;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                // A -2 result uses the same resource message as a missing socket.
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's own error text is used when it has one, otherwise the Error_007
                // message.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // A reply of "0,0" leaves errstring empty and the set returns 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// Set stop and motion settling time.
        /// Set stop and motion settling time in ease the axis position is read after the response of the controller to a 'motion done' request
        /// </summary>
        /// <param name="milliSecondsToWaitAfterStop">Waiting time after the stop happens.</param>
        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int HW(float milliSecondsToWaitAfterStop, out string errstring)
        {
            // errstring is cleared so that only failures from this call decide the result.
            errstring = string.Empty;
            // No wait time is sent when there is no socket.
            if  (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "HW";

            // Build optional prefix and groupIdentifier
            string groupHeader = string.Empty;
            // The wait time in milliseconds is formatted with m_strPrecision and invariant culture
            // and appended straight after "HW", with no axis prefix, so a wait of 50 becomes "HW"
            // followed by 50 in that format.
            string groupIdentifier = milliSecondsToWaitAfterStop.ToString(m_strPrecision, CultureInfo.InvariantCulture);    // ms

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply to the set is awaited and checked, so a rejected value appears as a
            // nonzero status in errstring.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two comma-separated fields are expected, and the first one carries the
                    // status.
                    if (2 <= length)
                    {
                        // A status of 0 is success; any other integer is passed back as text, e.g.
                        // "7" for a reply that starts with "7,".
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is passed through as the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported with the Error_005 message built by
                    // LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's text is preferred; an empty one falls back to Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The method returns -1 exactly when one of the branches above left text in errstring.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// Instructs the controller to send a list of all possible errors.
        /// </summary>
        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int HX(out string errstring)
        {
            // As in the other plain commands, the only output is the error text.
            errstring = string.Empty;
            // The method returns before sending when no socket exists.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "HX";

            // Build optional prefix and groupIdentifier
            string groupHeader = string.Empty;
            // "HX" is sent on its own with no prefix or argument.
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply comes back as one string, which is split below only to read its status.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // The same two-field shape is required as for the other commands.
                    if (2 <= length)
                    {
                        // Only words[0] is examined: a 0 status succeeds and a nonzero one becomes
                        // errstring.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is copied into errstring.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is handed to LogResponseError with the Error_005 key.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is used if present; otherwise the Error_007 resource
                // message is used.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // Success means that no branch wrote to errstring.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// Instructs the controller to send the number of axes installed.
        /// </summary>
        /// <param name="numberOfAxes">Number of axes</param>
        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int HZ(out int numberOfAxes, out string errstring)
        {
            // Both outputs are set before the socket check so every exit path has them assigned.
            errstring = string.Empty;
            // int.MinValue marks "no count read" and is replaced only after a 0 status and a
            // parsable second field.
            numberOfAxes = int.MinValue;
            // No query is made without a socket, and the count stays at int.MinValue.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "HZ";

            // Build optional prefix and groupIdentifier
            string groupHeader = string.Empty;
            // The count query "HZ" carries no axis prefix and no argument.
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply from this query is expected to carry the count in its second field.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are required because the count is read from words[1].
                    if (2 <= length)
                    {
                        // A nonzero status is reported before the count is read, so numberOfAxes
                        // keeps int.MinValue.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                int floatValue;
                                // The second field is trimmed, stripped of trailing 'h'/'H' and
                                // parsed as an integer with invariant culture and
                                // NumberStyles.Any. The reply "0,3" gives 3; "0,3.0" also gives 3
                                // because a zero fraction is allowed, while "0,3.5" fails to
                                // parse.
                                if (int.TryParse(words[1].Trim().TrimEnd(buffer), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out floatValue))
                                {
                                    numberOfAxes = floatValue;
                                }
                                else
                                {
                                    // An unparsable count is reported with the raw field quoted,
                                    // and numberOfAxes stays int.MinValue.
                                    errstring = command + "() has failed: An Error has occurred during " + words[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            // A status field that is not an integer stops parsing before the count
                            // is read.
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is used when it has one, otherwise Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The count is meaningful only when this check finds errstring empty and the method
            // returns 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// Instructs the controller to send identification numbers.
        /// </summary>
        /// <param name="axisNumber">Axis number</param>
        /// <param name="stageModel">Number indicating the type of stage.</param>
        /// <param name="serialNumber">Serial number, modified in the factory.</param>
        /// <param name="configurationName">Title name for the operating configuration.</param>
        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int ID(int axisNumber, out string stageModel, out string serialNumber, out string configurationName, out string errstring)
        {
            // All four outputs are set to empty strings before any exit, so a failed call returns
            // empty texts rather than leftovers.
            errstring = string.Empty;
            stageModel = string.Empty;
            serialNumber = string.Empty;
            configurationName = string.Empty;
            // The method returns immediately when there is no socket, with the outputs still
            // empty.
            if  (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "ID";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The axis number, formatted with invariant culture, comes before the letters and
            // nothing follows them, so axis 2 gives the command "2ID".
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply is expected to carry the status followed by the three identification
            // texts.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Four fields are required here: the status and the three identification
                    // texts. A reply such as "0,A,B" has only three fields and is returned whole
                    // as the error text.
                    if (4 <= length)
                    {
                        // A nonzero status leaves all three texts empty and becomes errstring.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                // The three texts are taken exactly as the split produced them,
                                // without per-field trimming, so a space after a comma stays in
                                // the value. Any fields beyond the fourth are ignored.
                                stageModel = words[1];
                                serialNumber = words[2];
                                configurationName = words[3];
                            }
                        }
                        else
                        {
                            // A status that is not an integer is reported with the field quoted.
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with fewer than four fields becomes the error text as it stands.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError with the Error_005 key.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is used when it has one, otherwise the Error_007
                // message.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The three texts are meaningful only when the method returns 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// Get high speed.
        /// </summary>
        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int JH_Get(int axisNumber, out float highSpeedValue, out string errstring)
        {
            // The error text starts empty, and the speed starts at float.MinValue as its "not
            // read" marker.
            errstring = string.Empty;
            // highSpeedValue keeps float.MinValue on every failing path.
            highSpeedValue = float.MinValue;
            // A missing socket ends the call before any command is built.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "JH?";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // This query is per axis: the axis number comes first and the command ends in '?', so
            // axis 1 gives "1JH?".
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply is expected to carry the status and then the speed.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // The speed is read from words[1], so at least two fields are needed.
                    if (2 <= length)
                    {
                        // The status must be an integer, and only 0 lets the value be parsed.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                float floatValue;
                                // The speed field goes through the same trim, 'h'/'H' removal and
                                // invariant parse, so the reply "0,250" sets highSpeedValue to
                                // 250.
                                if (float.TryParse(words[1].Trim().TrimEnd(buffer), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out floatValue))
                                {
                                    highSpeedValue = floatValue;
                                }
                                else
                                {
                                    // A status of 0 with an unreadable value still fails, and the
                                    // message quotes that field.
                                    errstring = command + "() has failed: An Error has occurred during " + words[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported with the Error_005 message.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's own error text is preferred; an empty one falls back to Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // A parsed speed is returned together with 0 only when no branch wrote to errstring.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Sets the speed on one axis by sending the axis number, "JH" and the formatted value,
        /// e.g. axis 3 gives "3JH" followed by the number, and reports success only when the
        /// reply's first field is 0.
        /// </summary>
        public int JH(int axisNumber, float highSpeedValue, out string errstring)
        {
            // Only the error text is returned, and it starts empty for the final check.
            errstring = string.Empty;
            // A missing socket is reported with Error_001 before anything is sent.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "JH";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The speed is formatted with m_strPrecision and invariant culture, so the decimal
            // separator is always '.'.
            string groupIdentifier = highSpeedValue.ToString(m_strPrecision, CultureInfo.InvariantCulture); // Unit/s

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The setter waits for a reply and judges success from it.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are required even though only the status is read.
                    if (2 <= length)
                    {
                        // A nonzero status, such as the reply "5,0", becomes the error text "5".
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // A status that is not an integer is quoted in the message together
                            // with the command.
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is passed back as the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is used if it has any; otherwise the Error_007 resource
                // message is used.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The method returns -1 when any branch wrote text, and 0 otherwise.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }



        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int JK_Get(int axisNumber, out float jerkValue, out string errstring)
        {
            // The error text starts empty for the final check.
            errstring = string.Empty;
            // jerkValue holds float.MinValue until a 0 status and a parsable second field replace
            // it.
            jerkValue = float.MinValue;
            // No query is sent without a socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "JK?";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // Axis prefix plus "JK?" with no argument, e.g. "2JK?" for axis 2.
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply should carry the status followed by the jerk value.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // A second field must exist because the value is read from words[1].
                    if (2 <= length)
                    {
                        // A nonzero status is reported as text, and the jerk value is then not
                        // read.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                float floatValue;
                                // The value is trimmed, stripped of trailing 'h'/'H' and parsed
                                // with invariant culture and NumberStyles.Any, so a reply of
                                // "0,2e4" gives 20000.
                                if (float.TryParse(words[1].Trim().TrimEnd(buffer), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out floatValue))
                                {
                                    jerkValue = floatValue;
                                }
                                else
                                {
                                    // An unparsable value leaves jerkValue at float.MinValue and
                                    // quotes the raw field.
                                    errstring = command + "() has failed: An Error has occurred during " + words[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            // A status that is not an integer is quoted in the message.
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's text is preferred, with Error_007 as the fallback.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The jerk value is valid only when the method returns 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }



        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int JW_Get(int axisNumber, out float lowSpeedValue, out string errstring)
        {
            // The error text starts empty for the final check.
            errstring = string.Empty;
            // lowSpeedValue keeps float.MinValue unless the read succeeds.
            lowSpeedValue = float.MinValue;
            // A missing socket ends the call with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "JW?";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The per-axis query "JW?" takes the axis number as prefix, e.g. "1JW?".
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply should carry the status and then the low speed.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are needed because the value is read from words[1].
                    if (2 <= length)
                    {
                        // Only a status of 0 leads on to parsing the speed.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                float floatValue;
                                // The value is parsed after trimming and removing trailing
                                // 'h'/'H', using invariant culture, so "0,12.5" gives 12.5.
                                if (float.TryParse(words[1].Trim().TrimEnd(buffer), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out floatValue))
                                {
                                    lowSpeedValue = floatValue;
                                }
                                else
                                {
                                    // A 0 status with an unreadable value still fails, and the
                                    // message quotes that field.
                                    errstring = command + "() has failed: An Error has occurred during " + words[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported with the Error_005 message.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is used when present, otherwise Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The method returns 0 with the speed set only when errstring stayed empty.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        /// <param name="errstring">Error string.</param>
        /// <returns>Error code.</returns>
        public int JW(int axisNumber, float lowSpeedValue, out string errstring)
        {
            // Only the error text is output, and it is cleared first.
            errstring = string.Empty;
            // Nothing is sent without a socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "JW";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The low speed is appended after "JW" using m_strPrecision and invariant culture,
            // giving for axis 2 the text "2JW" followed by the number.
            string groupIdentifier = lowSpeedValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply to the set is awaited and checked for its status.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // The same two-field shape is required as for the other setters.
                    if (2 <= length)
                    {
                        // Only the status decides the outcome; any later fields are not read.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is copied into errstring.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is used if present, otherwise Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The set counts as successful only when errstring is still empty here.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        /// <param name="errstring">Error string</param>
        /// <returns>Error code.</returns>
        public int KD_Get(int axisNumber, out float derivativeGainFactor, out string errstring)
        {
            // The error text starts empty for the final check.
            errstring = string.Empty;
            // derivativeGainFactor stays float.MinValue on every failing path.
            derivativeGainFactor = float.MinValue;
            // A null socket stops the call with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "KD?";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The per-axis query "KD?" has no argument, e.g. "3KD?" for axis 3.
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply should carry the status followed by the gain.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // The gain is read from words[1], so two fields are required.
                    if (2 <= length)
                    {
                        // A nonzero status is passed back as text without reading the gain.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                float floatValue;
                                // The gain is trimmed, stripped of trailing 'h'/'H' and parsed
                                // invariantly; "0,0.05" gives 0.05.
                                if (float.TryParse(words[1].Trim().TrimEnd(buffer), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out floatValue))
                                {
                                    derivativeGainFactor = floatValue;
                                }
                                else
                                {
                                    // An unreadable gain is reported with the raw field quoted.
                                    errstring = command + "() has failed: An Error has occurred during " + words[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is preferred; an empty one falls back to Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The gain is valid only when the method returns 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <param name="errstring">Error string</param>
        /// <returns>Error code.</returns>
        public int KD(int axisNumber, float derivativeGainFactor, out string errstring)
        {
            // The error text is cleared before the checks.
            errstring = string.Empty;
            // Nothing is sent without a socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "KD";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The gain is formatted with m_strPrecision and invariant culture and placed after the
            // axis number and "KD", so the decimal point is always '.'.
            string groupIdentifier = derivativeGainFactor.ToString(m_strPrecision, CultureInfo.InvariantCulture);

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are expected, and only the first one is examined.
                    if (2 <= length)
                    {
                        // A nonzero status rejects the set, and its number becomes the error text.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is passed back as the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported with the Error_005 message.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // An empty errstring here means the set succeeded.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <param name="errstring">Error string</param>
        /// <returns>Error code.</returns>
        public int KF_Get(int axisNumber, out float derivativeCutOffFrequency, out string errstring)
        {
            // The error text starts empty for the final check.
            errstring = string.Empty;
            // derivativeCutOffFrequency keeps float.MinValue unless a 0 status and a valid number
            // arrive.
            derivativeCutOffFrequency = float.MinValue;
            // A null socket stops the call with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "KF?";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The per-axis query "KF?", e.g. "1KF?" for axis 1.
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply should carry the status and then the frequency.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are required because the value is read from words[1].
                    if (2 <= length)
                    {
                        // Only a status of 0 leads on to reading the frequency.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                float floatValue;
                                // The frequency field is trimmed, stripped of trailing 'h'/'H' and
                                // parsed with invariant culture; "0,500" gives 500.
                                if (float.TryParse(words[1].Trim().TrimEnd(buffer), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out floatValue))
                                {
                                    derivativeCutOffFrequency = floatValue;
                                }
                                else
                                {
                                    // An unreadable frequency is reported with the raw field
                                    // quoted, and the out value stays float.MinValue.
                                    errstring = command + "() has failed: An Error has occurred during " + words[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is used if present, otherwise Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The frequency is valid only when this check finds no error text.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <param name="errstring">Error string</param>
        /// <returns>Error code.</returns>
        public int KF(int axisNumber, float derivativeCutOffFrequency, out string errstring)
        {
            // The error text is cleared before the checks.
            errstring = string.Empty;
            // A null socket ends the call with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "KF";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The frequency is formatted with m_strPrecision and invariant culture after the axis
            // number and "KF".
            string groupIdentifier = derivativeCutOffFrequency.ToString(m_strPrecision, CultureInfo.InvariantCulture);

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are expected, and only the status in words[0] is checked.
                    if (2 <= length)
                    {
                        // A nonzero status is returned as text, and the set counts as failed.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply becomes the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The set returns 0 only when no branch wrote to errstring.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        /// <param name="errstring">Error string</param>
        /// <returns>Error code.</returns>
        public int KI_Get(int axisNumber, out float integralGainFactor, out string errstring)
        {
            // The error text starts empty for the final check.
            errstring = string.Empty;
            // integralGainFactor stays at float.MinValue on every failing path.
            integralGainFactor = float.MinValue;
            // A null socket ends the call with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "KI?";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The per-axis query "KI?" has no argument, e.g. "2KI?".
            string groupIdentifier = string.Empty;

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            // The reply should carry the status followed by the gain.
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are required because the gain is read from words[1].
                    if (2 <= length)
                    {
                        // A nonzero status is passed back as text without reading the gain.
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                            else
                            {
                                float floatValue;
                                // The gain is trimmed, stripped of trailing 'h'/'H' and parsed
                                // with invariant culture and NumberStyles.Any, so "0,1E-3" gives
                                // 0.001.
                                if (float.TryParse(words[1].Trim().TrimEnd(buffer), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out floatValue))
                                {
                                    integralGainFactor = floatValue;
                                }
                                else
                                {
                                    // An unreadable gain is reported with the raw field quoted.
                                    errstring = command + "() has failed: An Error has occurred during " + words[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is preferred; an empty one falls back to Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The gain is meaningful only when the method returns 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }


        /// <param name="errstring">Error string</param>
        /// <returns>Error code.</returns>
        public int KI(int axisNumber, float integralGainFactor, out string errstring)
        {
            // The error text is cleared before the checks.
            errstring = string.Empty;
            // Nothing is sent when there is no socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // Build command header
            string commandHeader = "KI";

            // Build optional prefix and groupIdentifier
            string groupHeader = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The gain is formatted with m_strPrecision and invariant culture after the axis
            // number and "KI", so for axis 1 the command starts "1KI".
            string groupIdentifier = integralGainFactor.ToString(m_strPrecision, CultureInfo.InvariantCulture);

            // Condition the command
            string command = groupHeader + commandHeader + groupIdentifier;
            string response = string.Empty;
            int error = m_socket.DeviceQuery(command, out response);
            if (0 == error)
            {
                if (response.Length > 0)
                {
                    response = response.Trim();
                    int intValue = 0;
                    string[] words = response.Split(new char[] { ',' });
                    int length = words.Length;
                    char[] buffer = { 'h', 'H' };
                    // Two fields are expected, and only the first one is examined.
                    if (2 <= length)
                    {
                        // A nonzero status such as "9" in the reply "9,0" becomes the error text
                        // "9".
                        if (int.TryParse(words[0], out intValue))
                        {
                            if (intValue != 0)
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            errstring = command + "() has failed: An Error has occurred during " + words[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is passed back as the error text.
                        errstring = response;
                    }
                }
                else
                {
                    // An empty reply is reported with the Error_005 message.
                    LogResponseError("Error_005", out errstring, command, response);
                }
            }
            else if (error == -2)
            {
                errstring = m_resManager.GetString("Error_001");    // error_001 string stored in the resource manager
            }
            else if (error == -1)
            {
                // The socket's error text is used if present, otherwise Error_007.
                string socketError = m_socket.GetLastError();
                if (socketError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = socketError;
                }
            }

            // The method returns -1 when any branch above wrote text into errstring.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            // Reaching this line means the status was 0 and no transport error was recorded.
            return 0;
        }

        #endregion
    }
}
