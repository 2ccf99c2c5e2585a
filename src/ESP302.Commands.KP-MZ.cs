using System;
using System.Globalization;

namespace CommandInterfaceESP302
{
    public partial class ESP302
    {
        #region Exposed metods
        /// <summary>
        /// Get proportional gain factor for axis axisNumber structure parameter - axisNumber. Field axisNumber shall be from 1 to total number of axes

        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="proportionalGainFactor">[out], Proportional gain factor value</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int KP_Get(int axisNumber, out float proportionalGainFactor, out string errstring)
        {
            // Query form "<axis>KP?", reply "<error>,<gain>". errstring must start empty, because
            // the return code at the end depends only on whether it was filled.
            errstring = string.Empty;
            // float.MinValue marks a gain that was never read. It is replaced only when the device
            // reports error 0 and the value parses.
            proportionalGainFactor = float.MinValue;

            // With no socket there is no link, so nothing is sent and the call fails at once.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "KP?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            // The axis number goes straight in front of the mnemonic with no separator, e.g. axis
            // 2 gives "2KP?". InvariantCulture keeps the digits free of local formatting.
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            // A return of 0 means a reply arrived in answer. -2 and -1 are the failure codes
            // handled further down.
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    // The expected reply is "error number,value", e.g. "0,1.5" splits into {"0",
                    // "1.5"}.
                    int countOut = retOut.Length;

                    // A trailing 'h' or 'H' on the value field is cut off before parsing.
                    char[] hexChar = new char[] { 'h', 'H' };

                    // Without at least one comma the reply is not in the expected form. It is then
                    // handed back whole as the error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        // The error field is parsed with the current culture's integer rules. If
                        // it cannot be parsed, that is itself reported as an error.
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code is returned as its bare number, e.g. "7",
                                // and the gain keeps its sentinel.
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                float retValue = 0;
                                // NumberStyles.Any with invariant info takes '.' as the decimal
                                // point on any machine, and also allows sign, exponent and group
                                // separators. It does not include hex, so the digits left after
                                // the suffix is cut are read as decimal, e.g. "1.5h" gives 1.5.
                                if (float.TryParse(
                                    retOut[1].Trim().TrimEnd(hexChar),
                                    NumberStyles.Any,
                                    NumberFormatInfo.InvariantInfo,
                                    out retValue))
                                {
                                    proportionalGainFactor = retValue;
                                }
                                else
                                {
                                    // The message quotes both the query and the field that would
                                    // not convert.
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Reply text that is not "number,value" becomes the error description
                        // unchanged.
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply goes to LogResponseError, which sets errstring through its
                    // out parameter from the Error_005 text.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // A -2 from DeviceQuery gets the same message as a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // For -1 the socket's own last error text is preferred. The Error_007 text is used
                // only when that text is empty.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Success is decided only by errstring. Any branch that records a failure must leave
            // it non-empty, or the call reports 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set proportional gain factor for axis axisNumber" structure parameter - axisNumber. 		    Field axisNumber shall be from 1 to total number of axes

        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="proportionalGainFactor">[in], Proportional gain factor value</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int KP(int axisNumber, float proportionalGainFactor, out string errstring)
        {
            // Query form "<axis>KP<value>". The return code at the end depends only on errstring,
            // so it starts empty.
            errstring = string.Empty;

            // Without a socket nothing is sent.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "KP";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The value is formatted with m_strPrecision and the invariant culture, so the decimal
            // point is always '.' whatever the local culture.
            string cmdParams = proportionalGainFactor.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            // Axis, mnemonic and value are joined with no separator, e.g. axis 2 gives "2KP"
            // followed by the formatted gain.
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };
                    // A set command still answers "error number,...". Only the error field is
                    // inspected and anything after it is ignored.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code is returned as its bare number.
                                errstring = errorInResponse.ToString();
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply is turned into the Error_005 message by LogResponseError.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported with the same text as a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // The socket's last error text wins over the generic Error_007 text when it is
                // non-empty.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Only a non-empty errstring makes this return -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get integral gain saturation level for axis axisNumber" structure parameter - axisNumber
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="integralGainSaturationLevel">[out], Level of integral gain saturation</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int KS_Get(int axisNumber, out float integralGainSaturationLevel, out string errstring)
        {
            // Query form "<axis>KS?", reply "<error>,<level>". errstring must start empty for the
            // final check.
            errstring = string.Empty;
            // float.MinValue stays in place on every failure path, so it marks a level that was
            // not read.
            integralGainSaturationLevel = float.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "KS?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            // E.g. axis 1 gives "1KS?".
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // At least one comma is needed. A reply without one is passed back as error
                    // text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code becomes the error text and the level stays
                                // at float.MinValue.
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                float retValue = 0;
                                // A trailing 'h'/'H' is removed, and the rest is read as a decimal
                                // number with '.' as the decimal point, independent of the machine
                                // culture.
                                if (float.TryParse(
                                    retOut[1].Trim().TrimEnd(hexChar),
                                    NumberStyles.Any,
                                    NumberFormatInfo.InvariantInfo,
                                    out retValue))
                                {
                                    integralGainSaturationLevel = retValue;
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Reply text without a comma is returned unchanged as the error.
                        errstring = answer;
                    }
                }
                else
                {
                    // LogResponseError assigns errstring for an empty reply.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // A -2 from DeviceQuery is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // Error_007 is only a fallback for an empty socket error text.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // The return code is derived from errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set integral gain saturation level for axis axisNumber" structure parameter - axisNumber
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="integralGainSaturationLevel">[in], Level of integral gain saturation</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int KS(int axisNumber, float integralGainSaturationLevel, out string errstring)
        {
            // Query form "<axis>KS<value>". errstring starts empty so the final check can tell
            // success from failure.
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "KS";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // Invariant formatting with m_strPrecision keeps '.' as the decimal point in what the
            // device receives.
            string cmdParams = integralGainSaturationLevel.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            // No separator between parts, e.g. axis 3 gives "3KS" followed by the formatted level.
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };
                    // Only the error field of the reply is checked. Further fields are ignored.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // The device's nonzero code is passed back as its bare number.
                                errstring = errorInResponse.ToString();
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError with Error_005.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 shares the missing-socket message.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // The socket's own error text is used when there is one.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Any filled errstring turns the result into -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Integration Time. Get integration time of PID filter for axis axisNumber. Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="integrationTime">[out], Integration time</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int KT_Get(int axisNumber, out float integrationTime, out string errstring)
        {
            // Query form "<axis>KT?", reply "<error>,<time>". errstring starts empty for the final
            // check.
            errstring = string.Empty;
            // float.MinValue marks an integration time that was not read.
            integrationTime = float.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "KT?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            // E.g. axis 2 gives "2KT?".
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // At least one comma is required. Otherwise the reply is returned as error
                    // text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code is returned as its number and the time
                                // keeps its sentinel.
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                float retValue = 0;
                                // After a trailing 'h'/'H' is cut, the value is read as decimal
                                // with '.' as the decimal point, e.g. "0.25" gives 0.25.
                                if (float.TryParse(
                                    retOut[1].Trim().TrimEnd(hexChar),
                                    NumberStyles.Any,
                                    NumberFormatInfo.InvariantInfo,
                                    out retValue))
                                {
                                    integrationTime = retValue;
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Reply text without a comma is passed back as the error.
                        errstring = answer;
                    }
                }
                else
                {
                    // LogResponseError sets errstring for an empty reply.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // The generic Error_007 text is used only when the socket gives no text.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // The result comes only from errstring.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Integration Time. Set integration time of PID filter for axis axisNumber. Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="integrationTime">[in], Integration time</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int KT(int axisNumber, float integrationTime, out string errstring)
        {
            // Query form "<axis>KT<value>". errstring starts empty for the final check.
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "KT";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // m_strPrecision with the invariant culture fixes both the digit count and '.' as the
            // decimal point.
            string cmdParams = integrationTime.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            // Joined without separators, e.g. axis 1 gives "1KT" followed by the formatted time.
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };
                    // Only the error field is read from the reply. Values after it are ignored.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code becomes the error text.
                                errstring = errorInResponse.ToString();
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply is logged with Error_005 and fills errstring.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 shares the missing-socket message.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // The socket's own error text is preferred over Error_007.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Only a non-empty errstring yields -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Lock Level of keyboards. Control the enabling/disabling of keyboard definitions
        /// </summary>
        /// <param name="lockLevel">[out], lock level of keyboards </param>/// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int LC_Get(out int lockLevel, out string errstring)
        {
            // Query "LC?", reply "<error>,<level>". errstring starts empty for the final check.
            errstring = string.Empty;
            // int.MinValue marks a lock level that was never read.
            lockLevel = int.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "LC?";
            // This command takes no axis number, so the prefix is empty and the query is just
            // "LC?".
            string sAxisNumber = string.Empty;
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // A reply without a comma is handed back as error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code is returned as its number and the level
                                // stays at int.MinValue.
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                int retValue = 0;
                                // A trailing 'h'/'H' is cut, then the level is parsed as an
                                // integer with NumberStyles.Any. A value with a nonzero fraction,
                                // such as "1.5", fails and becomes an error.
                                if (int.TryParse(
                                    retOut[1].Trim().TrimEnd(hexChar),
                                    NumberStyles.Any,
                                    NumberFormatInfo.InvariantInfo,
                                    out retValue))
                                {
                                    lockLevel = retValue;
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Reply text without a comma becomes the error.
                        errstring = answer;
                    }
                }
                else
                {
                    // LogResponseError fills errstring for an empty reply.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // Error_007 is a fallback for an empty socket error text.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // The return code is derived from errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Lock Level of keyboards. Control the enabling/disabling of keyboard definitions
        /// </summary>
        /// <param name="lockLevel">[in], lock level of keyboards </param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int LC(int lockLevel, out string errstring)
        {
            // Query form "LC<level>". errstring starts empty for the final check.
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "LC";
            // No axis prefix for this command.
            string sAxisNumber = string.Empty;
            // The level is sent as a plain invariant integer, e.g. 1 gives "LC1".
            string cmdParams = lockLevel.ToString(CultureInfo.InvariantCulture);
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };
                    // Only the error field of the reply is checked.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code becomes the error text.
                                errstring = errorInResponse.ToString();
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply goes through LogResponseError with Error_005.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 shares the missing-socket message.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // The socket's own error text is used when it has one.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Any filled errstring makes this return -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// User Program List. Get program listing for program number programNumber
        /// If structure paramter - programNumber equals zero program listing for all 
        /// saved programs will be retrieved. 
        /// otherwise certain program number betwenn 1 - 20 shall be passed to the structure
        /// </summary>
        /// <param name="programNumber">[in], Program Number </param>
        /// <param name="programListing">[out], programming listing </param>        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int LP(int programNumber, out string programListing, out string errstring)
        {
            // Query form "<program>LP". errstring starts empty for the final check.
            errstring = string.Empty;
            // The listing stays empty on every failure path.
            programListing = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "LP";
            // The program number takes the place the axis number has elsewhere, e.g. 0 gives
            // "0LP", which the summary describes as listing all saved programs.
            string sAxisNumber = programNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // Even a listing needs at least one comma to be accepted. A reply without one
                    // is returned as error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            // On error 0 the whole trimmed reply is kept as the listing, with the
                            // leading error number and its comma included, e.g. "0,..." stays as
                            // it arrived.
                            if (errorInResponse != 0)
                            {
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                programListing = answer;
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // The socket's error text is preferred over Error_007.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // The result comes only from errstring.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motion done, Checks if a captured motion is complete     axisNumber" structure parameter – axisNumber
        /// Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="isMotionDone">[out], returns TRUE if motion is complete</param>        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MD_Get(int axisNumber, out bool isMotionDone, out string errstring)
        {
            // Query form "<axis>MD?", reply "<error>,<flag>". errstring starts empty for the final
            // check.
            errstring = string.Empty;
            // false is also what every failure leaves, so only the return code says whether the
            // flag was read.
            isMotionDone = false;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MD?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // A reply without a comma is returned as error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code becomes the error text and the flag stays
                                // false.
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                int retValue = 0;
                                // This parse uses the current culture's integer rules with no 'h'
                                // stripping, unlike the numeric getters.
                                if (int.TryParse(retOut[1].Trim(), out retValue))
                                {
                                    // Convert.ToBoolean(int) gives true for any nonzero value,
                                    // e.g. 1 or -1, and false only for 0.
                                    isMotionDone = Convert.ToBoolean(retValue);
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " conversion to bool type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // Reply text without a comma is passed back as the error.
                        errstring = answer;
                    }
                }
                else
                {
                    // LogResponseError sets errstring for an empty reply.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 shares the missing-socket message.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // Error_007 is used only when the socket gives no text.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Only a non-empty errstring yields -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motor / Position Error. Check if the specified axis is powered on       axisNumber" structure parameter – axisNumber
        /// Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="isPoweredOn">[out], Returns true if motor has power or in error state</param>        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MF_Get(int axisNumber, out bool isPoweredOn, out string errstring)
        {
            // Query form "<axis>MF?", read as a flag. errstring starts empty for the final check.
            errstring = string.Empty;
            // false is also the value left on failure. Check the return code before trusting it.
            isPoweredOn = false;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MF?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // A reply without a comma is returned as error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                int retValue = 0;
                                // Parsed with current-culture integer rules. A non-integer reply
                                // becomes an error.
                                if (int.TryParse(retOut[1].Trim(), out retValue))
                                {
                                    // Any nonzero reply gives true, only 0 gives false.
                                    isPoweredOn = Convert.ToBoolean(retValue);
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " conversion to bool type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply is reported via LogResponseError.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // The socket's error text wins over Error_007 when it is non-empty.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // The result comes from errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motor / Position Error. Disable power to the motor and/or reset an in-position 
        /// error condition on the specified axis. This command returns the servo controller               
        /// back to an open loop condition on the specified axis.axisNumber" structure parameter – axisNumber
        /// Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MF(int axisNumber, out string errstring)
        {
            // Query form "<axis>MF". errstring starts empty for the final check.
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MF";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // This command carries no value, e.g. axis 3 gives just "3MF".
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };
                    // Only the error field of the reply is inspected.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code becomes the error text.
                                errstring = errorInResponse.ToString();
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    // LogResponseError fills errstring for an empty reply.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 shares the missing-socket message.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Any filled errstring makes this return -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motor / Position Error. Check if the specified axis is powered on       axisNumber" structure parameter – axisNumber
        /// Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axcis</param>
        /// <param name="isPoweredOn">[out], Returns true if motor has power or in error state</param>        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MO_Get(int axisNumber, out bool isPoweredOn, out string errstring)
        {
            // Query form "<axis>MO?", read as a flag. errstring starts empty for the final check.
            errstring = string.Empty;
            // false is also left on failure, so the return code must be checked first.
            isPoweredOn = false;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MO?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // A reply without a comma is handed back as error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                int retValue = 0;
                                // Parsed with current-culture integer rules and no suffix
                                // stripping.
                                if (int.TryParse(retOut[1].Trim(), out retValue))
                                {
                                    // Any nonzero reply gives true, only 0 gives false.
                                    isPoweredOn = Convert.ToBoolean(retValue);
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " conversion to bool type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply is logged with Error_005.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Only errstring decides the return code.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motor/Position Error. Enables power to the motor for the specified axis   axisNumber" structure parameter – axisNumber
        /// Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MO(int axisNumber, out string errstring)
        {
            // Query form "<axis>MO". errstring starts empty for the final check.
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MO";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // No value follows the mnemonic, e.g. axis 1 gives "1MO".
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };
                    // Only the error field of the reply is checked.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code becomes the error text.
                                errstring = errorInResponse.ToString();
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 shares the missing-socket message.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // The result comes from errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motion Type. Locates the type of motion currently in progress for the specified 
        /// axis. Motion may have been started with any one of the axis motion commands   axisNumber" structure parameter – axisNumber
        /// Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="directionSign">[out], returns 0 for most motion types  otherwise returns the direction of motion</param>        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MT_Get(int axisNumber, out string directionSign, out string errstring)
        {
            // Query form "<axis>MT?". errstring starts empty for the final check.
            errstring = string.Empty;
            // Empty is also left on failure, so read it only after a 0 return.
            directionSign = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MT?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // A reply without a comma is returned as error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                string retValue = retOut[1].Trim();
                                // The field is kept as sent: 0, or the direction of motion.
                                if (retValue.Length > 0)
                                {
                                    directionSign = retValue;
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " conversion to string type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply is reported through LogResponseError.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Only a non-empty errstring yields -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motion Type. Locates the type of motion currently in progress for the specified 
        /// axis. 
        /// Motion may have been started with any one of the axis motion commands
        /// 
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="directionSign">[in], direction sign</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MT(int axisNumber, string directionSign, out string errstring)
        {
            // Query form "<axis>MT\"<sign>\"". errstring starts empty for the final check.
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MT";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // directionSign must not be null, since Trim is called on it. The trimmed text is
            // wrapped in double quotes, e.g. " + " on axis 1 gives 1MT"+".
            string cmdParams = "\"" + directionSign.Trim() + "\"";
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };
                    // Only the error field of the reply is checked.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code becomes the error text.
                                errstring = errorInResponse.ToString();
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 shares the missing-socket message.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // The return code is derived from errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motion. Sets up the motion parameter - distToTravel - for an infinite, constant 
        /// velocity move. Direction is determined by the sign. Execute with the 
        /// BG command
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MV_Get(int axisNumber, out bool isMotionDone, out string errstring)
        {
            // Query form "<axis>MV?", read as a flag. errstring starts empty for the final check.
            errstring = string.Empty;
            // false is also the value left on failure.
            isMotionDone = false;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MV?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // A reply without a comma is handed back as error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                int retValue = 0;
                                // Current-culture integer parse with no suffix stripping.
                                if (int.TryParse(retOut[1].Trim(), out retValue))
                                {
                                    // Any nonzero reply gives true, only 0 gives false.
                                    isMotionDone = Convert.ToBoolean(retValue);
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " conversion to bool type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = answer;
                    }
                }
                else
                {
                    // An empty reply is logged with Error_005.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Only errstring decides the result.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motion. Sets up the motion parameter - distToTravel - for an infinite, constant 
        /// velocity move. Direction is determined by the sign. Execute with the 
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axes</param>
        /// <param name="directionSign">[in], direction sign</param>
        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MV(int axisNumber, string directionSign, out string errstring)
        {
            // Query form "<axis>MV\"<sign>\"". errstring starts empty for the final check.
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MV";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            // directionSign must not be null, as Trim is called on it. It is sent trimmed inside
            // double quotes, e.g. "-" on axis 2 gives 2MV"-".
            string cmdParams = "\"" + directionSign.Trim() + "\"";
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };
                    // Only the error field of the reply is inspected.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                // A nonzero device code becomes the error text.
                                errstring = errorInResponse.ToString();
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = answer;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 shares the missing-socket message.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // Any filled errstring makes this return -1.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Motor / Position Error. Get error / warning status of the specified axis. This 
        /// command returns TRUE if there is a following error condition on the 
        /// specified axis   axisNumber" structure parameter – axisNumber
        /// Field axisNumber shall be from 1 to total number of axes
        /// </summary>
        /// <param name="axisNumber">[in], Axis number shall be from 1 to total number of axis</param>
        /// <param name="isMotionDone">[out], Returns TRUE if motor is in error or warning state</param>        /// <param name="errstring">[out], Occurred error description</param>/// <returns>0 - on success, -1 - on error</returns>
        public int MZ_Get(int axisNumber, out bool isMotionDone, out string errstring)
        {
            // Query form "<axis>MZ?", read as a flag. errstring starts empty for the final check.
            errstring = string.Empty;
            // false is also what a failed call leaves, so check the return code first.
            isMotionDone = false;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string cmd = "MZ?";
            string sAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture);
            string cmdParams = string.Empty;
            string query = sAxisNumber + cmd + cmdParams;

            // Get response 
            string answer = string.Empty;
            int error = m_socket.DeviceQuery(query, out answer);

            if (error == 0)
            {
                if (answer.Length > 0)
                {
                    // Delete spaces in both ends:
                    answer = answer.Trim();

                    // Parse Error number
                    int errorInResponse = 0;
                    // Parse response
                    string[] retOut = answer.Split(',');
                    int countOut = retOut.Length;

                    char[] hexChar = new char[] { 'h', 'H' };

                    // A reply without a comma is returned as error text.
                    if (countOut >= 2) // Response = Error number, parameters to be passed back. 
                    {
                        if (int.TryParse(retOut[0], out errorInResponse))
                        {
                            if (errorInResponse != 0)
                            {
                                errstring = errorInResponse.ToString();
                            }
                            else  // No error returned
                            {
                                // Parse response - data
                                int retValue = 0;
                                // Parsed with current-culture integer rules and no 'h' stripping.
                                if (int.TryParse(retOut[1].Trim(), out retValue))
                                {
                                    // Any nonzero reply gives true, only 0 gives false.
                                    isMotionDone = Convert.ToBoolean(retValue);
                                }
                                else
                                {
                                    errstring = query + "() has failed: An Error has occurred during " + retOut[1] + " conversion to bool type";
                                }
                            }
                        }
                        else
                        {
                            errstring = query + "() has failed: An Error has occurred during " + retOut[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        errstring = answer;
                    }
                }
                else
                {
                    // LogResponseError sets errstring for an empty reply.
                    LogResponseError("Error_005", out errstring, query, answer);
                }
            }
            else if (error == -2)
            {
                // -2 is reported like a missing socket.
                errstring = m_resManager.GetString("Error_001");
            }
            else if (error == -1)
            {
                // The socket's own error text is preferred. Error_007 is the fallback when it is
                // empty.
                string strErr = m_socket.GetLastError();
                if (strErr.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strErr;
                }
            }

            // The return code comes only from whether errstring was filled.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }


        #endregion
    }  
}
