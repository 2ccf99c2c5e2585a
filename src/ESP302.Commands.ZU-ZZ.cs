using System;
using Pelrevan.ESP302;
using System.Resources;
using Pelrevan.Communication.TCPIP;
using System.Globalization;


// ***********************************
/// <summary>
/// CommandInterface for ESP302 series controllers
/// </summary>
// ***********************************

namespace CommandInterfaceESP302
{
    public partial class ESP302
    {
        #region API
        /// <summary>
        /// This reads the system configuration with the ZU query. It returns 0 with the value, or
        /// -1 with errstring set.
        /// </summary>
        public int ZU(out int espSystemConfiguration, out string errstring)
        {
            errstring = string.Empty;
            // This stays int.MinValue on every failure path, so callers should check the return
            // code before using it.
            espSystemConfiguration = int.MinValue;

            // This check stops DeviceQuery from being called on a null socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001"); //Controller is not instantiated
                return -1;
            }

            string prefix = "ZU";
            string paramString = string.Empty;
            string suffix = string.Empty;
            // paramString and suffix are empty, so the command is just "ZU".
            string cmd = paramString + prefix + suffix;
            string response = string.Empty;

            int retCode = m_socket.DeviceQuery(cmd, out response);

            if (retCode == 0)//if the command has been sent to and answered by the controller
            {
                if (response.Length > 0)
                {
                    // Trimming before the split keeps trailing line ends out of the last field.
                    response = response.Trim(); //Remove leading and trailing White space.
                    int errCode = 0;

                    //response format xx,xxxxh.
                    //errcode is the number before ','. ESP302 bit type parameter is hex format so h at the end
                    //has a number. eg., 3fah

                    string[] paramStrings = response.Split(',');
                    int length = paramStrings.Length;
                    char[] trimChars = { 'h', 'H' };
                    // A reply without a comma ends up as one element, and the whole trimmed reply
                    // becomes the error text.
                    if (length >= 2) //at least 2 parameters
                    {
                        //retrieve number before ','
                        if (int.TryParse(paramStrings[0], out errCode))
                        {
                            // A non-zero controller code is returned as just its number, for
                            // example "7", with no text looked up.
                            if (errCode != 0)
                            {
                                errstring = errCode.ToString(); //display the error number
                            }
                            else //the next parameter is int32. One bit means this and that
                            {
                                int result = 0;
                                // Trim comes first so the TrimEnd reaches the suffix even with a
                                // space before it. HexNumber accepts no sign and no "0x" prefix.
                                // For example "3fah" becomes 3FA hex, which is 1018, and
                                // "FFFFFFFFh" becomes -1 because all 32 bits go into the int.
                                if (int.TryParse(paramStrings[1].Trim().TrimEnd(trimChars), NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat, out result)) //can be converted into int32
                                {
                                    espSystemConfiguration = result;
                                }
                                else
                                {
                                    errstring = cmd + "() has failed: An Error has occurred during " + paramStrings[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else//if errorcode is not number
                        {
                            errstring = cmd + "() has failed: An Error has occurred during " + paramStrings[0] + " converstion to int type"; //this shouldn't happen. 
                        }
                    }
                    else // not enough parameters
                    {
                        errstring = response; //parameter error probably. display it
                    }
                }
                else //no response 
                {
                    LogResponseError("Error_005", out errstring, cmd, response); //no response for the query command
                }
            }
            else if (retCode == -2) //command has not been sent
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retCode == -1) //error is encountered
            {
                string err = m_socket.GetLastError();
                if (err.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007"); //Exception Thrown (Callstack)
                }
                else
                {
                    errstring = err; //ESP302 Exception Thrown (%s)";
                }
            }

            // Success is decided only by errstring being empty, so every failure branch above must
            // leave a non-empty text.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// This reads the same configuration with the "ZZ?" query, and the reply format matches ZU.
        /// </summary>
        public int ZZ_Get(out int systemConfiguration, out string errstring)
        {
            errstring = string.Empty;
            // This stays int.MinValue on every failure path, so callers should check the return
            // code before using it.
            systemConfiguration = int.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001"); //Controller is not instantiated
                return -1;
            }

            string prefix = "ZZ?";
            string paramString = string.Empty;
            string suffix = string.Empty;
            string cmd = paramString + prefix + suffix;
            string response = string.Empty;

            int retCode = m_socket.DeviceQuery(cmd, out response);

            if (retCode == 0)//if the command has been sent to and answered by the controller
            {
                if (response.Length > 0)
                {
                    response = response.Trim(); //Remove leading and trailing White space.
                    int errCode = 0;

                    //response format xx,xxxxh.
                    //errcode is the number before ','. system configuration is bit type parameter so h at the end
                    //has a number. eg., 3fah

                    string[] paramStrings = response.Split(',');
                    int length = paramStrings.Length;
                    char[] trimChars = { 'h', 'H' };
                    // A reply without a comma ends up as one element, and the whole trimmed reply
                    // becomes the error text.
                    if (length >= 2) //at least 2 parameters
                    {
                        //retrieve number before ','
                        if (int.TryParse(paramStrings[0], out errCode))
                        {
                            if (errCode != 0)
                            {
                                errstring = errCode.ToString(); //display the error number
                            }
                            else //the next parameter is int32.
                            {
                                int result = 0;
                                // This parses exactly as in ZU: "0,3fah" gives 1018, and a value
                                // over 7FFFFFFF hex comes back negative.
                                if (int.TryParse(paramStrings[1].Trim().TrimEnd(trimChars), NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat, out result)) //can be converted into int32
                                {
                                    systemConfiguration= result;
                                }
                                else
                                {
                                    errstring = cmd + "() has failed: An Error has occurred during " + paramStrings[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else//if errorcode is not number
                        {
                            errstring = cmd + "() has failed: An Error has occurred during " + paramStrings[0] + " converstion to int type"; //this shouldn't happen. 
                        }
                    }
                    else // not enough parameters
                    {
                        errstring = response; //parameter error probably. display it
                    }
                }
                else //no response 
                {
                    LogResponseError("Error_005", out errstring, cmd, response); //no response for the query command
                }
            }
            else if (retCode == -2) //command has not been sent
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retCode == -1) //error is encountered
            {
                string err = m_socket.GetLastError();
                if (err.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007"); //Exception Thrown (Callstack)
                }
                else
                {
                    errstring = err; //ESP302 Exception Thrown (%s)";
                }
            }

            // Success is decided only by errstring being empty, so every failure branch above must
            // leave a non-empty text.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// This writes the system configuration with ZZ and treats a zero error code in the reply
        /// as success.
        /// </summary>
        public int ZZ(int systemConfiguration, out string errstring)
        {
            errstring = string.Empty;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001"); //Controller is not instantiated
                return -1;
            }

            string prefix = "ZZ";
            // The value is sent as invariant decimal, never as hex. For example 1018 becomes
            // "ZZ1018" and -1 becomes "ZZ-1".
            string paramString = systemConfiguration.ToString(CultureInfo.InvariantCulture);
            string suffix = string.Empty;
            string cmd = prefix + paramString + suffix;
            string response = string.Empty;

            int retCode = m_socket.DeviceQuery(cmd, out response);

            if (retCode == 0)//if the command has been sent to and answered by the controller
            {
                if (response.Length > 0)
                {
                    response = response.Trim(); //Remove leading and trailing White space.
                    int errCode = 0;

                    //response format xx,...
                    //errcode is the number before ','.

                    string[] paramStrings = response.Split(',');
                    int length = paramStrings.Length;
                    // A reply without a comma ends up as one element, and the whole trimmed reply
                    // becomes the error text.
                    if (length >= 2) //at least 2 parameters
                    {
                        //retrieve number before ','
                        if (int.TryParse(paramStrings[0], out errCode))
                        {
                            // Only the error code is checked, and any fields after the comma are
                            // ignored.
                            if (errCode != 0)
                            {
                                errstring = errCode.ToString(); //display the error number
                            }
                        }
                        else//if errorcode is not number
                        {
                            errstring = cmd + "() has failed: An Error has occurred during " + paramStrings[0] + " converstion to int type"; //this shouldn't happen. 
                        }
                    }
                    else // not enough parameters
                    {
                        errstring = response; //parameter error probably. display it
                    }
                }
                else //no response 
                {
                    LogResponseError("Error_005", out errstring, cmd, response); //no response for the query command
                }
            }
            else if (retCode == -2) //command has not been sent
            {
                errstring = m_resManager.GetString("Error_001");
            }
            else if (retCode == -1) //error is encountered
            {
                string err = m_socket.GetLastError();
                if (err.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007"); //Exception Thrown (Callstack)
                }
                else
                {
                    errstring = err; //ESP302 Exception Thrown (%s)";
                }
            }

            // Success is decided only by errstring being empty, so every failure branch above must
            // leave a non-empty text.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// This only sets errorDesc to the resource text for the given key.
        /// </summary>
        private void LogResponseError(string resourceErrorString, out string errorDesc, string command, string response)
        {
            errorDesc = m_resManager.GetString(resourceErrorString);
        }

        /// <summary>
        /// Each char gives one row holding its low 8 bits, least significant first. For example 'A'
        /// (65) gives 1,0,0,0,0,0,1,0. Bits above the eighth are dropped, and an empty string gives
        /// a 0-by-8 array.
        /// </summary>
        private int[,] ConvertStringToBitArray(string s)
        {
            int[,] bits = new int[s.Length, 8];

            for (int i = 0; i < s.Length; i++)
            {
                int cVal = s[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    bits[i, bit] = cVal % 2;
                    cVal /= 2;
                }
            }
            return bits;
        }
        #endregion
    }
}
