/*
 * Exposes ESP302 controller commands for encoder resolution, error reporting, position, status,
 * velocity, digital output bits and version as methods of a partial class. The methods share the
 * m_socket connection, the m_resManager message table and the m_strPrecision number format. Every
 * method builds a request from an optional axis or bit number, a mnemonic and an optional value,
 * and sends it with m_socket.DeviceQuery. It then reads the comma-separated reply, whose first
 * field is a status code. Data leaves through out parameters that start at sentinel values, and
 * failures leave as errstring text; a call returns -1 when that text is non-empty and 0 otherwise.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Globalization;
using System.Resources;
using Pelrevan.Communication.TCPIP;

namespace CommandInterfaceESP302
{
    /// <summary>
    /// A complete NET wrapper for the Pelrevan ESP302 Motion Controller/Driver.
    /// This object wraps all commands and queries available to the instrument 
    /// giving the user a straight forward interface to the command set.
    /// All public methods map directly to an ESP302 instrument command.
    /// </summary>
    public partial class ESP302
    {
        #region Interface Methods

        /// <summary>
        /// Get the encoder resolution
        /// </summary>
        /// <param name="axisNumber"></param>
        /// <param name="encoderResolution"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 SU_Get(int axisNumber, out Single encoderResolution, out String errstring)
        {
            // Every out parameter is assigned before anything else because C# requires it on all
            // return paths, including the early return when there is no connection. errstring must
            // start empty because the final check treats any text in it as failure.
            errstring = String.Empty;
            // Single.MinValue is the sentinel left in encoderResolution whenever the reply is
            // missing, malformed or carries a nonzero status. A caller must test the return code
            // before trusting the value.
            encoderResolution = Single.MinValue;

            ///<remarks>
            ///ESP302 Use Example: 1SU?
            ///ESP302 Response Example (if successful): 0,value
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                // With no connection object there is nothing to send, so the Error_001 resource
                // text is reported and the method returns -1 at once without reaching DeviceQuery.
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            String commandString = "SU?";
            // Formatting with the invariant culture keeps the axis prefix as plain digits whatever
            // the thread culture is; for axis 1 the request becomes "1SU?".
            String axisNumberString = axisNumber.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            // Requests are always laid out as axis prefix, then mnemonic, then parameter, with no
            // separators. A query passes an empty parameter, so the text ends at the question
            // mark.
            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            // DeviceQuery sends the request and hands the reply back through receivedString. Its
            // return code picks the branch below: 0 means an exchange took place, while -2 and -1
            // are turned into connection error texts.
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                // A zero-length reply after a successful exchange is not parsed; it goes to the
                // Error_005 branch further down.
                if (receivedString.Length > 0)
                {
                    // Trimming strips surrounding whitespace and line terminators, so the first
                    // field parses as a bare integer and the last field carries no trailing
                    // newline.
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    // A reply such as "0,2.5" splits into "0" and "2.5": the first field is the
                    // controller status and the second is the requested value.
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    // Trailing h or H letters are removed from the value field before numeric
                    // parsing, so a field such as "2.5h" still yields 2.5.
                    Char[] charsToTrim = { 'h', 'H' };
                    // Fewer than two fields means the reply held no comma at all. In that case the
                    // raw trimmed reply is passed to the caller unchanged as the error text.
                    if (valuesCount >= 2)
                    {
                        // A status field that is not an integer is never treated as success; it
                        // produces the int conversion message in the else branch instead.
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                // A nonzero status becomes the error text as its decimal digits,
                                // so a status of 13 gives "13". The value field is then not parsed
                                // and encoderResolution keeps its sentinel.
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                Single paramValue;
                                // NumberStyles.Any with invariant format info accepts a sign, an
                                // exponent and surrounding spaces, and it needs a period as the
                                // decimal separator. "2.5" parses to 2.5f, while "2,5" could never
                                // arrive here because commas already split the reply.
                                if (Single.TryParse(receivedFields[1].Trim().TrimEnd(charsToTrim),
                                    NumberStyles.Any, NumberFormatInfo.InvariantInfo, out paramValue))
                                {
                                    encoderResolution = paramValue;
                                }
                                else
                                {
                                    // The message starts with the request text followed by "()",
                                    // so a failure on axis 1 reads "1SU?() has failed: ..." and
                                    // shows which command and axis produced the bad field.
                                    errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // LogResponseError receives the Error_005 key, the request and the empty
                    // reply, and it is that call which fills errstring on this path.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                // A -2 result from DeviceQuery is reported with the same Error_001 text used when
                // there is no connection object.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                // For -1 the socket's own last error text is preferred. Only when that text is
                // empty does the generic Error_007 text stand in, so errstring always carries
                // something on this path.
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Success depends only on whether errstring holds text. Each failure branch above
            // fills it, and a clean parse leaves it empty, which gives 0.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set the encoder resolution
        /// </summary>
        /// <param name="axisNumber"></param>
        /// <param name="encoderResolution"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 SU(int axisNumber, Single encoderResolution, out String errstring)
        {
            // A set command returns no data, so errstring is the only out parameter to initialise;
            // the closing check relies on it starting empty.
            errstring = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: 1SUvalue
            ///ESP302 Response Example (if successful): 0,
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                // The early return happens before any formatting, so a missing connection never
                // touches encoderResolution or m_strPrecision.
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            String commandString = "SU";
            String axisNumberString = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The resolution is formatted with the format string held in m_strPrecision and the
            // invariant culture, so the decimal separator is always a period. With a format such
            // as "F3", axis 1 and 2.5 would give the request "1SU2.500".
            String encoderResolutionString = encoderResolution.ToString(m_strPrecision, CultureInfo.InvariantCulture);

            // The mnemonic and the number run together with no separator, so the controller
            // receives axis, command and value as one token.
            String toSendString = axisNumberString + commandString + encoderResolutionString;
            String receivedString = String.Empty;
            // Setters use the same DeviceQuery round trip as queries, because the controller
            // answers a set command with a status reply that must be read back.
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    // A successful set answers "0,", which splits into "0" and an empty string.
                    // That is still two fields, so the count check below passes.
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // A bare reply without a comma, such as "7", gives one field and is copied
                    // unchanged into errstring by the else branch.
                    if (valuesCount >= 2)
                    {
                        
                        // Only the status field matters for a set command; whatever follows the
                        // first comma is ignored.
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                // The nonzero status digits become the error text, so the caller
                                // sees the controller's code and not a resource message.
                                errstring = errorCodeReturn.ToString();
                            }
                        }
                        else
                        {
                            // A status field that does not parse leaves the result unknown, so the
                            // message quotes both the request, such as "1SU2.500", and the
                            // offending field.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply to a set command is reported through LogResponseError with
                    // the Error_005 key, in the same way as for the queries.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                // GetLastError is read right after the failed exchange so that the socket's
                // description of the failure reaches the caller.
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns -1 when any branch wrote error text and 0 otherwise; no value is returned
            // for a setter.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the error or warning reported by the last command
        /// </summary>
        /// <param name="errorCodeESP"></param>
        /// <param name="timeStamp"></param>
        /// <param name="errorMessage"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TB_Get(out Int32 errorCodeESP, out Int32 timeStamp, out String errorMessage, out String errstring)
        {
            // All four out parameters are assigned at entry so that the early return and every
            // failure branch leave them defined.
            errstring = String.Empty;
            // Int32.MinValue in errorCodeESP and timeStamp signals that no value was parsed, and
            // errorMessage stays empty in that case.
            errorCodeESP = Int32.MinValue;
            timeStamp = Int32.MinValue;
            errorMessage = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: TB?
            ///ESP302 Response Example (if successful): 0,value,value,value
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // This query takes no axis, so the axis and parameter strings are both empty and the
            // request is exactly "TB?".
            String commandString = "TB?";
            String axisNumberString = String.Empty;
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            // The round trip is the same as for the other queries; only the field count and field
            // types differ below.
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    // A successful reply such as "0,5,120,text" splits into status, error code,
                    // time stamp and message.
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // At least four fields are required here, not two. A shorter reply such as
                    // "0,5" falls to the else branch and is returned whole as the error text.
                    if (valuesCount >= 4)
                    {
                        
                        // The status check runs before the numeric fields are read, so a nonzero
                        // status leaves errorCodeESP and timeStamp at their sentinels.
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                Int32 paramValue;
                                // With NumberStyles.Any, Int32.TryParse also accepts a decimal
                                // point followed only by zeros. "5.0" parses to 5, but "5.5" fails
                                // and produces the conversion message.
                                if (Int32.TryParse(receivedFields[1].Trim().TrimEnd(charsToTrim),
                                    NumberStyles.Any, NumberFormatInfo.InvariantInfo, out paramValue))
                                {
                                    errorCodeESP = paramValue;
                                }
                                else
                                {
                                    // This message is written but parsing carries on with the time
                                    // stamp instead of returning, so both fields are always tried.
                                    errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[1] + " converstion to Int32 type";
                                }
                                Int32 timeStampValue;
                                // The time stamp is parsed independently of the error code, so one
                                // can succeed while the other fails. If both fail, the time stamp
                                // message is the one left in errstring because it is assigned
                                // last.
                                if (Int32.TryParse(receivedFields[2].Trim().TrimEnd(charsToTrim),
                                    NumberStyles.Any, NumberFormatInfo.InvariantInfo, out timeStampValue))
                                {
                                    timeStamp = timeStampValue;
                                }
                                else
                                {
                                    errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[2] + " converstion to Int32 type";
                                }
                                // errorMessage receives the whole trimmed reply, status and
                                // numeric fields included, not only the fourth field. For
                                // "0,5,120,text" it is that entire string, and it is set even when
                                // one of the numeric parses above failed.
                                errorMessage = receivedString;
                            }
                        }
                        else
                        {
                            // An unparsable status skips all field extraction, so errorCodeESP,
                            // timeStamp and errorMessage keep their entry values.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // LogResponseError supplies the error text when the controller sent nothing
                    // back.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // A numeric parse failure in the success branch still ends in -1 here, because it left
            // text in errstring even though the status was 0.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the error description for a given error code from the controller
        /// </summary>
        /// <param name="errorCodeESP"></param>
        /// <param name="errorMessage"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TB(Int32 errorCodeESP, out String errorMessage, out String errstring)
        {
            // errorMessage starts empty and stays empty on every failure path; only a zero status
            // fills it.
            errstring = String.Empty;
            errorMessage = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: TBvalue
            ///ESP302 Response Example (if successful): 0,error_message
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // The code to describe is sent as the command parameter with no axis prefix, so an
            // errorCodeESP of 5 gives the request "TB5".
            String commandString = "TB";
            String axisNumberString = String.Empty;
            // Invariant formatting keeps a negative code as a plain leading minus sign, for
            // example "TB-5".
            String errorCodeESPString = errorCodeESP.ToString(CultureInfo.InvariantCulture);

            String toSendString = axisNumberString + commandString + errorCodeESPString;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // A described error comes back as status plus text, so two fields is the
                    // minimum accepted.
                    if (valuesCount >= 2)
                    {
                        
                        // Only the first field is parsed as a number; the description after the
                        // comma is kept as text.
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                // The whole trimmed reply is stored, status prefix included, so
                                // "0,text" reaches the caller as "0,text". Keeping the whole
                                // string also keeps any commas that appear inside the description.
                                errorMessage = receivedString;
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text and errorMessage
                        // stays empty.
                        errstring = receivedString;
                    }
                }
                else
                {
                    // Uses the Error_005 key for an empty reply, like every method here.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Success is reported only when the status parsed to zero and no other branch wrote
            // error text.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the error status of the controller
        /// </summary>
        /// <param name="errorCodeESP"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TE_Get(out Int32 errorCodeESP, out String errstring)
        {
            // errorCodeESP starts at Int32.MinValue so that a failed call cannot be mistaken for a
            // reported code of 0.
            errstring = String.Empty;
            errorCodeESP = Int32.MinValue;

            ///<remarks>
            ///ESP302 Use Example: TE?
            ///ESP302 Response Example (if successful): 0,value
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // The error status query has no axis prefix, so the request is exactly "TE?".
            String commandString = "TE?";
            String axisNumberString = String.Empty;
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // The expected reply carries the status and one integer, as in "0,5", so two
                    // fields suffice.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                Int32 paramValue;
                                // The code field is trimmed of whitespace and trailing h or H and
                                // then parsed as an integer; "5" gives 5, while text such as "abc"
                                // fails and fills errstring.
                                if (Int32.TryParse(receivedFields[1].Trim().TrimEnd(charsToTrim),
                                    NumberStyles.Any, NumberFormatInfo.InvariantInfo, out paramValue))
                                {
                                    // Only a zero status and a clean parse reach this assignment,
                                    // so errorCodeESP holds a controller value exactly when the
                                    // method returns 0.
                                    errorCodeESP = paramValue;
                                }
                                else
                                {
                                    errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            // This message cites the request and the raw status field so the
                            // caller can see what the controller actually sent.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply is handed to LogResponseError together with the request
                    // "TE?".
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Reset the controller error status. If parameter is provided, returns a description of the returned error code.
        /// </summary>
        /// <param name="queryType"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TE(int queryType, out String errstring)
        {
            // This command returns nothing but a status, so errstring is its only output.
            errstring = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: TEvalue
            ///ESP302 Response Example (if successful): 0,
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            String commandString = "TE";
            String axisNumberString = String.Empty;
            // queryType is appended as the parameter after the mnemonic, so 0 gives the request
            // "TE0". No axis prefix is sent.
            String queryTypeString = queryType.ToString(CultureInfo.InvariantCulture);

            String toSendString = axisNumberString + commandString + queryTypeString;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // Reply content after the status is not kept; only the first field decides the
                    // outcome.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                // A nonzero status is returned as its digits in errstring, with no
                                // lookup of a description.
                                errstring = errorCodeReturn.ToString();
                            }
                        }
                        else
                        {
                            // Reached when the first field is not an integer; the reply is then
                            // treated as a failure even though the exchange itself worked.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // LogResponseError with Error_005 covers an empty reply to "TE" plus its
                    // parameter.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns -1 on any recorded error text and 0 when the status was zero.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns actual position
        /// </summary>
        /// <param name="axisNumber"></param>
        /// <param name="currentPosition"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TP(int axisNumber, out Single currentPosition, out String errstring)
        {
            errstring = String.Empty;
            // currentPosition keeps Single.MinValue unless the status is zero and the position
            // field parses.
            currentPosition = Single.MinValue;

            ///<remarks>
            ///ESP302 Use Example: 1TP
            ///ESP302 Response Example (if successful): 0,value
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // The mnemonic carries no question mark, yet the method still reads a value from the
            // reply; axis 1 gives the request "1TP".
            String commandString = "TP";
            String axisNumberString = axisNumber.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            // The reply is expected as status then position, for example "0,12.75".
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    Char[] charsToTrim = { 'h', 'H' };
                    // A reply missing the comma is returned as error text and no position is read.
                    if (valuesCount >= 2)
                    {
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                Single paramValue;
                                // The position field passes through the same whitespace and h
                                // trimming as the other numeric fields and is parsed with
                                // invariant rules; "12.75" yields 12.75f and "-3E-2" yields
                                // -0.03f.
                                if (Single.TryParse(receivedFields[1].Trim().TrimEnd(charsToTrim),
                                    NumberStyles.Any, NumberFormatInfo.InvariantInfo, out paramValue))
                                {
                                    currentPosition = paramValue;
                                }
                                else
                                {
                                    // Reports the raw position field when it cannot be read as a
                                    // float.
                                    errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // Empty replies to the position query are reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // A returned 0 guarantees that currentPosition came from the controller in this call.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the instrument's states for all axes or for a list off axis
        /// </summary>
        /// <param name="axisNumberOrZeroForAll"></param>
        /// <param name="statusData"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TS(int axisNumberOrZeroForAll, out String statusData, out String errstring)
        {
            errstring = String.Empty;
            // statusData stays empty unless the controller reported a zero status.
            statusData = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: 0TS
            ///ESP302 Response Example (if successful): 0,data
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // The caller's number is sent unchecked as the prefix, so 0 gives the request "0TS"
            // and any other value is passed through as given.
            String commandString = "TS";
            // Invariant formatting keeps the prefix as plain digits, for example "0" or "2".
            String axisNumberString = axisNumberOrZeroForAll.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // Status data of any length is accepted once there are at least two fields;
                    // extra commas inside the data only add fields and do not cause a rejection.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                // The full trimmed reply, status prefix included, is handed back
                                // so that no status data is lost to the comma split; a reply of
                                // "0,data" is returned as "0,data".
                                statusData = receivedString;
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Without a comma the reply cannot hold status plus data, so it is
                        // returned as the error text.
                        errstring = receivedString;
                    }
                }
                else
                {
                    // LogResponseError with Error_005 handles a zero-length reply.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns 0 only when statusData was filled from a zero-status reply.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the instrument status bytes for an axis
        /// </summary>
        /// <param name="axisNumber"></param>
        /// <param name="twoStatusBytes"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TS1(int axisNumber, out String twoStatusBytes, out String errstring)
        {
            errstring = String.Empty;
            // twoStatusBytes starts empty and is filled only on a zero status.
            twoStatusBytes = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: 1TS1
            ///ESP302 Response Example (if successful): 0,two status bytes
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // The mnemonic itself ends in a digit and the axis goes before it, so axis 1 gives
            // "1TS1" and axis 2 gives "2TS1".
            String commandString = "TS1";
            String axisNumberString = axisNumber.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // Two fields are enough: the status and the byte text.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                // The complete reply, status included, is returned as text; the
                                // bytes are not converted to numbers here, so any decoding is left
                                // to the caller.
                                twoStatusBytes = receivedString;
                            }
                        }
                        else
                        {
                            // An unparsable status produces the int conversion message, and
                            // twoStatusBytes stays empty.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply to the status bytes query is reported through
                    // LogResponseError.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns -1 if any text reached errstring above, 0 otherwise.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Retrieve the current velocity
        /// </summary>
        /// <param name="axisNumber"></param>
        /// <param name="currentVelocity"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TV(int axisNumber, out Single currentVelocity, out String errstring)
        {
            errstring = String.Empty;
            // currentVelocity keeps Single.MinValue on every failure path, the same convention as
            // the position query.
            currentVelocity = Single.MinValue;

            ///<remarks>
            ///ESP302 Use Example: 1TV
            ///ESP302 Response Example (if successful): 0,value
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // Like the position query, this mnemonic has no question mark; axis 2 gives the
            // request "2TV".
            String commandString = "TV";
            String axisNumberString = axisNumber.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    // Trailing h or H is stripped from the value field before it is parsed as a
                    // float.
                    Char[] charsToTrim = { 'h', 'H' };
                    if (valuesCount >= 2)
                    {
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                Single paramValue;
                                // The velocity is parsed with invariant rules, so "1.5" gives 1.5f
                                // whatever the local decimal separator is.
                                if (Single.TryParse(receivedFields[1].Trim().TrimEnd(charsToTrim),
                                    NumberStyles.Any, NumberFormatInfo.InvariantInfo, out paramValue))
                                {
                                    currentVelocity = paramValue;
                                }
                                else
                                {
                                    // Quotes the unparsable velocity field and the request that
                                    // produced it.
                                    errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply goes to LogResponseError with the Error_005 key.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // The return value is the only reliable success signal, since currentVelocity may
            // still hold its sentinel.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the instrument status byte
        /// </summary>
        /// <param name="oneStatusByte"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TX(out String oneStatusByte, out String errstring)
        {
            errstring = String.Empty;
            // oneStatusByte stays empty unless a zero-status reply arrives.
            oneStatusByte = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: TX
            ///ESP302 Response Example (if successful): 0,
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // This status query takes no axis and no parameter, so the request is exactly "TX".
            String commandString = "TX";
            String axisNumberString = String.Empty;
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // At least a status and one more field are required before the reply is
                    // accepted.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                // The whole trimmed reply is passed back as text, with the leading
                                // status field still in it.
                                oneStatusByte = receivedString;
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply that has no comma is reported as the error text instead of being
                        // returned as status.
                        errstring = receivedString;
                    }
                }
                else
                {
                    // LogResponseError fills errstring for an empty reply to "TX".
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns 0 only when oneStatusByte was filled.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the instrument controller status byte
        /// </summary>
        /// <param name="threeStatusByte"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 TX1(out String threeStatusByte, out String errstring)
        {
            errstring = String.Empty;
            // threeStatusByte starts empty and is set only after a zero status.
            threeStatusByte = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: TX1
            ///ESP302 Response Example (if successful): 0,three status bytes
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // Like the TX query, this request carries no axis prefix and is exactly "TX1".
            String commandString = "TX1";
            String axisNumberString = String.Empty;
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // Two fields are the minimum; any commas within the returned bytes only add
                    // fields.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                // The full reply, status included, is stored as text, with no
                                // conversion of the bytes.
                                threeStatusByte = receivedString;
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply is passed to LogResponseError together with the request.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns -1 when errstring holds text and 0 otherwise.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Unfault the ESP stage
        /// </summary>
        /// <param name="axisNumber"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 UF(int axisNumber, out String errstring)
        {
            // Only errstring is output; the command changes controller state and returns no data.
            errstring = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: 1UF
            ///ESP302 Response Example (if successful): 0,
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            String commandString = "UF";
            // The axis number is the only argument and is sent as the prefix, so axis 1 gives
            // "1UF".
            String axisNumberString = axisNumber.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // The expected reply "0," still splits into two fields, so a bare success
                    // passes the count check.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                // A nonzero status comes back as its digits in errstring.
                                errstring = errorCodeReturn.ToString();
                            }
                        }
                        else
                        {
                            // The request text appears in the message, such as "1UF()", so the
                            // caller can tell which axis was affected.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns 0 when the controller answered with a zero status.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set the bit of the digital input/output line to high level TTL (3,5V)
        /// </summary>
        /// <param name="digitalIOBitNumber"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 UH(int digitalIOBitNumber, out String errstring)
        {
            // Only errstring is produced; the command reports success or failure only.
            errstring = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: 1UH
            ///ESP302 Response Example (if successful): 0,
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            String commandString = "UH";
            // The bit number goes where other commands put the axis, in front of the mnemonic, so
            // bit 3 gives the request "3UH".
            String bitNumberString = digitalIOBitNumber.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            String toSendString = bitNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // A success reply of "0," gives two fields, enough for the status check.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                // The controller's nonzero code is returned as its digits.
                                errstring = errorCodeReturn.ToString();
                            }
                        }
                        else
                        {
                            // A non-integer status is reported with the request and the raw field.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply to the bit command is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns -1 when any branch wrote errstring.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set the bit of the digital input/output line to low level TTL (0.5V)
        /// </summary>
        /// <param name="digitalIOBitNumber"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 UL(int digitalIOBitNumber, out String errstring)
        {
            // Only errstring is produced, the same as for the high-level bit command.
            errstring = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: 1UL
            ///ESP302 Response Example (if successful): 0,
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            String commandString = "UL";
            // The bit number is the prefix here as well, so bit 3 gives the request "3UL".
            String bitNumberString = digitalIOBitNumber.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            String toSendString = bitNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // A bare "0," reply still yields two fields.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                // A nonzero status becomes the error text as its digits.
                                errstring = errorCodeReturn.ToString();
                            }
                        }
                        else
                        {
                            // An unparsable status means the outcome is unknown, so it is reported
                            // as a failure.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError with the Error_005 key.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns 0 only on a clean zero-status reply.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the target velocity
        /// </summary>
        /// <param name="axisNumber"></param>
        /// <param name="velocityValue"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 VA_Get(int axisNumber, out Single velocityValue, out String errstring)
        {
            errstring = String.Empty;
            // velocityValue keeps Single.MinValue unless a zero-status reply with a readable
            // number comes back.
            velocityValue = Single.MinValue;

            ///<remarks>
            ///ESP302 Use Example: 1VA?
            ///ESP302 Response Example (if successful): 0,value
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // This query is the read-back counterpart of the velocity setter; axis 1 gives "1VA?".
            String commandString = "VA?";
            String axisNumberString = axisNumber.ToString(CultureInfo.InvariantCulture);
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    Char[] charsToTrim = { 'h', 'H' };
                    // The reply must hold the status and the velocity, as in "0,20".
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                Single paramValue;
                                // The value is parsed as a float with invariant rules after
                                // trimming whitespace and trailing h or H; "20" gives 20f.
                                if (Single.TryParse(receivedFields[1].Trim().TrimEnd(charsToTrim),
                                    NumberStyles.Any, NumberFormatInfo.InvariantInfo, out paramValue))
                                {
                                    velocityValue = paramValue;
                                }
                                else
                                {
                                    // The raw velocity field is quoted when it cannot be parsed.
                                    errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply is handed to LogResponseError.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns -1 on any recorded error, leaving velocityValue at its sentinel.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set the target velocity
        /// </summary>
        /// <param name="axisNumber"></param>
        /// <param name="velocityValue"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 VA(int axisNumber, Single velocityValue, out String errstring)
        {
            // Only errstring needs initialising for this setter.
            errstring = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: 1VAvalue
            ///ESP302 Response Example (if successful): 0,
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            String commandString = "VA";
            String axisNumberString = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The velocity is formatted with m_strPrecision and the invariant culture, the same as
            // the encoder resolution setter; with a format such as "F2", axis 1 and 20 would give
            // "1VA20.00".
            String velocityValueString = velocityValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);

            // The axis, the mnemonic and the value are joined with no separator.
            String toSendString = axisNumberString + commandString + velocityValueString;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // The success reply "0," splits into two fields, so the count check passes.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                // The controller's nonzero status code is returned as text.
                                errstring = errorCodeReturn.ToString();
                            }
                        }
                        else
                        {
                            // A non-integer status field is reported with the full request text.
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns 0 only when the controller accepted the velocity with a zero status.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the version name and the controller for ESP302 or ESP300 emulation mode
        /// </summary>
        /// <param name="versionString"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 VE_Get(out String versionString, out String errstring)
        {
            errstring = String.Empty;
            // versionString stays empty unless the reply carries a zero status.
            versionString = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: VE?
            ///ESP302 Response Example (if successful): 0,
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // This query takes no axis or parameter, so the request is exactly "VE?".
            String commandString = "VE?";
            String axisNumberString = String.Empty;
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // Two fields are the minimum; version text that contains commas only adds
                    // fields and is still accepted.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                // The whole trimmed reply is stored, status prefix included, which
                                // also keeps any commas inside the version text.
                                versionString = receivedString;
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply to "VE?" is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns 0 only when versionString was filled.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get the firmware version name and the controller
        /// </summary>
        /// <param name="versionString"></param>
        /// <param name="errstring"></param>
        /// <returns>Int32 - 0 for success, -1 for failure</returns>
        public Int32 VE1_Get(out String versionString, out String errstring)
        {
            errstring = String.Empty;
            // versionString starts empty and is set only on a zero status.
            versionString = String.Empty;

            ///<remarks>
            ///ESP302 Use Example: VE1?
            ///ESP302 Response Example (if successful): 0,
            ///ESP302 Response Example (if unsuccessful): value,error_message
            ///</remarks>
            #region user code


            #region socket
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            // This request differs from the previous version query only in its mnemonic, "VE1?";
            // the parsing below is the same.
            String commandString = "VE1?";
            String axisNumberString = String.Empty;
            String valueParam = String.Empty;

            String toSendString = axisNumberString + commandString + valueParam;
            String receivedString = String.Empty;
            Int32 result = m_socket.DeviceQuery(toSendString, out receivedString);
            if (result == 0)
            {
                if (receivedString.Length > 0)
                {
                    receivedString = receivedString.Trim();
                    Int32 errorCodeReturn = 0;
                    String[] receivedFields = receivedString.Split(',');
                    Int32 valuesCount = receivedFields.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // A status plus version text gives at least two fields.
                    if (valuesCount >= 2)
                    {
                        
                        if (Int32.TryParse(receivedFields[0], out errorCodeReturn))
                        {
                            if (errorCodeReturn != 0)
                            {
                                errstring = errorCodeReturn.ToString();
                            }
                            else
                            {
                                // The full reply, status field included, is returned unchanged as
                                // the version text.
                                versionString = receivedString;
                            }
                        }
                        else
                        {
                            errstring = toSendString + "() has failed: An Error has occurred during " + receivedFields[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is treated as the controller's error text.
                        errstring = receivedString;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError with the Error_005 key.
                    LogResponseError("Error_005", out errstring, toSendString, receivedString);
                }
            }
            else if (result == -2)
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (result == -1)
            {
                String errSocket = m_socket.GetLastError();
                if (errSocket.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = errSocket;
                }
            }
            #endregion socket

            #endregion

            // Returns -1 when any branch set errstring and 0 otherwise.
            if (!String.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        #endregion
    }
}
