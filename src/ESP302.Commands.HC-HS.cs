#region Using directives
using System;
using System.Text;
using System.Resources;
using Pelrevan.Communication.TCPIP;
using System.Globalization;
#endregion

namespace CommandInterfaceESP302
{
    public partial class ESP302
    {
    #region HC Group 
        /// <summary>
        /// Gets current arc center coordinates and sweep angle.
        /// </summary>
        /// <param name="arcCenterCoord1">Output first arc center coordinate</param>
        /// <param name="arcCenterCoord2">Output second arc center coordinate</param>
        /// <param name="arcSweepAngle">Output arc sweep angle</param>
        /// <returns>output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>float coord1, coord2, angle;
        /// int ret_val = Exception.HC_Get(out coord1, out coord2, out angle, errstring);</example>
        public int HC_Get(out float arcCenterCoord1, out float arcCenterCoord2, out float arcSweepAngle, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
            // Outputs are preset to float.MinValue so that any field that is not read on a failure
            // path still holds a recognisable sentinel instead of a plausible number.
            arcCenterCoord1 = float.MinValue;
            arcCenterCoord2 = float.MinValue;
            arcSweepAngle = float.MinValue;

            // When not connected the call returns before any command is sent, and the outputs keep
            // their sentinel values.
            if (m_socket == null) //If not connected return error
            {
                // The same resource text is used when DeviceQuery returns -2, so callers cannot
                // tell "no socket" apart from that case by the message.
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }


            //Construct command

            //add command mnemonic 'HC' 
            string strMnemonic = "HC?";

            //init param list string
            string strParamList = string.Empty;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);


            // check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // The response must hold at least four comma-separated fields: the error
                    // number, two coordinates and the angle, as in "0,1.2,1.2,90". Anything
                    // shorter is returned whole as the error text.
                    if (size >= 4)//response holds error number, two coordinates and angle
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else
                            {

                                // get first arc center coordinate
                                float coord1Value;
                                // Every numeric field has surrounding whitespace trimmed and any
                                // trailing 'h' or 'H' removed, then is parsed with the invariant
                                // culture, so "1.25H" reads as 1.25 whatever the host locale is.
                                if (float.TryParse(strResponseArr[1].Trim().TrimEnd(chTermRd), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                    out coord1Value))
                                    arcCenterCoord1 = coord1Value;
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[1] + " converstion to float type";

                                // get second arc center coordinate
                                float coord2Value;
                                if (float.TryParse(strResponseArr[2].Trim().TrimEnd(chTermRd), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                    out coord2Value))
                                    arcCenterCoord2 = coord2Value;
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[2] + " converstion to float type";

                                // get arc sweep angle
                                float angleValue;
                                // If several fields fail to parse, only the last failure message
                                // is kept in errstring, because each failure overwrites the one
                                // before; fields that did parse keep their values.
                                if (float.TryParse(strResponseArr[3].Trim().TrimEnd(chTermRd), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                    out angleValue))
                                    arcSweepAngle = angleValue;
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[3] + " converstion to float type";

                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Success is reported only when errstring is still empty. Every failure branch above
            // writes a non-empty string, apart from a resource lookup that might return null or
            // empty.
            return 0;
        }

        /// <summary>
        /// This method programs the arc center coordinates and sweep angle.
        /// </summary>
        /// <param name="arcCenterCoord1">First arc center coordinate</param>
        /// <param name="arcCenterCoord2">Second arc center coordinate</param>
        /// <param name="arcSweepAngle">Arc sweep angle</param>
        /// <returns>output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>int ret_val = Exception.HC(1.2, 1.2, 90, errstring);</example>
        public int HC(float arcCenterCoord1, float arcCenterCoord2, float arcSweepAngle, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;

            // The check comes before any formatting, so nothing is sent when there is no
            // connection.
            if (m_socket == null) //If not connected return error
            {
                // The text for a missing socket is shared with the DeviceQuery -2 return path
                // further down.
                errstring = m_resManager.GetString("Error_001");
                // Returning here leaves errstring holding the resource text.
                return -1;
            }

            // construct command to send

            //add command mnemonic to 'HC'
            string strMnemonic = "HC";

            //init param list string
            string strParamList = string.Empty;

            // construct param list to send (represents coordinates and angle)
            string strParamListEntry = arcCenterCoord1.ToString(m_strPrecision, System.Globalization.CultureInfo.InvariantCulture)
                + "," + arcCenterCoord2.ToString(m_strPrecision, System.Globalization.CultureInfo.InvariantCulture)
                + "," + arcSweepAngle.ToString(m_strPrecision, System.Globalization.CultureInfo.InvariantCulture);


            // append value
            strParamList += strParamListEntry;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strMnemonic + strParamList + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // A set command reply needs only the error number plus at least one more
                    // field. A one-field reply such as "0" is treated as an error, and its raw
                    // text becomes errstring.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";
                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Reaching this line means the device reported error number 0.
            return 0;
        }
    #endregion
    
