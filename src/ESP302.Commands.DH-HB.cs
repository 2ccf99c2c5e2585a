/*
 * Wraps controller commands, each public method sending one command and decoding the reply. A
 * method builds the command from an optional numeric prefix, a mnemonic and an optional parameter,
 * then sends it through m_socket.DeviceQuery. Replies are comma-separated and start with an
 * integer status; 0 means success, and any further fields carry the queried values. The _Get
 * methods preset their out values to MinValue sentinels and overwrite them only when a field
 * parses, while the setters check the status alone. Every method returns 0 when errstring ends
 * empty and -1 otherwise, using the shared m_socket, m_resManager, m_strPrecision and
 * LogResponseError of the partial class.
 */
using System;
using System.Globalization;
using System.Resources;
using Pelrevan.Communication.TCPIP;

namespace CommandInterfaceESP302
{
    public partial class ESP302
    {
        /// <summary>
        /// Sends "&lt;axis&gt;DH?" and reads the float in the second reply field into
        /// positionValue. For axis 1 the command is "1DH?". A reply "0,12.5" splits into
        /// ["0","12.5"], the status 0 passes, positionValue becomes 12.5 and the method returns 0.
        /// On every failure path positionValue keeps float.MinValue and the method returns -1 with
        /// errstring set.
        /// </summary>
        public int DH_Get(int axisNumber, out float positionValue, out string errstring)
        {
            errstring = string.Empty;
            // The float.MinValue sentinel is overwritten only in the one branch where the status
            // is 0 and the value field parses. Callers should therefore test the return code
            // rather than the value.
            positionValue = float.MinValue;

            // The socket guard comes first, so no command text is built and nothing is sent
            // without a socket. The caller gets the Error_001 resource text.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "DH?";
            // The invariant culture keeps the axis prefix as plain digits whatever the machine's
            // culture, so axis 2 always yields "2".
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParameter = string.Empty;
            // With the empty parameter the command is just prefix plus mnemonic, for example
            // "1DH?" for axis 1.
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            // DeviceQuery sends com and fills strResponse. Its return value picks the branch: 0
            // means a reply arrived and is parsed, while -2 and -1 are the two failure paths
            // handled after the parsing block.
            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    // Trimming removes surrounding whitespace such as a trailing line break, so
                    // the last field can be parsed without it.
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    // The reply is split on every comma. A field that itself held a comma would be
                    // cut in two, and this method reads only the first two pieces.
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // The letters h and H are stripped from the end of the value field before
                    // parsing, so a field "12.5h" is read as 12.5.
                    char[] trimChar = { 'h', 'H' };
                    // A reply with fewer than two fields is treated as an error message in its own
                    // right and is copied whole into errstring.
                    if (numberOfResponse >= 2)
                    {
                        // The first field must parse as an integer status. If it does not,
                        // errstring names the command and quotes the offending field.
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                // A non-zero status becomes errstring as its decimal text. For
                                // example, a reply "12,0" gives errstring "12" and a return of -1,
                                // and the value field is not read.
                                errstring = error.ToString();
                            }
                            else
                            {
                                float output;
                                // NumberStyles.Any with the invariant number format accepts '.' as
                                // the decimal point, a leading sign, an exponent such as "1.5E2"
                                // and surrounding blanks. A group separator never shows up here,
                                // because the reply was already split on commas.
                                if (Single.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    positionValue = output;
                                }
                                else
                                {
                                    // The message quotes the untrimmed field, so any trailing
                                    // letter or blank that blocked parsing is visible to the
                                    // caller.
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // For example, a one-field reply "0" becomes errstring "0" and the method
                        // returns -1, even though that text is a zero status.
                        errstring = strResponse;
                    }
                }
                else
                {
                    // An empty reply is handed to LogResponseError, which must set errstring
                    // through its out parameter. It receives the Error_005 key, the command and
                    // the reply.
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                // A return of -2 from DeviceQuery reports the same Error_001 resource text as a
                // missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                // For -1 the socket's own last error message is preferred. The Error_007 resource
                // text is used only when that message is empty.
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            // errstring is the only success signal. Each failure branch above sets it to non-empty
            // text so the caller sees -1, and otherwise the method returns 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sets the value with "&lt;axis&gt;DH&lt;value&gt;" and checks only the reply's status
        /// field. The reply must still have at least two fields. A status of 0 means success and
        /// the second field is ignored.
        /// </summary>
        public int DH(int axisNumber, float positionValue, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "DH";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The value text comes from the shared m_strPrecision format string under the
            // invariant culture, so any decimal separator sent is '.'. Every float setter here
            // formats its value this way.
            string cmdParameter = positionValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            // For axis 1 the parameter follows the mnemonic with no separator, giving "1DH" plus
            // the formatted value.
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // A setter still needs at least two fields, so a bare status reply such as "0"
                    // is returned as the error text.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            // Only a non-zero status counts as a device error here. The second
                            // field is never examined.
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // The trimmed reply is passed on unchanged when it has no comma.
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "&lt;axis&gt;DP?" and reads the float in the second field into desiredPosition,
        /// following the same steps as DH_Get. For axis 3 the command is "3DP?". A reply "0,-4.25"
        /// sets desiredPosition to -4.25 and returns 0.
        /// </summary>
        public int DP_Get(int axisNumber, out float desiredPosition, out string errstring)
        {
            errstring = string.Empty;
            // desiredPosition stays at float.MinValue unless the status is 0 and the value field
            // parses.
            desiredPosition = float.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "DP?";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParameter = string.Empty;
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // Trailing h or H letters are removed from the value field only, never from
                    // the status field.
                    char[] trimChar = { 'h', 'H' };
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                float output;
                                // A value field that is empty after trimming fails to parse and
                                // produces the float conversion message.
                                if (Single.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    desiredPosition = output;
                                }
                                else
                                {
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is returned verbatim as the error text.
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "&lt;axis&gt;DV?" and parses the second reply field as a float into
        /// desiredVelocity. For example, axis 2 sends "2DV?", and a reply "0,100" sets
        /// desiredVelocity to 100.
        /// </summary>
        public int DV_Get(int axisNumber, out float desiredVelocity, out string errstring)
        {
            errstring = string.Empty;
            // The sentinel float.MinValue survives every error path, including a non-zero status.
            desiredVelocity = float.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "DV?";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParameter = string.Empty;
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    char[] trimChar = { 'h', 'H' };
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                float output;
                                // An exponent form such as "1E3" is accepted by NumberStyles.Any
                                // and gives 1000.
                                if (Single.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    desiredVelocity = output;
                                }
                                else
                                {
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    // This branch runs only when the raw reply was empty before trimming.
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "EO?" with no prefix and needs at least three fields: the status, a program-file
        /// field and an integer count. A reply "0,PROG,3" gives programFile "PROG" and
        /// numberOfTimes 3. The file field is used exactly as split, without trimming or removing
        /// quotes.
        /// </summary>
        public int EO_Get(out string programFile, out int numberOfTimes, out string errstring)
        {
            errstring = string.Empty;
            programFile = string.Empty;
            // int.MinValue marks the count as not read, while programFile starts empty.
            numberOfTimes = int.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "EO?";
            string axis = string.Empty;
            string cmdParameter = string.Empty;
            // With both prefix and parameter empty, the command is just "EO?".
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    char[] trimChar = { 'h', 'H' };
                    // Three fields are required, so a two-field reply such as "0,PROG" is copied
                    // whole into errstring.
                    if (numberOfResponse >= 3)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                // programFile receives the second field. It is assigned before
                                // the count is parsed, so it is filled even when that parse fails
                                // and -1 is returned.
                                programFile = substr[1];
                                int output;
                                // Int32.TryParse with NumberStyles.Any accepts "3.0" as 3 but
                                // rejects "3.5", because an integer result allows only a zero
                                // fractional part.
                                if (Int32.TryParse(substr[2].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    numberOfTimes = output;
                                }
                                else
                                {
                                    // When this parse fails the method returns -1, but programFile
                                    // has already been set from the second field.
                                    errstring = com + "() has failed: An Error has occurred during " + substr[2] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Sends "&lt;programNumber&gt;EO&lt;numberOfTimes&gt;", with the program number in the
        /// prefix position where other commands put an axis. Program 3 run twice gives "3EO2". Only
        /// the reply status is checked.
        /// </summary>
        public int EO(int programNumber, int numberOfTimes, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "EO";
            string axis = programNumber.ToString(CultureInfo.InvariantCulture);
            // Both numbers are formatted with the invariant culture, so a negative count is sent
            // with a plain '-' sign.
            string cmdParameter = numberOfTimes.ToString(CultureInfo.InvariantCulture);
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // As with the other setters, a reply must have a second field for a zero
                    // status to count as success.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "&lt;programNumber&gt;EP" with no parameter, for example "5EP" for program 5, and
        /// checks only the status of the reply.
        /// </summary>
        public int EP(int programNumber, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "EP";
            string axis = programNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParameter = string.Empty;
            // The empty parameter leaves nothing after the mnemonic.
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // A reply "0,0" succeeds, while a single "0" is reported as the error text.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        public int EX(int numberOfTimes, string progFileName, string taskName, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "EX";
            string axis = string.Empty;
            // Only surrounding blanks are removed from the names, and inner characters are sent as
            // given inside the quotes.
            string cmdParameter = numberOfTimes.ToString(CultureInfo.InvariantCulture) + ",\"" + progFileName.Trim() + "\",\"" + taskName.Trim() + "\"";
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // The reply is checked for status only. Any task information it carries is not
                    // returned by this setter.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "EX?" and reads a task count from the second field and the running tasks from
        /// the fields after it. A reply of the code and the count alone means no task runs.
        /// </summary>
        public int EX_Get(out int numberOftasks, out string runningTasks, out string errstring)
        {
            // Outputs are preset so that every early return leaves defined values.
            errstring = string.Empty;
            // int.MinValue stays in numberOftasks unless the status is 0 and the count field
            // parses.
            numberOftasks = int.MinValue;
            runningTasks = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "EX?";
            string axis = string.Empty;
            string cmdParameter = string.Empty;
            // The command is exactly "EX?" because prefix and parameter are both empty.
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    char[] trimChar = { 'h', 'H' };
                    // A reply of "0,0" carries the count alone, when no task runs.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                // For example, a reply "0,2,A,B" gives numberOftasks 2 and
                                // runningTasks "A,B". The fields are rejoined with commas as
                                // split, so blanks after a comma are kept.
                                int output;
                                // The count field alone is stripped of trailing h or H before the
                                // integer parse.
                                if (Int32.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    numberOftasks = output;
                                }
                                else
                                {
                                    // A count that fails to parse still leaves runningTasks filled
                                    // from the later fields, and the method returns -1.
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to Int32 type";
                                }
                                // runningTasks receives the fields after the count, "" when
                                // there are none. It is set whether or not the count parsed.
                                runningTasks = string.Join(",", substr, 2, numberOfResponse - 2);
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text, just as in the other
                        // queries.
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "&lt;axis&gt;FE?" and reads the second field as a float into maxFollowingError.
        /// Axis 1 sends "1FE?", and a reply "0,0.5" sets maxFollowingError to 0.5 and returns 0.
        /// </summary>
        public int FE_Get(int axisNumber, out float maxFollowingError, out string errstring)
        {
            errstring = string.Empty;
            // maxFollowingError keeps float.MinValue whenever the method returns -1.
            maxFollowingError = float.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "FE?";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParameter = string.Empty;
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    char[] trimChar = { 'h', 'H' };
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                float output;
                                // The invariant number format means a comma-decimal reply like
                                // "0,5" would already have been split into two fields, not read as
                                // one half.
                                if (Single.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    maxFollowingError = output;
                                }
                                else
                                {
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            // The status field is not stripped of h or H, so "0h" fails here and
                            // is reported as an int conversion error.
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "&lt;axis&gt;FE&lt;value&gt;" with the value formatted through m_strPrecision,
        /// then checks only the status field. A status of 0 with any second field returns 0.
        /// </summary>
        public int FE(int axisNumber, float maxFollowingError, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "FE";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The invariant culture makes the value text independent of the machine's culture
            // settings.
            string cmdParameter = maxFollowingError.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // Fewer than two fields means the whole reply is returned as the error.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "&lt;axis&gt;FP?" and reads the second field as an integer into displayResolution.
        /// For axis 2 the command is "2FP?", and a reply "0,4" sets displayResolution to 4.
        /// </summary>
        public int FP_Get(int axisNumber, out int displayResolution, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue is the not-read marker for this integer output.
            displayResolution = int.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "FP?";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParameter = string.Empty;
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    char[] trimChar = { 'h', 'H' };
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                int output;
                                // NumberStyles.Any lets a field such as "4.0" parse as 4, but
                                // "4.5" fails and yields the Int32 conversion message.
                                if (Int32.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    displayResolution = output;
                                }
                                else
                                {
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // The trimmed single-field reply is returned as errstring.
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "&lt;axis&gt;FP&lt;n&gt;" with the integer written by the invariant culture and no
        /// precision format, so axis 2 with 4 gives "2FP4". Only the reply status is checked.
        /// </summary>
        public int FP(int axisNumber, int displayResolution, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "FP";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The integer is sent without decimals, unlike the float setters that use
            // m_strPrecision.
            string cmdParameter = displayResolution.ToString(CultureInfo.InvariantCulture);
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // A second field is required before the status is trusted.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }
        
        /// <summary>
        /// Sends "&lt;axis&gt;GR?" and parses the second field as a float into reductionRatio. For
        /// example, axis 1 sends "1GR?", and a reply "0,0.25" sets reductionRatio to 0.25.
        /// </summary>
        public int GR_Get(int axisNumber, out float reductionRatio, out string errstring)
        {
            errstring = string.Empty;
            // reductionRatio stays float.MinValue on every path that returns -1.
            reductionRatio = float.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "GR?";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParameter = string.Empty;
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    char[] trimChar = { 'h', 'H' };
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                float output;
                                // A trailing h or H is removed after trimming, so "0.25H" parses
                                // as 0.25.
                                if (Single.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    reductionRatio = output;
                                }
                                else
                                {
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "&lt;axis&gt;GR&lt;value&gt;" with the value formatted through m_strPrecision,
        /// then reports failure only on a non-zero status or a malformed reply.
        /// </summary>
        public int GR(int axisNumber, float reductionRatio, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "GR";
            string axis = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The format string is shared, so changing m_strPrecision changes the digits sent by
            // every float setter in the class.
            string cmdParameter = reductionRatio.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // As in the other setters, the second reply field must be present but is not
                    // read.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "HA?" with no axis prefix and reads the second field as a float into
        /// vectorAccelerationValue. A reply "0,200" sets it to 200 and returns 0.
        /// </summary>
        public int HA_Get(out float vectorAccelerationValue, out string errstring)
        {
            errstring = string.Empty;
            // float.MinValue remains in vectorAccelerationValue unless parsing succeeds.
            vectorAccelerationValue = float.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "HA?";
            string axis = string.Empty;
            string cmdParameter = string.Empty;
            // Without a prefix the command is exactly "HA?".
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    char[] trimChar = { 'h', 'H' };
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                float output;
                                // The same trimming and NumberStyles.Any rules as the other float
                                // queries apply to this field.
                                if (Single.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    vectorAccelerationValue = output;
                                }
                                else
                                {
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "HA&lt;value&gt;" with no prefix and the value formatted through m_strPrecision,
        /// then checks the reply status only.
        /// </summary>
        public int HA(float vectorAccelerationValue, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "HA";
            string axis = string.Empty;
            // The invariant culture guarantees '.' as any decimal separator in the text sent.
            string cmdParameter = vectorAccelerationValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    // A bare one-field reply is returned as the error text, not treated as
                    // success.
                    if (numberOfResponse >= 2)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Sends "HB?" with no prefix and needs at least three fields: the status and two integers,
        /// read into currentElement and totalElements. A reply "0,2,5" gives currentElement 2 and
        /// totalElements 5 and returns 0.
        /// </summary>
        public int HB_Get(out int currentElement, out int totalElements, out string errstring)
        {
            errstring = string.Empty;
            currentElement = int.MinValue;
            // Both outputs start at int.MinValue, and each one is overwritten only by its own
            // successful parse.
            totalElements = int.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmdSuffix = "HB?";
            string axis = string.Empty;
            string cmdParameter = string.Empty;
            string com = axis + cmdSuffix + cmdParameter;
            string strResponse = string.Empty;

            int retResult = m_socket.DeviceQuery(com, out strResponse);

            if (retResult == 0)
            {
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int error = 0;  
                    string[] substr;
                    substr = strResponse.Split(new[] { ',' });
                    int numberOfResponse = substr.Length;
                    char[] trimChar = { 'h', 'H' };
                    // A two-field reply is too short here and becomes errstring.
                    if (numberOfResponse >= 3)
                    {
                        if (Int32.TryParse(substr[0], out error))
                        {
                            if (error != 0)
                            {
                                errstring = error.ToString();
                            }
                            else
                            {
                                int output;
                                // The two integer parses are independent. If this one fails, the
                                // next field is still parsed and totalElements may still be set.
                                if (Int32.TryParse(substr[1].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output))
                                {
                                    currentElement = output;
                                }
                                else
                                {
                                    errstring = com + "() has failed: An Error has occurred during " + substr[1] + " converstion to Int32 type";
                                }
                                int output1;
                                // If both parses fail, this message replaces the earlier one, so
                                // errstring names only the third field.
                                if (Int32.TryParse(substr[2].Trim().TrimEnd(trimChar), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out output1))
                                {
                                    totalElements = output1;
                                }
                                else
                                {
                                    errstring = com + "() has failed: An Error has occurred during " + substr[2] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            // A non-integer status stops both value parses, and both outputs keep
                            // their sentinels.
                            errstring = com + "() has failed: An Error has occurred during " + substr[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = strResponse;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, com, strResponse);
                }
            }
            else if (retResult == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retResult == -1)
            {
                string lastErrMsg = m_socket.GetLastError();
                if (lastErrMsg.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = lastErrMsg;
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }

            return 0;
        }
    }
}
