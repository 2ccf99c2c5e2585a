/*
 * Wraps a set of device commands as methods of a partial class. Each method builds a text command,
 * sends it through the shared m_socket with DeviceQuery, and turns the reply into an int result
 * plus an error message. A command is a leading number (usually the axis), then the mnemonic ("?"
 * marks a query), then any argument, so axis 3 with "VF?" becomes "3VF?". The reply is split on
 * commas, and its first field is a status number where 0 means success; query methods then read
 * the second field or keep the whole reply. Each method returns -1 at once when m_socket is null;
 * otherwise it returns -1 when errstring ends up non-empty and 0 when it is empty.
 */
namespace CommandInterfaceESP302
{
    #region Using directives

    using System;
    using System.IO.Ports;
    using System.Globalization;
    using System.Resources;
    using System.Text;
    using Pelrevan.Communication.TCPIP;
    #endregion
    public partial class ESP302
    {
        #region public methods

        /// <summary>
        /// Sends a bare "VE2?" query and returns the whole trimmed reply as versionString, status
        /// field included. For a reply "0,abc", versionString becomes "0,abc", errstring stays
        /// empty and the result is 0.
        /// </summary>
        public int VE2_Get(out string versionString, out string errstring)
        {
            // Both out values are set before the first return, so every exit path leaves them
            // assigned; versionString stays empty on any failure.
            errstring = string.Empty;
            versionString = string.Empty;

            // No query can be sent without a socket. The same Error_001 resource text is reused
            // below when DeviceQuery reports -2.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "VE2?";

            // This query takes neither a leading number nor an argument, so the command is just
            // the header "VE2?".
            string strSuffix = string.Empty;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // DeviceQuery sends the command and fills strResponse; its return code picks the
            // branch: 0 means a reply arrived, and -2 and -1 are the failures handled at the end.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply goes to LogResponseError with resource key Error_005, which
                // supplies errstring through its out parameter and so decides the final return.
                if (strResponse.Length > 0)
                {
                    // Trimming removes whitespace and line endings at both ends, so neither the
                    // first field nor the stored string carries them.
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // Splitting on commas gives the fields: "0,abc" yields ["0","abc"], and a
                    // reply with no comma yields a single field.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // This runs only for replies with two or more fields. The status field is
                        // parsed with plain int.TryParse (current culture, default style) and
                        // without the trimming applied to second fields elsewhere, so " 0" inside
                        // the reply would fail.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is taken as a device error and its number becomes
                            // the message. For example, "7,abc" gives errstring "7" and a -1
                            // result, and versionString stays empty.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {
                                // the value
                                versionString = strResponse;
                            }
                        }
                        else
                        {
                            // A status field that is not an integer, such as "ok,abc", produces a
                            // message built from the command text "VE2?" and the raw field.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with a single field, even a lone "0", is copied whole into
                        // errstring and therefore ends in -1.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 uses the same Error_001 text as a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // For code -1 the socket's own last error text is preferred, with Error_007 as the
                // fallback when that text is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Every branch ends here, so any non-empty errstring, whatever set it, turns into -1.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Same flow as VE2_Get, but with the header "VE3?". The trimmed reply, for example
        /// "0,xyz", is returned unchanged in versionString when the status field parses as 0.
        /// </summary>
        public int VE3_Get(out string versionString, out string errstring)
        {
            // versionString starts empty and is only overwritten on the success path.
            errstring = string.Empty;
            versionString = string.Empty;

            // A null socket ends the call with Error_001 before any command is built.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "VE3?";

            // There is no leading number and no argument, so the sent text is exactly "VE3?".
            string strSuffix = string.Empty;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The return code decides which branch handles the outcome; strResponse only matters
            // when the code is 0.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is handed to LogResponseError with key Error_005 to fill
                // errstring.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // A reply such as "0,1.2,3" gives three fields here, but only the first one is
                    // inspected; the full string is what gets returned.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // The first field must parse as an integer status; anything else goes to
                        // the conversion-failure message below.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // Any status other than 0, for example "3" in "3,x", becomes errstring
                            // "3", and the method returns -1.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {
                                // the value
                                versionString = strResponse;
                            }
                        }
                        else
                        {
                            // The failure message embeds the command "VE3?" and the unparsable
                            // first field.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without any comma counts as a failure, and its whole text
                        // becomes the message.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 maps to the Error_001 resource text.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // GetLastError is read only on code -1; an empty last error falls back to
                // Error_007.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // A set errstring means failure (-1); otherwise the call succeeded (0).
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Same flow as VE2_Get and VE3_Get with the header "VE4?". On success the whole trimmed
        /// reply, status field included, is handed back in versionString.
        /// </summary>
        public int VE4_Get(out string versionString, out string errstring)
        {
            // Both outputs begin empty, so a caller sees an empty versionString whenever the
            // result is -1.
            errstring = string.Empty;
            versionString = string.Empty;

            // Returns -1 with Error_001 when no socket is set.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "VE4?";

            // No prefix and no tail: the command is "VE4?" alone.
            string strSuffix = string.Empty;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The command is sent once; there is no retry on any return code.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // Empty replies get the Error_005 treatment through LogResponseError.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // Splitting on commas is what later lets a single-field reply be told apart
                    // from a normal "status,value" reply.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // Parses the leading status field; "0,..." means success and anything else
                        // is an error.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // The status number itself, for example "12" from "12,abc", is the
                            // error message.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {
                                // the value
                                versionString = strResponse;
                            }
                        }
                        else
                        {
                            // A non-numeric first field produces a "VE4?() has failed: ..."
                            // message naming that field.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Fewer than two fields puts the raw reply into errstring, so "0" alone
                        // also yields -1.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 is reported with Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // For code -1, the socket's last error text is used if it has any; otherwise
                // Error_007 is used.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Converts the collected message into the -1/0 result.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Queries one axis with "&lt;axis&gt;VF?" and parses the reply's second field as a float
        /// into velocityFeedForwardGain. For axis 1 and reply "0,2.5", the command is "1VF?", the
        /// output is 2.5 and the result is 0.
        /// </summary>
        public int VF_Get(int axisNumber, out float velocityFeedForwardGain, out string errstring)
        {
            errstring = string.Empty;
            // float.MinValue means "no value read"; every failure path leaves it in place, so
            // callers can check it as well as the return code.
            velocityFeedForwardGain = float.MinValue;

            // A null socket returns -1 with Error_001, and the gain keeps float.MinValue.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "VF?";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);

            // The axis number, formatted with the invariant culture, goes in front of the
            // mnemonic; axis 12 gives "12VF?".
            string strSuffix = strAxisNumber;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // Only return code 0 leads to reply parsing; -2 and -1 are handled at the end.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is reported through LogResponseError with Error_005, and the gain
                // stays float.MinValue.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // A typical reply "0,2.5" splits into the status "0" and the value "2.5".
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // The status field comes first; only a parsed 0 lets the value be read.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status, for example "5,2.5", sets errstring "5" and skips
                            // the value entirely.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {

                                // With status 0 the index moves to the second field; any further
                                // fields, as in "0,2.5,9", are ignored.
                                intIndex++;		// the second value


                                float returnValue = 0;
                                // The field is trimmed, trailing 'h' or 'H' characters are
                                // removed, and it is then parsed with NumberStyles.Any and the
                                // invariant culture. So " 2.5h" reads as 2.5, and the decimal
                                // separator is always '.'. NumberStyles.Any lacks the hex
                                // specifier flag, so digits are still read as decimal.
                                if (float.TryParse(strValues[intIndex].Trim().TrimEnd(charsToTrim), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out returnValue) == true)
                                {
                                    velocityFeedForwardGain = returnValue;
                                }
                                else
                                {
                                    // A value that still will not parse, such as "abc" or "h2", is
                                    // named in the message, and the gain keeps float.MinValue.
                                    errstring = strCommand + "() has failed: "
                                        + "An Error has occurred during " + strValues[intIndex] + " converstion to float type";
                                }

                            }
                        }
                        else
                        {
                            // At this point intIndex is still 0, so the message quotes the status
                            // field.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma becomes the error message unchanged.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 gives Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 prefers the socket's last error text, falling back to Error_007.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Any message set above, including a value-parse failure, makes the result -1.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "&lt;axis&gt;VF&lt;gain&gt;" to set a value and only checks that the reply's
        /// status field is 0; nothing is read back from the reply.
        /// </summary>
        public int VF(int axisNumber, float velocityFeedForwardGain, out string errstring)
        {
            // The only output is the message, which stays empty on success.
            errstring = string.Empty;

            // Nothing is sent when the socket is null; the result is -1 with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "VF";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The gain is formatted with the m_strPrecision format string and the invariant
            // culture, so the text always uses '.' whatever the machine's locale; how many digits
            // are shown depends on that format string.
            string strVelocityFeedForwardGain = velocityFeedForwardGain.ToString(m_strPrecision, CultureInfo.InvariantCulture);

            // The axis goes in front and the gain after the mnemonic. If m_strPrecision formats
            // 0.5 as "0.500", axis 2 gives the command "2VF0.500".
            string strSuffix = strAxisNumber;
            string strTail = strVelocityFeedForwardGain;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The set command is sent through the same query call, and a reply is still expected
            // and checked.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is treated as a fault via LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // Only the field count and the first field matter for this command.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // Any reply of two or more fields whose first field parses as 0 counts as
                        // success, whatever follows it.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status, for example "4" in "4,0", becomes errstring "4".
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // A non-integer status field is reported together with the full
                            // command text, including the formatted gain.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is itself the error text.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 maps to Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the socket's last error text, or Error_007 when that text is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // A non-empty message gives -1; otherwise the set is taken to have succeeded.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Queries one axis with "&lt;axis&gt;VU?" and parses the second reply field as a float
        /// into velocityValue. Axis 2 with reply "0,10.0" gives the command "2VU?" and an output of
        /// 10.
        /// </summary>
        public int VU_Get(int axisNumber, out float velocityValue, out string errstring)
        {
            errstring = string.Empty;
            // velocityValue stays at float.MinValue unless the second field parses.
            velocityValue = float.MinValue;

            // Returns -1 with Error_001 before touching the socket when it is null.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "VU?";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);

            // The invariant-culture axis number is the only prefix; there is no argument after
            // "VU?".
            string strSuffix = strAxisNumber;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The reply is parsed only when this code is 0.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // A blank reply goes to LogResponseError with key Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // The comma split yields the status field and the value field.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // The leading status must be an integer; an unparsable one leads to the
                        // conversion message below.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is reported as its number alone, and velocityValue
                            // is not touched.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {

                                // Status 0: the second field holds the value.
                                intIndex++;		// the second value


                                float returnValue = 0;
                                // Same parse as VF_Get: trim, strip trailing 'h'/'H', then
                                // NumberStyles.Any with the invariant culture. So "0, 3.75H"
                                // yields 3.75.
                                if (float.TryParse(strValues[intIndex].Trim().TrimEnd(charsToTrim), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out returnValue) == true)
                                {
                                    velocityValue = returnValue;
                                }
                                else
                                {
                                    // The raw, untrimmed field text is quoted when the float parse
                                    // fails.
                                    errstring = strCommand + "() has failed: "
                                        + "An Error has occurred during " + strValues[intIndex] + " converstion to float type";
                                }

                            }
                        }
                        else
                        {
                            // The status-field failure message quotes field 0.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is returned as the error message.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 means Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 reads the socket's last error, with Error_007 as the fallback.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // The result is -1 when any message was set, including a failed value parse.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "&lt;axis&gt;WP&lt;position&gt;" and treats a two-field reply with status 0 as
        /// success; the reply carries no value that is read.
        /// </summary>
        public int WP(int axisNumber, float positionValue, out string errstring)
        {
            // errstring starts empty so a success leaves it that way.
            errstring = string.Empty;

            // Without a socket the call fails at once with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "WP";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // positionValue uses the m_strPrecision format string with the invariant culture, like
            // the gain in VF.
            string strPositionValue = positionValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);

            // Axis first, position after the mnemonic: axis 1 and a position formatted as "12.000"
            // give "1WP12.000".
            string strSuffix = strAxisNumber;
            string strTail = strPositionValue;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The command goes out through DeviceQuery, and the reply is checked like any other.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply goes to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // Only the number of fields and the first field are used here.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // Parses the status field and treats 0 as success.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status becomes the message, for example "9" for "9,0".
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // A non-numeric status is reported along with the full command text.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single field in the reply is passed on as the error.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 gives Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the socket's last error, or Error_007 if that is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // The final result follows from whether a message was recorded.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "&lt;axis&gt;WS&lt;msecDelayAfterStop&gt;", with both values as invariant-culture
        /// integers; for axis 1 and 100, the command is "1WS100". Success means a two-or-more-field
        /// reply with status 0.
        /// </summary>
        public int WS(int axisNumber, int msecDelayAfterStop, out string errstring)
        {
            // Only the message is returned; it stays empty on success.
            errstring = string.Empty;

            // A null socket gives -1 with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "WS";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // An integer needs no precision format; the invariant culture keeps a negative value
            // as "-100" with an ASCII minus sign.
            string strMsecDelayAfterStop = msecDelayAfterStop.ToString(CultureInfo.InvariantCulture);

            // The axis goes before the header and the delay after it.
            string strSuffix = strAxisNumber;
            string strTail = strMsecDelayAfterStop;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The reply is checked the same way as for the other set commands.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // A missing reply is routed to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // The split is used only to count fields and read the status.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // A status that parses as 0 means success; nothing after it is read.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is returned as its number in text.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // An unparsable status is reported with the command "1WS100" style
                            // text and the bad field.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Replies without a comma become the error message verbatim.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 is reported with Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the last error text, or Error_007 when it is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Turns the message state into -1 or 0.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "WT&lt;msecDelay&gt;" with no axis prefix; 500 gives "WT500" and -5 gives "WT-5".
        /// Success means a two-or-more-field reply whose status is 0.
        /// </summary>
        public int WT(int msecDelay, out string errstring)
        {
            // The message is the only output and is empty on success.
            errstring = string.Empty;

            // Returns -1 with Error_001 when there is no socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "WT";

            // parameters
            string strAxisNumber = string.Empty;
            // The delay becomes invariant-culture digits; the axis string above stays empty, so no
            // prefix is added.
            string strmsecDelay = msecDelay.ToString(CultureInfo.InvariantCulture);

            // With an empty prefix, the command starts directly with the mnemonic.
            string strSuffix = strAxisNumber;
            string strTail = strmsecDelay;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // As with the other set commands, a reply is still expected and checked.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is reported through LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // Only the field count and the first field are examined.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // Reads the status field; 0 means the command was accepted.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is the message, for example "2" for "2,0".
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // A non-numeric status produces the conversion message with the
                            // command text.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is kept as the message and leads to -1.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 maps to Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 takes the socket's last error, or Error_007 when that is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Returns -1 whenever a message was stored.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "XM" (no '?', no number, no argument) and returns the whole trimmed reply as
        /// availableMemoryString once the status field parses as 0. "0,1024" would be returned as
        /// "0,1024", not as 1024.
        /// </summary>
        public int XM(out string availableMemoryString, out string errstring)
        {
            // Both outputs start empty; availableMemoryString stays empty unless the success
            // branch runs.
            errstring = string.Empty;
            availableMemoryString = string.Empty;

            // A null socket ends the call with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "XM";

            // Neither a prefix nor an argument is used, so the command is the header alone.
            string strSuffix = string.Empty;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // A code of 0 leads to reply checking; the failure codes are handled at the end.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply goes to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // The split only serves the field count and the status check; the text
                    // returned is unsplit.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // The first field must be an integer status.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status becomes errstring, and nothing is returned in
                            // availableMemoryString.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {
                                // the value
                                availableMemoryString = strResponse;
                            }
                        }
                        else
                        {
                            // A non-integer first field is quoted in a message with the command
                            // "XM".
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with a single field is treated as the error text.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 gives Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the socket's last error, with Error_007 as the fallback.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Non-empty message means -1.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "&lt;programNumberOrZeroToPurge&gt;XX", with the number as a prefix and no tail: 3
        /// gives "3XX" and 0 gives "0XX". The reply is checked only for status 0.
        /// </summary>
        public int XX(int programNumberOrZeroToPurge, out string errstring)
        {
            // The message starts empty and is the only output.
            errstring = string.Empty;

            // Returns -1 with Error_001 if the socket is missing.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "XX";

            // parameters
            string strProgramNumberOrZeroToPurge = programNumberOrZeroToPurge.ToString(CultureInfo.InvariantCulture);

            // Unlike the axis-based commands, the prefix here is this parameter, formatted with
            // the invariant culture.
            string strSuffix = strProgramNumberOrZeroToPurge;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The reply to the command is collected and checked like the others.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is handed to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // Splits the reply to find the status field.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // Status 0 means success; no further fields are read.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status number is passed back as the message.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // An unparsable status is quoted together with the command, for
                            // example "0XX".
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma becomes the error message.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 results in Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 prefers the socket's last error over Error_007.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Returns -1 if any message was set.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Queries one axis with "&lt;axis&gt;ZE?" and parses the second reply field as an int into
        /// eStopConfiguration. Axis 1 with reply "0,12h" gives "1ZE?" and an output of 12.
        /// </summary>
        public int ZE_Get(int axisNumber, out int eStopConfiguration, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue marks "no value"; it survives every failure path, including a failed
            // parse of the second field.
            eStopConfiguration = int.MinValue;

            // A null socket returns -1 with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "ZE?";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);

            // The axis number is the prefix; there is no argument after "ZE?".
            string strSuffix = strAxisNumber;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The reply is parsed only for return code 0.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // A blank reply goes to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // A normal reply splits into the status and the value, as in "0,12h" giving
                    // "0" and "12h".
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // The status field is parsed first; only 0 lets the value be read.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is reported as its number, and eStopConfiguration
                            // keeps int.MinValue.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {

                                // Status 0: move to the value field; extra fields are ignored.
                                intIndex++;		// the second value


                                int returnValue = 0;
                                // Trimming, then stripping trailing 'h'/'H', then NumberStyles.Any
                                // with the invariant culture: " 12h" gives 12, read as decimal
                                // because Any lacks the hex specifier flag. So "1Fh" becomes "1F"
                                // and fails.
                                if (int.TryParse(strValues[intIndex].Trim().TrimEnd(charsToTrim), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out returnValue) == true)
                                {
                                    eStopConfiguration = returnValue;
                                }
                                else
                                {
                                    // A failed value parse quotes the raw field and leaves
                                    // int.MinValue in place.
                                    errstring = strCommand + "() has failed: "
                                        + "An Error has occurred during " + strValues[intIndex] + " converstion to Int32 type";
                                }

                            }
                        }
                        else
                        {
                            // This message covers the status field, since intIndex is still 0
                            // here.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is returned as the error.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 maps to Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the socket's last error text, or Error_007.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // The result is -1 whenever any branch set a message.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "&lt;axis&gt;ZE&lt;eStopConfiguration&gt;", both as invariant-culture integers;
        /// axis 2 with 5 gives "2ZE5". A two-or-more-field reply with status 0 counts as success.
        /// </summary>
        public int ZE(int axisNumber, int eStopConfiguration, out string errstring)
        {
            // Only the message is output, and it stays empty on success.
            errstring = string.Empty;

            // No socket means -1 with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "ZE";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The value is sent as plain decimal digits, with no 'h' suffix added.
            string strEStopConfiguration = eStopConfiguration.ToString(CultureInfo.InvariantCulture);

            // The axis comes before the mnemonic and the value after it.
            string strSuffix = strAxisNumber;
            string strTail = strEStopConfiguration;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The reply is checked even though no value is returned.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is routed to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // The split gives the field count and the status field.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // Status 0 is success; other fields are not read.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is returned as text, for example "6".
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // A non-numeric status is named in a message with the full command
                            // text.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply becomes the message.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 gives Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the last error, or Error_007 when that is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // The message state gives -1 or 0.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Queries one axis with "&lt;axis&gt;ZF?" and parses the second reply field as an int into
        /// followingErrorConfiguration, using the same trim, 'h'/'H' strip and invariant parse as
        /// ZE_Get.
        /// </summary>
        public int ZF_Get(int axisNumber, out int followingErrorConfiguration, out string errstring)
        {
            errstring = string.Empty;
            // followingErrorConfiguration keeps int.MinValue unless the value parses.
            followingErrorConfiguration = int.MinValue;

            // Returns -1 with Error_001 when the socket is null.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "ZF?";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);

            // The axis is the only prefix, and there is nothing after "ZF?".
            string strSuffix = strAxisNumber;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // Reply parsing happens only when this returns 0.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is reported through LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // Splits "status,value" on the comma.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // Parses the leading status field.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status, for example "3,0", gives errstring "3", and the
                            // value is not read.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {

                                // Status 0: the value is in the second field.
                                intIndex++;		// the second value


                                int returnValue = 0;
                                // " 7H" is trimmed to "7" and parsed as decimal 7 with
                                // NumberStyles.Any and the invariant culture; a leading sign such
                                // as "-7" is also accepted.
                                if (int.TryParse(strValues[intIndex].Trim().TrimEnd(charsToTrim), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out returnValue) == true)
                                {
                                    followingErrorConfiguration = returnValue;
                                }
                                else
                                {
                                    // The untrimmed field is quoted when the value will not parse.
                                    errstring = strCommand + "() has failed: "
                                        + "An Error has occurred during " + strValues[intIndex] + " converstion to Int32 type";
                                }

                            }
                        }
                        else
                        {
                            // This message concerns the status field.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is the error text.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 maps to Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the socket's last error, or Error_007.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Returns -1 if any message was recorded, including a failed value parse.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "&lt;axis&gt;ZF&lt;followingErrorConfiguration&gt;"; axis 3 with 1 gives "3ZF1".
        /// Success means the reply's status field is 0.
        /// </summary>
        public int ZF(int axisNumber, int followingErrorConfiguration, out string errstring)
        {
            // errstring is the only output.
            errstring = string.Empty;

            // A null socket gives -1 with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "ZF";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The setting is formatted as invariant-culture decimal digits.
            string strFollowingErrorConfiguration = followingErrorConfiguration.ToString(CultureInfo.InvariantCulture);

            // The axis is the prefix and the setting is the tail.
            string strSuffix = strAxisNumber;
            string strTail = strFollowingErrorConfiguration;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The reply is read only to confirm the status.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is routed to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // The split is used for the field count and the status.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // A status of 0 means success.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status becomes the message as its number.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // A non-integer status is quoted with the command text.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply is taken as the message.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 maps to Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the last error text, with Error_007 as the fallback.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // A non-empty message gives -1.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Queries one axis with "&lt;axis&gt;ZH?" and parses the second reply field as an int into
        /// hardwareLimitConfiguration, in the same way as ZE_Get and ZF_Get.
        /// </summary>
        public int ZH_Get(int axisNumber, out int hardwareLimitConfiguration, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue stays in hardwareLimitConfiguration on every failure path.
            hardwareLimitConfiguration = int.MinValue;

            // The method fails early with Error_001 when there is no socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "ZH?";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);

            // The prefix is the axis number, and there is no tail.
            string strSuffix = strAxisNumber;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // Only return code 0 leads to parsing the reply.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is reported via LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // The reply splits into the status and the value fields.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // The status field is parsed before anything else.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is returned as its number, and the value is left
                            // unread.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {

                                // Status 0: move to the value field.
                                intIndex++;		// the second value


                                int returnValue = 0;
                                // Trailing 'h'/'H' is stripped before the decimal parse, so
                                // "0,24h" yields 24, while "0,x" fails.
                                if (int.TryParse(strValues[intIndex].Trim().TrimEnd(charsToTrim), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out returnValue) == true)
                                {
                                    hardwareLimitConfiguration = returnValue;
                                }
                                else
                                {
                                    // On a failed parse the message quotes the field, and the
                                    // output keeps int.MinValue.
                                    errstring = strCommand + "() has failed: "
                                        + "An Error has occurred during " + strValues[intIndex] + " converstion to Int32 type";
                                }

                            }
                        }
                        else
                        {
                            // This message is for a non-integer status field.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is passed on as the error.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 gives Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the socket's last error, or Error_007 if it is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // The result is -1 when any message is present.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "&lt;axis&gt;ZH&lt;hardwareLimitConfiguration&gt;"; axis 1 with 24 gives "1ZH24".
        /// Only a status of 0 in a two-or-more-field reply counts as success.
        /// </summary>
        public int ZH(int axisNumber, int hardwareLimitConfiguration,out string errstring)
        {
            // The message starts empty and is the only output.
            errstring = string.Empty;

            // A null socket returns -1 with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "ZH";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The setting is written in decimal with the invariant culture.
            string strHardwareLimitConfiguration = hardwareLimitConfiguration.ToString(CultureInfo.InvariantCulture);

            // The axis goes before the mnemonic and the setting after it.
            string strSuffix = strAxisNumber;
            string strTail = strHardwareLimitConfiguration;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // Every call waits on DeviceQuery for the reply it checks.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is routed to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // The split provides the field count and the status field.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // A status of 0 is success.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is the message, for example "8".
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // A non-integer status is reported with the command text.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply becomes errstring.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 maps to Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the last error, or Error_007 when it is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Maps the message state to -1 or 0.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Queries one axis with "&lt;axis&gt;ZS?" and parses the second reply field as an int into
        /// softwareLimitConfiguration, following the same steps as the other Z queries in this
        /// file.
        /// </summary>
        public int ZS_Get(int axisNumber, out int softwareLimitConfiguration, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue is what callers see in softwareLimitConfiguration whenever the call
            // fails.
            softwareLimitConfiguration = int.MinValue;

            // Without a socket the call ends at once with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "ZS?";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);

            // The axis is the prefix, and "ZS?" takes no argument.
            string strSuffix = strAxisNumber;
            string strTail = string.Empty;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The reply is parsed only for code 0.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply goes to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // Splits the reply into the status and the value.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // Parses the status; 0 is needed to read the value.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status becomes the message, and the output keeps
                            // int.MinValue.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                            else                    // without error						
                            {

                                // Status 0: the index moves to the value field.
                                intIndex++;		// the second value


                                int returnValue = 0;
                                // Same decimal parse after trimming and stripping trailing
                                // 'h'/'H': "0, 5h" gives 5.
                                if (int.TryParse(strValues[intIndex].Trim().TrimEnd(charsToTrim), NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out returnValue) == true)
                                {
                                    softwareLimitConfiguration = returnValue;
                                }
                                else
                                {
                                    // A value that fails to parse is quoted in the message.
                                    errstring = strCommand + "() has failed: "
                                        + "An Error has occurred during " + strValues[intIndex] + " converstion to Int32 type";
                                }

                            }
                        }
                        else
                        {
                            // This message reports a non-integer status field.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is the error message.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 gives Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the socket's last error, or Error_007 when that is empty.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // Returns -1 if any message was set.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }


        /// <summary>
        /// Sends "&lt;axis&gt;ZS&lt;softwareLimitConfiguration&gt;"; axis 2 with 3 gives "2ZS3". A
        /// two-or-more-field reply with status 0 means success.
        /// </summary>
        public int ZS(int axisNumber, int softwareLimitConfiguration, out string errstring)
        {
            // Only the message is output.
            errstring = string.Empty;

            // A null socket gives -1 with Error_001.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return (-1);
            }

            // header
            string strHeader = "ZS";

            // parameters
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The setting is formatted as invariant-culture decimal.
            string strSoftwareLimitConfiguration = softwareLimitConfiguration.ToString(CultureInfo.InvariantCulture);

            // The axis is the prefix and the setting is the tail.
            string strSuffix = strAxisNumber;
            string strTail = strSoftwareLimitConfiguration;

            // compose the command
            string strCommand = strSuffix + strHeader + strTail;

            string strResponse = string.Empty;
            // The reply is fetched so that its status can be checked.
            int returnCode = m_socket.DeviceQuery(strCommand, out strResponse);

            if (returnCode == 0)
            {
                // An empty reply is routed to LogResponseError with Error_005.
                if (strResponse.Length > 0)
                {
                    strResponse = strResponse.Trim();

                    int intValue = 0;
                    int intIndex = 0;

                    // The split yields the field count and the status.
                    string[] strValues = strResponse.Split(new char[] { ',' });
                    int strValueCount = strValues.Length;
                    char[] charsToTrim = { 'h', 'H' };

                    // check response evaluation
                    if (strValueCount >= 2)
                    {
                        // A status of 0 means the setting was accepted.
                        if (int.TryParse(strValues[intIndex], out intValue) == true)	// the first value 
                        {
                            // A non-zero status is returned as its number in text.
                            if (intValue != 0)		// with error
                            {
                                errstring = intValue.ToString();
                            }
                        }
                        else
                        {
                            // A non-integer status is quoted with the command text.
                            errstring = strCommand + "() has failed: "
                                + "An Error has occurred during " + strValues[intIndex] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A single-field reply becomes the message.
                        errstring = strResponse;
                    }

                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (returnCode == -2)                                     //no contact with device
            {
                // Code -2 maps to Error_001.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (returnCode == -1)                                         //device communication error
            {
                // Code -1 uses the last error text, with Error_007 as the fallback.
                string strLastError = m_socket.GetLastError();
                if (strLastError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strLastError;
                }
            }


            // A recorded message gives -1; otherwise the result is 0.
            if (string.IsNullOrEmpty(errstring) == false)
            {
                return (-1);
            }

            return (0);

        }
        #endregion
    }
}