		/// <summary>
        /// Gets current vector deceleration parameters for PT mode.
        /// </summary>
        /// <returns>Current vector deceleration value</returns>
        /// <returns>output errstring - an error satement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>//Gets Vector Deceleration to the software.
        /// int ret_val = Exception.HE_Get(out vectorDecelerationValue,errstring);</example>
        public int HE_Get(out float vectorDecelerationValue, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
            // float.MinValue marks a deceleration value that was not read.
            vectorDecelerationValue = float.MinValue;

            // No query is sent when the socket is absent.
            if (m_socket == null) //If not connected return error
            {
                // The text matches the -2 DeviceQuery path.
                errstring = m_resManager.GetString("Error_001");
                // The output keeps float.MinValue.
                return -1;
            }


            //Construct command

            //add command mnemonic 'HE' 
            string strMnemonic = "HE?";

            //init param list string
            string strParamList = string.Empty;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);


            // check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // The reply must split into the error number and the value, for example
                    // "0,2.5".
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else
                            {

                                // get vector decceleration Value
                                float value;
                                // Handles a trailing 'h' or 'H' and uses the invariant culture, so
                                // "2.5H" gives 2.5.
                                if (float.TryParse(strResponseArr[1].Trim().TrimEnd(chTermRd), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                    out value))
                                    vectorDecelerationValue = value;
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[1] + " converstion to float type";

                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Success requires an empty errstring.
            return 0;
        }

        /// <summary>
        /// This method programs a new vector deceleration value for PT mode deceleration.
        /// </summary>
        /// <param name="vectorDecelerationValue">New vector deceleration</param>
        /// <returns>output errstring - an error satement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>float vectorDecelerationValue= 1.2;
        /// int ret_val = Exception.HE(vectorDecelerationValue,errstring);</example>
        public int HE(float vectorDecelerationValue, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;

            // Nothing is sent while unconnected.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 path.
                errstring = m_resManager.GetString("Error_001");
                // Early exit that leaves errstring set.
                return -1;
            }

            // construct command to send

            //add command mnemonic to 'HE'
            string strMnemonic = "HE";

            //init param list string
            string strParamList = string.Empty;

            // construct param list to send (represents value)
            string strParamListEntry = vectorDecelerationValue.ToString(m_strPrecision, System.Globalization.CultureInfo.InvariantCulture);


            // append value
            strParamList += strParamListEntry;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strMnemonic + strParamList + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // At least two fields are required even for a set command, with the error
                    // number at index 0.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Returns 0 only when the device reported error 0.
            return 0;
        }

