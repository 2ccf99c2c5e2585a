namespace CommandInterfaceESP302
{
    using System;
    using System.Resources;
    using Pelrevan.Communication;
    using Pelrevan.Communication.TCPIP;
    using System.Globalization;

    /// <summary>
    /// This class allows to control devices via TCP/IP
    /// </summary>
    public partial class ESP302
    {
        /// <summary> ESP302 command BL</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="doEnable">0 = the axis is diabled; otherwise the axis in enabled</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to enable or disable a backlash compensation algorithm
        /// with the current direction of motion. Backlash correction is used to compensate
        /// for the gear play between the motor and the stage. By default, backlash correction is
        /// disabled. To see how to optimize backlash compensation, refer to the ESP300 User's Manual, 
        /// SMC Tuning section.
        /// 
        /// Remember to save parameters (see command SM) and activate parameters 
        /// (see command SA).
        /// </summary>
        public int BL(int axisNumber, int doEnable, out string errstring)
        {
            // errstring starts empty because the final check treats an empty text as success.
            errstring = string.Empty;
            // Nothing is sent without a socket. The caller gets resource text "Error_001" and -1.
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }
            string strGeneralCommandSubString = "BL";
            // Numbers are always formatted with the invariant culture, so the command text does
            // not depend on the machine locale.
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
            string strDoEnable = doEnable.ToString(CultureInfo.InvariantCulture.NumberFormat);
            // Axis number, mnemonic and value are joined with no separator, so BL(2, 1) sends
            // "2BL1". doEnable is sent as given and is not reduced to 0 or 1, so BL(1, 5) sends
            // "1BL5".
            string strCommand = strAxisNumber + strGeneralCommandSubString+ strDoEnable;
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // A reply needs at least two comma-separated fields, the first being the error
                    // code. A shorter reply, such as one with no comma at all, is handed back
                    // whole as the error text.
                    if (valStringNumber >= 2)
                    {
                        // The command string goes into the message so the caller can tell which
                        // command drew a reply whose first field is not a number.
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            // A nonzero leading field is the controller's error code and is
                            // returned as its decimal text, so the reply "7,0" gives errstring
                            // "7".
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    // A reply that is empty after a successful exchange is turned into error text
                    // through LogResponseError with resource "Error_005".
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                // A result of -2 reports the same resource text as a missing socket, so callers
                // cannot tell the two apart.
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                // A result of -1 uses the socket's own last error and falls back to resource
                // "Error_007" when that text is empty.
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;
                    }
                }
            }
            
            // This test alone decides the return value, so any failure branch added above must
            // leave errstring non-empty or the method reports 0.
            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command BM?</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="bitNumber">any int value</param>
        /// <param name="bitLevel">0 = not enabled; otherwise enabled</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to request the level of a programmable bit wired to 
        /// the motion controller card of the ESP300. Depending on your configuration, 
        /// up to 8 inputs are available.
        /// </summary>
        public int BM_Get(int axisNumber, out int bitNumber, out bool bitLevel, out string errstring)
        {
			// The out values get sentinels before anything else, so every early return leaves them
			// assigned. bitNumber equal to int.MinValue means no value was read.
			errstring = string.Empty;
			bitNumber = int.MinValue;
			bitLevel = false;
            
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

			string strGeneralCommandSubString = "BM?";
			string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
			string strValue = string.Empty;


			// strValue is empty, so the query is just axis plus mnemonic, for example "1BM?".
			string strCommand = strAxisNumber +strGeneralCommandSubString + strValue;
			
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
			if (ret == 0)
            {
				if (strResult.Length > 0)
				{
					strResult = strResult.Trim();
					int errorCode = 0;
					string[] valStrings = strResult.Split(',');
					int valStringNumber = valStrings.Length;
					char[] charsToTrim = { 'h', 'H' };
					// A successful reply needs three fields: error code, bit number and level. A
					// reply with fewer fields is returned as the error text.
					if (valStringNumber >= 3)
					{
						if (false == int.TryParse(valStrings[0], out errorCode))
						{
							errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
						}
						else
						{
							// The later fields are read only when the error code is 0. On a
							// nonzero code the outputs keep their sentinels.
							if (errorCode != 0)
							{
								errstring = errorCode.ToString();
							}
							else
							{
								//Get BitNumber from Network received by module
								int iBitNumber;
								// The reply may carry the bit number with a trailing 'h' or 'H',
								// which is stripped before the invariant-culture parse, so "3h"
								// yields 3. On failure bitNumber keeps int.MinValue.
								if (int.TryParse(valStrings[1].Trim().TrimEnd(charsToTrim), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out iBitNumber))
								{
                                    bitNumber = iBitNumber;
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[1] + " converstion to Int32 type"; 
								}
								// Get bitLevel from Network received by module
								int iEnable;
								// This runs even when the bit number failed to parse, so both
								// conversions are always attempted and errstring holds the text of
								// the last one that failed. Any nonzero value maps to true through
								// Convert.ToBoolean, so "2" gives true.
								if (int.TryParse(valStrings[2].Trim(), out iEnable))
								{
                                    bitLevel = Convert.ToBoolean(iEnable);
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[2] + " conversion to bool type";
								}
							}
						}
					}
					else
					{
						errstring = strResult;
					}
				}
				else
				{
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
				}
			}
			else
			{
				if (-2 == ret)
				{
                    errstring = m_resManager.GetString("Error_001");
				}
				if (-1 == ret)
				{
					string tmpString = m_socket.GetLastError();
					if (0 == tmpString.Length)
					{
                        errstring = m_resManager.GetString("Error_007");
					}
					else
					{
						errstring = tmpString;
						
					}
				}
			}
			if(!string.IsNullOrEmpty(errstring))
				return -1;
			else
				return 0;
        }

        /// <summary> ESP302 command BM</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="bitNumber">any int value</param>
        /// <param name="bitLevel">0 = not enabled; otherwise enabled</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to set the level of a programmable bit wired to the motion 
        /// controller card of the ESP300. Depending on your configuration, up to 8 outputs 
        /// are available; they can be used to disable a stage driver or to generate a trigger, 
        /// for example.
        /// </summary>
        public int BM(int axisNumber, int bitNumber, bool bitLevel, out string errstring)
        {
            errstring = string.Empty;

            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "BM";
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
            // The level is sent as 0 or 1 after the bit number, so BM(1, 3, true) sends "1BM3,1".
            // The bit number is not range-checked here.
            string strValue = bitNumber.ToString(CultureInfo.InvariantCulture.NumberFormat) + ',' + Convert.ToInt32(bitLevel).ToString(CultureInfo.InvariantCulture.NumberFormat);

            string strCommand = strAxisNumber + strGeneralCommandSubString + strValue;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // Only the leading error code is examined. Any further fields in the reply are
                    // ignored.
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command BN?</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="isEnabled">0 = the axis is diabled; otherwise the axis in enabled</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to enable or disable the backlash compensation algorithm with the 
        /// current direction of motion. Backlash correction is used to compensate for the gear play 
        /// between the motor and the stage. By default, backlash correction is disabled.
        /// </summary>
        public int BN_Get(int axisNumber, out bool isEnabled, out string errstring)
        {
			errstring = string.Empty;
			// false is also the value for a read disabled state, so only the return value shows
			// whether isEnabled was actually read.
			isEnabled = false;
            
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

			string strGeneralCommandSubString = "BN?";
			string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
			string strValue = string.Empty;


			string strCommand = strAxisNumber +strGeneralCommandSubString + strValue;
			
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
			if (ret == 0)
            {
				if (strResult.Length > 0)
				{
					strResult = strResult.Trim();
					int errorCode = 0;
					string[] valStrings = strResult.Split(',');
					int valStringNumber = valStrings.Length;
					char[] charsToTrim = { 'h', 'H' };
					// Two fields are required: error code and enable flag.
					if (valStringNumber >= 2)
					{
						if (false == int.TryParse(valStrings[0], out errorCode))
						{
							errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
						}
						else
						{
							if (errorCode != 0)
							{
								errstring = errorCode.ToString();
							}
							else
							{
								//Get doEnable from Network received by module
								int iEnable;
								// Parsed with the current culture's default integer style. Any
								// nonzero value, not just 1, reads as enabled.
								if (int.TryParse(valStrings[1].Trim(), out iEnable))
								{
									isEnabled = Convert.ToBoolean(iEnable);
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[1] + " conversion to bool type"; 
								}
							}
						}
					}
					else
					{
						errstring = strResult;
					}
				}
				else
				{
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
				}
			}
			else
			{
				if (-2 == ret)
				{
                    errstring = m_resManager.GetString("Error_001");
				}
				if (-1 == ret)
				{
					string tmpString = m_socket.GetLastError();
					if (0 == tmpString.Length)
					{
                        errstring = m_resManager.GetString("Error_007");
					}
					else
					{
						errstring = tmpString;
						
					}
				}
			}
			if(!string.IsNullOrEmpty(errstring))
				return -1;
			else
				return 0;
        }

        /// <summary> ESP302 command BN</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="doEnable">0 = the axis is diabled; otherwise the axis in enabled</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to enable or disable the backlash compensation algorithm with 
        /// the current direction of motion. Backlash correction is used to compensate for 
        /// the gear play between the motor and the stage. By default, backlash correction is disabled.
        /// 
        /// Remember to save parameters (see command SM) and activate parameters (see command SA).
        /// </summary>
        public int BN(int axisNumber, bool doEnable, out string errstring)
        {
            errstring = string.Empty;
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "BN";
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
            // The bool is sent as "0" or "1", so BN(2, false) sends "2BN0".
            string strDoEnable = Convert.ToInt32(doEnable).ToString(CultureInfo.InvariantCulture.NumberFormat);

            string strCommand = strAxisNumber + strGeneralCommandSubString + strDoEnable;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // The setter reply is checked only for the error code in its first field.
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }

            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command BO?</summary>
        /// <param name="portsDirection">on = output; off = input</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to request the direction of the 8 programmable input/output 
        /// bits wired to the motion controller card of the ESP300.
        /// </summary>
        public int BO_Get(out int portsDirection, out string errstring)
        {
			errstring = string.Empty;
			// int.MinValue marks the direction as not read. It stays there on every failure path.
			portsDirection = int.MinValue;
            
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

			string strGeneralCommandSubString = "BO?";
			string strValue = string.Empty;


			// This command has no axis prefix, so the text sent is exactly "BO?".
			string strCommand = strGeneralCommandSubString + strValue;
			
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
			if (ret == 0)
            {
				if (strResult.Length > 0)
				{
					strResult = strResult.Trim();
					int errorCode = 0;
					string[] valStrings = strResult.Split(',');
					int valStringNumber = valStrings.Length;
					char[] charsToTrim = { 'h', 'H' };
					if (valStringNumber >= 2)
					{
						if (false == int.TryParse(valStrings[0], out errorCode))
						{
							errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
						}
						else
						{
							if (errorCode != 0)
							{
								errstring = errorCode.ToString();
							}
							else
							{
								//Get portsDirection from Network received by module
								int iPortsDirection;
								// A trailing 'h' or 'H' is stripped before parsing, so "15h" would
								// give 15. On failure portsDirection keeps its sentinel.
								if (int.TryParse(valStrings[1].Trim().TrimEnd(charsToTrim), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out iPortsDirection))
								{
                                    portsDirection = iPortsDirection;
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[1] + " converstion to Int32 type"; 
								}
							}
						}
					}
					else
					{
						errstring = strResult;
					}
				}
				else
				{
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
				}
			}
			else
			{
				if (-2 == ret)
				{
                    errstring = m_resManager.GetString("Error_001");
				}
				if (-1 == ret)
				{
					string tmpString = m_socket.GetLastError();
					if (0 == tmpString.Length)
					{
                        errstring = m_resManager.GetString("Error_007");
					}
					else
					{
						errstring = tmpString;
						
					}
				}
			}
			if(!string.IsNullOrEmpty(errstring))
				return -1;
			else
				return 0;
        }

        /// <summary> ESP302 command BO</summary>
        /// <param name="portsDirection">on = output; off = input</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to set the direction of the 8 programmable input/output 
        /// bits wired to the motion controller card of the ESP300.
        /// </summary>
        public int BO(int portsDirection, out string errstring)
        {
            errstring = string.Empty;

            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "BO";
            string strAxisNumber = string.Empty;
            string strValue = portsDirection.ToString(CultureInfo.InvariantCulture.NumberFormat);

            // strAxisNumber is empty, so BO(15) sends "BO15". portsDirection is passed through
            // unchanged with no range check.
            string strCommand = strAxisNumber + strGeneralCommandSubString + strValue;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command BP?</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="bitNumberJogNegative">any int value</param>
        /// <param name="bitNumberJogPositive">any int value</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to request the bits are used to jog an axis in the 
        /// negative and position directions.
        /// </summary>
        public int BP_Get(int axisNumber, out int bitNumberJogNegative, out int bitNumberJogPositive, out string errstring)
        {
			errstring = string.Empty;
			// Both jog bits start at int.MinValue so a caller can see which one was never filled.
			bitNumberJogNegative = int.MinValue;
			bitNumberJogPositive = int.MinValue;
            
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

			string strGeneralCommandSubString = "BP?";
			string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
			string strValue = string.Empty;


			string strCommand = strAxisNumber +strGeneralCommandSubString + strValue;
			
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
			if (ret == 0)
            {
				if (strResult.Length > 0)
				{
					strResult = strResult.Trim();
					int errorCode = 0;
					string[] valStrings = strResult.Split(',');
					int valStringNumber = valStrings.Length;
					char[] charsToTrim = { 'h', 'H' };
					// Three fields are required: error code, negative jog bit and positive jog
					// bit.
					if (valStringNumber >= 3)
					{
						if (false == int.TryParse(valStrings[0], out errorCode))
						{
							errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
						}
						else
						{
							if (errorCode != 0)
							{
								errstring = errorCode.ToString();
							}
							else
							{
								//Get bitNumberJogNegative from Network received by module
								int iBitNumberJogNegative;
								// The two jog bits are parsed independently. If only one fails,
								// the other output still holds its parsed value while the method
								// returns -1, so callers must check the return before using
								// either.
								if (int.TryParse(valStrings[1].Trim().TrimEnd(charsToTrim), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out iBitNumberJogNegative))
								{
                                    bitNumberJogNegative = iBitNumberJogNegative;
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[1] + " converstion to Int32 type"; 
								}
								//Get bitNumberJogPositive from Network received by module
								int iBitNumberJogPositive;
								// A failure here overwrites any text set for the negative bit, so
								// errstring names only the positive field in that case.
								if (int.TryParse(valStrings[2].Trim().TrimEnd(charsToTrim), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out iBitNumberJogPositive))
								{
                                    bitNumberJogPositive = iBitNumberJogPositive;
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[2] + " converstion to Int32 type"; 
								}
							}
						}
					}
					else
					{
						errstring = strResult;
					}
				}
				else
				{
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
				}
			}
			else
			{
				if (-2 == ret)
				{
                    errstring = m_resManager.GetString("Error_001");
				}
				if (-1 == ret)
				{
					string tmpString = m_socket.GetLastError();
					if (0 == tmpString.Length)
					{
                        errstring = m_resManager.GetString("Error_007");
					}
					else
					{
						errstring = tmpString;
						
					}
				}
			}
			if(!string.IsNullOrEmpty(errstring))
				return -1;
			else
				return 0;
        }

        /// <summary> ESP302 command BP</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="bitNumberJogNegative">any int value</param>
        /// <param name="bitNumberJogPositive">any int value</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to set the bits are used to jog an axis in the negative and 
        /// position directions. If both bits are the same, the jogging is disabled. Although normally 
        /// used for programmable hardware travel limits, the BP command may be used for any digital
        /// signal. However, note that up to 8 programmable I/O bits are available (bit 0 to bit 7).
        /// 
        /// Remember to save parameters (see command SM) and activate parameters (see command SA).
        /// </summary>
        public int BP(int axisNumber, int bitNumberJogNegative, int bitNumberJogPositive, out string errstring)
        {
            errstring = string.Empty;

            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "BP";
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
            string strValue =
                 bitNumberJogNegative.ToString(CultureInfo.InvariantCulture.NumberFormat) + ',' + bitNumberJogPositive.ToString(CultureInfo.InvariantCulture.NumberFormat);

            // The negative bit comes first, so BP(1, 2, 5) sends "1BP2,5".
            string strCommand = strAxisNumber + strGeneralCommandSubString + strValue;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command BQ?</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="isEnabled">0 = not enabled; otherwise enabled</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to read the enable status of the software limit function.
        /// </summary>
        public int BQ_Get(int axisNumber, out bool isEnabled, out string errstring)
        {
			errstring = string.Empty;
			// isEnabled defaults to false, so a failed read looks like a disabled state unless the
			// return value is checked.
			isEnabled = false;
            
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

			string strGeneralCommandSubString = "BQ?";
			string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
			string strValue = string.Empty;


			string strCommand = strAxisNumber +strGeneralCommandSubString + strValue;
			
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
			if (ret == 0)
            {
				if (strResult.Length > 0)
				{
					strResult = strResult.Trim();
					int errorCode = 0;
					string[] valStrings = strResult.Split(',');
					int valStringNumber = valStrings.Length;
					char[] charsToTrim = { 'h', 'H' };
					if (valStringNumber >= 2)
					{
						if (false == int.TryParse(valStrings[0], out errorCode))
						{
							errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
						}
						else
						{
							if (errorCode != 0)
							{
								errstring = errorCode.ToString();
							}
							else
							{
								//Get isEnabled from Network received by module
								int iEnable;
								// Any nonzero flag reads as enabled, as in the other enable
								// queries.
								if (int.TryParse(valStrings[1].Trim(), out iEnable))
								{
									isEnabled = Convert.ToBoolean(iEnable);
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[1] + " conversion to bool type"; 
								}
							}
						}
					}
					else
					{
						errstring = strResult;
					}
				}
				else
				{
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
				}
			}
			else
			{
				if (-2 == ret)
				{
                    errstring = m_resManager.GetString("Error_001");
				}
				if (-1 == ret)
				{
					string tmpString = m_socket.GetLastError();
					if (0 == tmpString.Length)
					{
                        errstring = m_resManager.GetString("Error_007");
					}
					else
					{
						errstring = tmpString;
						
					}
				}
			}
			if(!string.IsNullOrEmpty(errstring))
				return -1;
			else
				return 0;
        }

        /// <summary> ESP302 command BQ</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="doEnable">0 = disabled; otherwise enabled</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to enable or disable the software limits function. 
        /// 
        /// Remember to save parameters (see command SM) and activate parameters (see command SA).
        /// </summary>
        public int BQ(int axisNumber, bool doEnable, out string errstring)
        {
            errstring = string.Empty;
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "BQ";
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
            // The bool is sent as 0 or 1, so BQ(1, true) sends "1BQ1".
            string strDoEnable = Convert.ToInt32(doEnable).ToString(CultureInfo.InvariantCulture.NumberFormat);

            string strCommand = strAxisNumber + strGeneralCommandSubString + strDoEnable;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }

            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command CL?</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="updateInterval">any int value</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to request the linear compensation update interval.
        /// </summary>
        public int CL_Get(int axisNumber, out int updateInterval, out string errstring)
        {
			errstring = string.Empty;
			// int.MinValue marks the interval as not read.
			updateInterval = int.MinValue;
            
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

			string strGeneralCommandSubString = "CL?";
			string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
			string strValue = string.Empty;


			string strCommand = strAxisNumber +strGeneralCommandSubString + strValue;
			
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
			if (ret == 0)
            {
				if (strResult.Length > 0)
				{
					strResult = strResult.Trim();
					int errorCode = 0;
					string[] valStrings = strResult.Split(',');
					int valStringNumber = valStrings.Length;
					char[] charsToTrim = { 'h', 'H' };
					if (valStringNumber >= 2)
					{
						if (false == int.TryParse(valStrings[0], out errorCode))
						{
							errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
						}
						else
						{
							if (errorCode != 0)
							{
								errstring = errorCode.ToString();
							}
							else
							{
								//Get updateInterval from Network received by module
								int iUpdateInterval;
								// A trailing 'h' or 'H' is stripped and the value is parsed with
								// the invariant format, so "10h" gives 10.
								if (int.TryParse(valStrings[1].Trim().TrimEnd(charsToTrim), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out iUpdateInterval))
								{
                                    updateInterval = iUpdateInterval;
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[1] + " converstion to Int32 type"; 
								}
							}
						}
					}
					else
					{
						errstring = strResult;
					}
				}
				else
				{
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
				}
			}
			else
			{
				if (-2 == ret)
				{
                    errstring = m_resManager.GetString("Error_001");
				}
				if (-1 == ret)
				{
					string tmpString = m_socket.GetLastError();
					if (0 == tmpString.Length)
					{
                        errstring = m_resManager.GetString("Error_007");
					}
					else
					{
						errstring = tmpString;
						
					}
				}
			}
			if(!string.IsNullOrEmpty(errstring))
				return -1;
			else
				return 0;
        }

        /// <summary> ESP302 command CO?</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="linearCompensationValue">any float value</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to request the linear compensation parameter.
        /// </summary>
        public int CO_Get(int axisNumber, out float linearCompensationValue, out string errstring)
        {
			errstring = string.Empty;
			// float.MinValue marks the value as not read and remains after any failure.
			linearCompensationValue = float.MinValue;
            
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

			string strGeneralCommandSubString = "CO?";
			string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
			string strValue = string.Empty;


			string strCommand = strAxisNumber +strGeneralCommandSubString + strValue;
			
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
			if (ret == 0)
            {
				if (strResult.Length > 0)
				{
					strResult = strResult.Trim();
					int errorCode = 0;
					string[] valStrings = strResult.Split(',');
					int valStringNumber = valStrings.Length;
					char[] charsToTrim = { 'h', 'H' };
					// Two fields are required: error code and compensation value.
					if (valStringNumber >= 2)
					{
						if (false == int.TryParse(valStrings[0], out errorCode))
						{
							errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
						}
						else
						{
							if (errorCode != 0)
							{
								errstring = errorCode.ToString();
							}
							else
							{
								//Get linearCompensationValue from Network received by module
								float fLinearCompValue;
								// NumberStyles.Any with the invariant format always reads '.' as
								// the decimal point, whatever the machine locale, and also accepts
								// exponent forms such as "1.5E-3". A trailing 'h' or 'H' is
								// stripped first.
								if (float.TryParse(valStrings[1].Trim().TrimEnd(charsToTrim), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out fLinearCompValue))
								{
                                    linearCompensationValue = fLinearCompValue;
								}
								else
								{
									errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[1] + " converstion to float type"; 
								}
							}
						}
					}
					else
					{
						errstring = strResult;
					}
				}
				else
				{
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
				}
			}
			else
			{
				if (-2 == ret)
				{
                    errstring = m_resManager.GetString("Error_001");
				}
				if (-1 == ret)
				{
					string tmpString = m_socket.GetLastError();
					if (0 == tmpString.Length)
					{
                        errstring = m_resManager.GetString("Error_007");
					}
					else
					{
						errstring = tmpString;
						
					}
				}
			}
			if(!string.IsNullOrEmpty(errstring))
				return -1;
			else
				return 0;
        }

        /// <summary> ESP302 command CO</summary>
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="linearCompensationValue">any float value</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to set the linear compensation parameter.
        /// 
        /// Remember to save parameters (see command SM) and activate parameters (see command SA).
        /// </summary>
        public int CO(int axisNumber, float linearCompensationValue, out string errstring)
        {
            errstring = string.Empty;

            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "CO";
            string strAxisNumber = axisNumber.ToString(CultureInfo.InvariantCulture.NumberFormat);
            // m_strPrecision sets the digits sent. The invariant culture keeps '.' as the decimal
            // point, because a locale comma would look like the ',' that separates fields in these
            // commands.
            string strValue =
                 linearCompensationValue.ToString(m_strPrecision, CultureInfo.InvariantCulture.NumberFormat);

            // The value follows the mnemonic directly, so axis 1 with a value gives "1CO" plus the
            // formatted number.
            string strCommand = strAxisNumber + strGeneralCommandSubString + strValue;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command DC</summary>
        /// <param name="acquisitionMode">Acquisition mode</param>
        ///     0 : clears all data acquisition parameters
        ///     4 : sets data acquisition single sampling trace
        ///     5 : sets data acquisition continuous sampling trace
        ///     6 : stops a continuos sampling trace
        /// <param name="axisNumber">Axis number (1-2-3...)</param>
        /// <param name="parameter3">Controler value</param>
        ///     1 : Theoretical position
        ///     16 : Corrected position
        ///     18 : Out-of-pos. error
        ///     20 : Following error
        /// <param name="dataCollected">Controler value</param>
        ///     1 : On-the-fly
        ///     2 : Filtered torque
        /// <param name="acquisitionRate">4 trace sample every “Acquisition Rate” ms is acquired</param>
        /// <param name="sampleCount">Number of point to be acquired (1- 8000) (acquisition mode 4 only)</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to initiate a position compare data acquisition.
        /// </summary>
        public int DC(int acquisitionMode, int axisNumber, int parameter3, int dataCollected, int acquisitionRate, int sampleCount, out string errstring)
        {
            errstring = string.Empty;

            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "DC";
            string strValue = string.Empty;
            // All six fields are always sent in this order, whatever the mode, and none is
            // range-checked here.
            string strMode =
                acquisitionMode.ToString(NumberFormatInfo.InvariantInfo) + ',' +
                axisNumber.ToString(NumberFormatInfo.InvariantInfo) + ',' +
                parameter3.ToString(NumberFormatInfo.InvariantInfo) + ',' +
                dataCollected.ToString(NumberFormatInfo.InvariantInfo) + ',' +
                acquisitionRate.ToString(NumberFormatInfo.InvariantInfo) + ',' +
                sampleCount.ToString(NumberFormatInfo.InvariantInfo);
            
            // strValue is empty, so the command starts with the mnemonic. DC(4, 1, 1, 1, 10, 500)
            // sends "DC4,1,1,1,10,500".
            string strCommand = strValue + strGeneralCommandSubString + strMode;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // Only the error code in the first field decides success. The reply carries no
                    // acquired data back to the caller.
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command DD</summary>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to disable data acquisition driver.
        /// </summary>
        public int DD(out string errstring)
        {
			errstring = string.Empty;
            
            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

			string strGeneralCommandSubString = "DD";
			string strAxisNumber = string.Empty;
			string strValue = string.Empty;


			// Both prefix and value are empty, so the text sent is exactly "DD".
			string strCommand = strAxisNumber +strGeneralCommandSubString + strValue;
			
            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
			if (ret == 0)
            {
				if (strResult.Length > 0)
				{
					strResult = strResult.Trim();
					int errorCode = 0;
					string[] valStrings = strResult.Split(',');
					int valStringNumber = valStrings.Length;
					char[] charsToTrim = { 'h', 'H' };
					// A reply without a comma is treated as an error and returned whole.
					if (valStringNumber >= 2)
					{
						if (false == int.TryParse(valStrings[0], out errorCode))
						{
							errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
						}
						else
						{
							if (errorCode != 0)
							{
								errstring = errorCode.ToString();
							}
						}
					}
					else
					{
						errstring = strResult;
					}
				}
				else
				{
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
				}
			}
			else
			{
				if (-2 == ret)
				{
                    errstring = m_resManager.GetString("Error_001");
				}
				if (-1 == ret)
				{
					string tmpString = m_socket.GetLastError();
					if (0 == tmpString.Length)
					{
                        errstring = m_resManager.GetString("Error_007");
					}
					else
					{
						errstring = tmpString;
						
					}
				}
			}
			if(!string.IsNullOrEmpty(errstring))
				return -1;
			else
				return 0;
        }
        
        /// <summary> ESP302 command DE</summary>
        /// <param name="doEnable">0 = disables; got othewise enabled; default command param value = 1</param>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to enable data acquisition driver.
        /// </summary>
        public int DE(int doEnable, out string errstring)
        {
            errstring = string.Empty;

            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "DE";
            string strValue = string.Empty;
            // doEnable is sent as given, not reduced to 0 or 1, so DE(1) sends "DE1".
            string strMode = doEnable.ToString(NumberFormatInfo.InvariantInfo);

            // strValue is empty, so nothing precedes the mnemonic.
            string strCommand = strValue + strGeneralCommandSubString + strMode;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }
            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary> ESP302 command DF</summary>
        /// <param name="errstring">Error code / empty when no error</param>
        /// <returns>0 when success and -1 otherwse</returns>
        /// <summary>
        /// This command is used to disable data acquisition driver and free data acquisition memory.
        /// </summary>
        public int DF(out string errstring)
        {
            errstring = string.Empty;

            if (null == m_socket)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            string strGeneralCommandSubString = "DF";
            string strAxisNumber = string.Empty;
            string strValue = string.Empty;


            // Both prefix and value are empty, so the text sent is exactly "DF".
            string strCommand = strAxisNumber + strGeneralCommandSubString + strValue;

            string strResult = string.Empty;
            int ret = m_socket.DeviceQuery(strCommand, out strResult);
            if (ret == 0)
            {
                if (strResult.Length > 0)
                {
                    strResult = strResult.Trim();
                    int errorCode = 0;
                    string[] valStrings = strResult.Split(',');
                    int valStringNumber = valStrings.Length;
                    char[] charsToTrim = { 'h', 'H' };
                    // As with the other setters, at least two fields are required before the error
                    // code is read.
                    if (valStringNumber >= 2)
                    {
                        if (false == int.TryParse(valStrings[0], out errorCode))
                        {
                            errstring = strCommand + "() has failed: An Error has occurred during " + valStrings[0] + " converstion to int type";
                        }
                        else
                        {
                            if (errorCode != 0)
                            {
                                errstring = errorCode.ToString();
                            }
                        }
                    }
                    else
                    {
                        errstring = strResult;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, strCommand, strResult);
                }
            }
            else
            {
                if (-2 == ret)
                {
                    errstring = m_resManager.GetString("Error_001");
                }
                if (-1 == ret)
                {
                    string tmpString = m_socket.GetLastError();
                    if (0 == tmpString.Length)
                    {
                        errstring = m_resManager.GetString("Error_007");
                    }
                    else
                    {
                        errstring = tmpString;

                    }
                }
            }
            // The return value reflects errstring alone.
            if (!string.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }
    }
}