    #region HF Group 
        /// <summary>
        /// Is the amplifier powered on.
        /// </summary>
        /// <param name="isPoweredOn">Is amplifier state</param>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>bool isPoweredOn;
        /// int ret_val = Exception.HF_Get(out isPoweredOn,errstring);</example>
        public int HF_Get(out bool isPoweredOn, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
            // Starts as false, so a failed read reports the amplifier as off.
            isPoweredOn = false;


            //If not connected return error
            if (m_socket == null)
            {
                // The message is shared with the DeviceQuery -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // isPoweredOn stays false.
                return -1;
            }

            // Construct command

            // add command mnemonic to 'HF?'
            string strMnemonic = "HF?";

            //init param list string
            string strParamList = string.Empty;

            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;

            
            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            // check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    // Whitespace is trimmed before splitting, so a trailing line end does not add
                    // an extra field.
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // Two fields are required: the error number and the state flag.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else
                            {

                                // get is amplifier state
                                int returnValue = 0;
                                // Any non-zero integer maps to true, for example "0,1" or "0,2".
                                // This field is not stripped of a trailing 'h' or 'H', so "1H"
                                // fails to parse.
                                if (int.TryParse(strResponseArr[1].Trim(), out returnValue))
                                    isPoweredOn = Convert.ToBoolean(returnValue);
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[1] + " conversion to bool type";

                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Success requires an empty errstring.
            return 0;
        }

        /// <summary>
        /// Powers amplifier state
        /// </summary>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>int ret_val = Exception.HF(errstring);</example>
        public int HF(out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;

            // If not connected return error
            if (m_socket == null)
            {
                // No command is sent when there is no socket.
                errstring = m_resManager.GetString("Error_001");
                // errstring holds the no-connection text.
                return -1;
            }

            //Construct command

            //add command mnemonic to 'HF'
            string strMnemonic = "HF";

            //init param list string
            string strParamList = string.Empty;

            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // A reply consisting only of the error number is treated as an error.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            // check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";
                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();
                
                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Returns 0 only after error number 0.
            return 0;
        }
        #endregion

        /// <summary>
        /// Gets current vector jerk parameters for PT mode.
        /// </summary>
        /// <returns>Returns output vectorJerkValue - Returns  current vector jerk value</returns>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>float vectorJerkValue;
        /// int ret_val = Exception.HJ_Get(out vectorJerkValue,errstring);</example>
        public int HJ_Get(out float vectorJerkValue, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
            // float.MinValue marks a jerk value that was not read.
            vectorJerkValue= float.MinValue;

            // No query is sent when unconnected.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // The output keeps its sentinel.
                return -1;
            }


            //Construct command

            //add command mnemonic 'HJ' 
            string strMnemonic = "HJ?";

            //init param list string
            string strParamList = string.Empty;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);


            // check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // The reply needs the error number and the jerk value.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else
                            {

                                // Get Vector Jerk Value
                                float value;
                                // A trailing 'h' or 'H' is stripped and the invariant culture is
                                // used.
                                if (float.TryParse(strResponseArr[1].Trim().TrimEnd(chTermRd), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                    out value))
                                    vectorJerkValue = value;
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[1] + " converstion to float type";


                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";

                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Success requires an empty errstring.
            return 0;
        }

    #region HL Group 
        /// <summary>
        /// Gets target position from present coordinates.
        /// </summary>
        /// <returns>Returns target position from present coordinates </returns>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>//type is the actual type
        /// int ret_val = Exception.HL_Get(out ,type,int ,type,int,type,errstring);
        /// int ret_val = Exception.HL_Get(out Pos(x),Pos(y),2,errstring);
        /// int ret_val = Exception.HL_Get(out Pos(x),Pos(arr[]),2,errstring);</example>
        public int HL_Get(out float firstAxisTargetPos, out float[] nthAxisTargetPos, int nbItems, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
            // This sentinel is kept whenever the first axis is not parsed.
            firstAxisTargetPos = float.MinValue;
            // The array is allocated before the connection check, so the caller always receives
            // nbItems entries preset to float.MinValue, even on failure. A negative nbItems throws
            // at this line.
            nthAxisTargetPos = new float[nbItems];
            for (int i = 0; i < nbItems; i++)
                nthAxisTargetPos[i] = float.MinValue;

            // The output arrays are already allocated before this exit.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // The returned array is still full of float.MinValue.
                return -1;
            }


            //Construct command

            //add command mnemonic 'HL' 
            string strMnemonic = "HL?";

            //init param list string
            string strParamList = string.Empty;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);


            // check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // Accepts only responses with at least 1 + nbItems + 1 fields: index 0 is the
                    // error number, index 1 the first axis and indexes 2..nbItems+1 the other
                    // axes. With nbItems = 2 a response needs at least 4 fields, as in
                    // "0,1.5,2.0,3.25".
                    if (size >= (1 + nbItems + 1))//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else
                            {

                                // Get first and other axis Target Positions

                                // get first axis target position
                                float firstValue;
                                // A failure here does not stop the loop below, so other axes may
                                // still be filled.
                                if (float.TryParse(strResponseArr[1].Trim().TrimEnd(chTermRd), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
    out firstValue))
                                    firstAxisTargetPos = firstValue;
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[1] + " converstion to float type";
                                
                                //Read positions per axis
                                float[] AxisTargetPos = new float[nbItems];
                                // The field for axis ax sits at index ax + 2, after the error
                                // number and the first axis.
                                for (int ax = 0; ax < nbItems; ax++)
                                {
                                    // String.TrimEnd returns a new string and the result is
                                    // discarded here, so strResponse stays unchanged; each field
                                    // is trimmed on its own in the TryParse below.
                                    strResponse.TrimEnd(chTermRd);

                                    // get ax axis target position
                                    if (float.TryParse(strResponseArr[(ax + 2)].Trim().TrimEnd(chTermRd), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
    out AxisTargetPos[ax]))
                                        nthAxisTargetPos[ax] = AxisTargetPos[ax];
                                    else
                                        errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[(ax + 2)] + " converstion to float type";
                        
                                }




                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";

                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);


            // Success requires no parse failure on any axis.
            return 0;
        }

        /// <summary>
        /// This method programs a target position from present position.
        /// </summary>
        /// <param name="firstAxisTargetPos">first axis target position</param>
        /// <param name="nthAxisTargetPos">other axes target positions</param>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>//type is the actual type
        /// int ret_val = Exception.HL(,type,int ,type,int,type,errstring);
        /// int ret_val = Exception.HL(1.2,1.2,2,errstring);
        /// int ret_val = Exception.HL(1.2,arr[2],2,errstring);</example>
        public int HL(float firstAxisTargetPos, float[] nthAxisTargetPos, int nbItems, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;

            // Nothing is sent while unconnected, and nthAxisTargetPos is not touched.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // Returns before nthAxisTargetPos is indexed.
                return -1;
            }

            // construct command to send

            //add command mnemonic to 'HL'
            string strMnemonic = "HL";

            //init param list string
            string strParamList = string.Empty;

            // construct param list to send (represents value)

            // construct first entry of param list
            string strParamListEntry = firstAxisTargetPos.ToString(m_strPrecision, System.Globalization.CultureInfo.InvariantCulture);

            //init the rest of the params
            string strParamListEntryNth = string.Empty;
                
            // append first entry of param list to param list
            strParamList += strParamListEntry;

            //Read and add the rest of the params
            for (int axis = 0; axis < nbItems; axis++)
            {
                // construct 2:nbItems entries of param list
                strParamListEntryNth = nthAxisTargetPos[axis].ToString(m_strPrecision, System.Globalization.CultureInfo.InvariantCulture);


                // check if anything is leading the strParamListEntryNth value
                if (axis == 0 && string.IsNullOrEmpty(strParamListEntry))
                    strParamList += strParamListEntryNth;
                else
                    // append next entry of param list to param list with separator
                    strParamList += ("," + strParamListEntryNth);
            }
            // terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strMnemonic + strParamList + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                     //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // The reply must hold the error number and at least one more field.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";
                        

                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Returns 0 only after error number 0.
            return 0;
        }
    #endregion

    #region HN Group 
        /// <summary>
        /// This method gets the number of logical axes.
        /// </summary>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>int ret_val = Exception.HN_Get(errstring);</example>
        public int HN_Get(out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;

            // No query is sent when unconnected.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // Early exit with errstring set.
                return -1;
            }


            //Construct command

            //add command mnemonic 'HN' 
            string strMnemonic = "HN?";

            //init param list string
            string strParamList = string.Empty;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);


            // check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // Two fields are required, but only the error number is read. Any axis count
                    // in the reply is not returned to the caller.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);


            // Success requires an empty errstring.
            return 0;
        }

        /// <summary>
        /// This method sets the number of logical axes and associated the physical axis numbers with each.
        /// </summary>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>int ret_val = Exception.HN(int ,type,int ,type,int,type,errstring);
        /// int ret_val = Exception.HN(1,1,2,errstring);
        /// int ret_val = Exception.HN(1,arr[2],2,errstring);</example>
        public int HN(int firstPhysicalAxisNumber, int [] nthPhysicalAxisNumber, int nbItems, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;

            // Nothing is sent while unconnected.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // Returns before nthPhysicalAxisNumber is indexed.
                return -1;
            }

            // construct command to send

            //add command mnemonic to 'HN'
            string strMnemonic = "HN";

            //init param list string
            string strParamList = string.Empty;

            // construct param list to send (represents value)

            // construct first entry of param list
            string strParamListEntry = firstPhysicalAxisNumber.ToString(CultureInfo.InvariantCulture);

            //init the rest of the params
            string strParamListEntryNth = string.Empty;
                
            // append first entry of param list to param list
            strParamList += strParamListEntry;

            // Read and add the rest of the params
            for (int axis = 0; axis < nbItems; axis++)
            {
                // construct 2:nbItems entries of param list
                strParamListEntryNth = nthPhysicalAxisNumber[axis].ToString(CultureInfo.InvariantCulture);

                // check if anything is leading the strParamListEntryNth value
                if (axis == 0 && string.IsNullOrEmpty(strParamListEntry))
                    strParamList += strParamListEntryNth;
                else// append next entry of param list to param list with separator
                    strParamList += ("," + strParamListEntryNth);
            }
            
            // terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strMnemonic + strParamList + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);
            
            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                     //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // The reply must hold the error number and at least one more field.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Returns 0 only after error number 0.
            return 0;
        }
        #endregion

    #region HO Group 
        /// <summary>
        /// Gets the driver axis verification states.
        /// </summary>
        /// <returns>Returns state of the driver axis verification </returns>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>int iPoweredOn;
        /// int ret_val = Exception.HO_Get(out iPoweredOn,errstring);</example>
        public int HO_Get(out int iPoweredOn, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
			// int.MinValue marks a state that was not read.
			iPoweredOn = int.MinValue;

            // No query is sent when unconnected.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // iPoweredOn keeps int.MinValue.
                return -1;
            }


            //Construct command

            //add command mnemonic 'HO' 
            string strMnemonic = "HO?";

            //init param list string
            string strParamList = string.Empty;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);


            // check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // The reply must hold the error number and the state.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else
                            {

                                // get driver axis verification state
                                int value;
                                // NumberStyles.Any allows signs, grouping and whitespace. A
                                // trailing 'h' or 'H' is stripped first.
                                if (Int32.TryParse(strResponseArr[1].Trim().TrimEnd(chTermRd),
                                    System.Globalization.NumberStyles.Any,
                                    System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                    out value))
                                    iPoweredOn = value;
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[1] + " converstion to Int32 type";


                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);
                
            // Success requires an empty errstring.
            return 0;
        }

        /// <summary>
        /// This method verifies the state of the measurement axis.
        /// </summary>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>int ret_val = Exception.HO(errstring);</example>
        public int HO(out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;

            // Nothing is sent while unconnected.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // Early exit with errstring set.
                return -1;
            }

            // construct command to send

            //add command mnemonic to 'HO'
            string strMnemonic = "HO";

            //init param list string
            string strParamList = string.Empty;


            // terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                     //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // A reply consisting only of the error number counts as an error.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);


            // Returns 0 only after error number 0.
            return 0;
        }
        # endregion

    #region HP Group 
        /// <summary>
        /// This method gets present position of specified axes
        /// </summary>
        /// <param name="nthAxisCurrentPos">Outpu the axes present position</param>
        /// <param name="nbItems">number of current agruments</param>
        /// <param name="errstring">Outpu error statement</param>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>int ret_val = Exception.HP(out Pos[],2,errstring);</example>
        public int HP(out float [] nthAxisCurrentPos, int nbItems, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
            // The array is allocated before the connection check, so a caller always gets an array
            // of length nbItems, preset to float.MinValue, even when the call returns -1. A
            // negative nbItems throws here.
            nthAxisCurrentPos = new float[nbItems];
            // Each entry stays float.MinValue unless its field parses.
            for (int i = 0; i < nbItems; i++)
                nthAxisCurrentPos[i] = float.MinValue;

            // The array is already allocated before this exit.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // The caller still receives the array of sentinels.
                return -1;
            }


            //Construct command

            //add command mnemonic to 'HP'
            string strMnemonic = "HP";

            //init param list string
            string strParamList = string.Empty;

            // construct param list to send (represents axis numbers to query)

            // construct first entry of param list
            string strParamListEntry = string.Empty;
                
            // append first entry of param list to param list
            strParamList += strParamListEntry;

            //init the rest of the params
            string strParamListEntryNth = string.Empty;
                
            // read and add the rest of the params
            for (int axis = 0; axis < nbItems; axis++)
            {
                // construct 2:nbItems entries of param list
                strParamListEntryNth = string.Empty;

                // check if anything is leading the strParamListEntryNth value
                if (axis == 0 && string.IsNullOrEmpty(strParamListEntry))
                    strParamList += strParamListEntryNth;
                else
                    // append next entry of param list to param list with separator
                    strParamList += ("," + strParamListEntryNth);
            }
            // terminator
            string strTerm = string.Empty;

            // construct command string to send
            string strCommand = strMnemonic + strParamList + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                     //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // Accepts only responses with at least nbItems + 1 fields: index 0 is the
                    // error number and indexes 1..nbItems hold one position each. With nbItems = 3
                    // the response must split into at least 4 fields.
                    if (size >= (nbItems+1))//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else	// No error occured
                            {

                                // A parse failure on one axis sets errstring but the loop goes on,
                                // so later axes can still be filled; the whole call still returns
                                // -1, and every failed axis keeps float.MinValue.
                                float [] AxisCurrentPos = new float[nbItems];
                                // The field for axis ax sits at index ax + 1, just after the error
                                // number.
                                for (int ax = 0; ax < nbItems; ax++)
                                {
                                    // The result of TrimEnd is discarded, so strResponse is not
                                    // changed; the trimming that takes effect is applied to each
                                    // split field on the next line.
                                    strResponse.TrimEnd(chTermRd);
                                    // get Axis(value) position
                                    if (float.TryParse(strResponseArr[(ax + 1)].Trim().TrimEnd(chTermRd), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                        out AxisCurrentPos[ax]))
                                        nthAxisCurrentPos[ax] = AxisCurrentPos[ax];
                                    else
                                        errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[(ax + 1)] + " converstion to float type";
                                }
                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";

                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Success requires every axis field to parse.
            return 0;
        }
    #endregion

    #region HQ Group 
        /// <summary>
        /// Gets current SoftLimit Level
        /// </summary>
        /// <returns>Returns current SoftLimit Level value</returns>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>//Gets SoftLimit Level value from the software.
        /// int ret_val = Exception.HQ_Get(out currLevel,errstring);</example>
        public int HQ_Get(out int currentLevel, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
            // int.MinValue marks a level that was not read.
            currentLevel = int.MinValue;

            // No query is sent when unconnected.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // currentLevel keeps int.MinValue.
                return -1;
            }


            //Construct command

            //add command mnemonic 'HQ' 
            string strMnemonic = "HQ?";

            //init param list string
            string strParamList = string.Empty;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;


            //init command response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);


            // check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // The reply must hold the error number and the level.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else
                            {

                                // get SoftLimit Level
                                int value;
                                // A trailing 'h' or 'H' is stripped and the invariant culture is
                                // used.
                                if (Int32.TryParse(strResponseArr[1].Trim().TrimEnd(chTermRd),
                                    System.Globalization.NumberStyles.Any,
                                    System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                    out value))
                                    currentLevel = value;
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[1] + " converstion to Int32 type";
                      
                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //check if error string is empty
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Success requires an empty errstring.
            return 0;
        }

        /// <summary>
        /// This method programs an action to be taken on a soft limit detection event.
        /// </summary>
        /// <param name="desiredLevel">Action to be taken for soft limit</param>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>int desiredLevel = 1;
        /// int ret_val = Exception.HQ(desiredLevel,errstring);</example>
        public int HQ(int desiredLevel, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;

            // Nothing is sent while unconnected.
            if (m_socket == null) //If not connected return error
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // Early exit with errstring set.
                return -1;
            }

            // construct command to send

            // add command mnemonic to 'HQ'
            string strMnemonic = "HQ";

            //init param list string
            string strParamList = string.Empty;

            // construct param list to send (represents level value)
            string strParamListEntry = desiredLevel.ToString(CultureInfo.InvariantCulture);


            // append first entry of param list
            strParamList += strParamListEntry;


            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strMnemonic + strParamList + strTerm;


            //init response string
            string strResponse = string.Empty;

            //Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // The reply must hold the error number and at least one more field.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);


            // Returns 0 only after error number 0.
            return 0;
        }
    #endregion

    #region HS Group 
        /// <summary>
        /// Is the motion stopped.
        /// </summary>
        /// <param name="isStopped">Is motion stopped state</param>
        /// <returns>Returns output errstring - an error statement if command not successful</returns>
        /// <returns>Returns 0 if successful and -1 if not</returns>
        /// <example>bool isStopped;
        /// int ret_val = Exception.HS_Get(out isStopped,errstring);</example>
        public int HS_Get(out bool isStopped, out string errstring)
        {
            //Set output error string to empty
            errstring = string.Empty;
            // Starts as false, so a failed read reports motion as not stopped.
            isStopped = false;

            //If not connected return error
            if (m_socket == null)
            {
                // The text is shared with the -2 branch.
                errstring = m_resManager.GetString("Error_001");
                // isStopped stays false.
                return -1;
            }

            // Construct command

            //add command mnemonic to 'HS?'
            string strMnemonic = "HS?";

            //init param list string
            string strParamList = string.Empty;

            //terminator
            string strTerm = string.Empty;


            // construct command string to send
            string strCommand = strParamList + strMnemonic + strTerm;
            
            //init response string
            string strResponse = string.Empty;

            // Query the device and get response from it
            int iRet = m_socket.DeviceQuery(strCommand, out strResponse);

            //Check if query was successful
            if (iRet == 0)
            {
                //Check if a response was returned
                if (strResponse.Length > 0)
                {
                    //trim response
                    strResponse = strResponse.Trim();

                    //returned error number
                    int retVal = 0;

                    //split response
                    string[] strResponseArr = strResponse.Split(',');

                    //get size of split resp array
                    int size = strResponseArr.Length;

                    //Read termination character

                    //init Response termination character string
                    char[] chTermRd = { 'h', 'H' };


                    // Two fields are required: the error number and the flag.
                    if (size >= 2)//response element meets min include trailing '\r'
                    {
                        //get ret val from startResp array
                        if (Int32.TryParse(strResponseArr[0], out retVal))
                        {
                            //check if command was executed with no errors
                            if (retVal != 0)
                                errstring = retVal.ToString();
                            else
                            {

                                // get is motion stopped?
                                int returnValue = 0;
                                // Any non-zero integer means stopped. A trailing 'h' or 'H' is not
                                // stripped from this field.
                                if (int.TryParse(strResponseArr[1].Trim(), out returnValue))
                                    isStopped = Convert.ToBoolean(returnValue);
                                else
                                    errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[1] + " conversion to bool type";

                            }
                        }
                        else
                            errstring = strCommand + "() has failed: An Error has occurred during " + strResponseArr[0] + " converstion to int type";


                    }
                    else
                        errstring = strResponse;
                }
                else // no resposne to query
                {
                    //Get appropriate error return
                    LogResponseError("Error_005", out errstring, strCommand, strResponse);
                }
            }
            else if (iRet == -2) //null param in
                errstring = m_resManager.GetString("Error_001");
            else if (iRet == -1) // error occurred
            {
                //Get Error
                string strErr = m_socket.GetLastError();

                //No errors reported
                if (strErr.Length == 0)
                    errstring = m_resManager.GetString("Error_007");
                else
                    errstring = strErr;
            }

            //Check output error message and return -1 if an error has occured otherwise return 0
            if (!string.IsNullOrEmpty(errstring))
                return (-1);

            // Success requires an empty errstring.
            return 0;
        }
        #endregion
    }
}
