using System;
using System.Text;
using System.Resources;
using System.Globalization;
using Pelrevan.Communication.TCPIP;

namespace CommandInterfaceESP302
{
    public partial class ESP302
    {
        #region Public method
        ///////////////////////////////////////////////////////
        #region Get Servo loop setings

        #region Methods

        #region MZ

        /// <summary>
        ///Set the method used to search for home position for the servo controlled axis
        /// 	
        /// MZ command:This command is only valid for servo loop control.		
        /// Send the command:	 MZaxsenumber	(enter "MZ 10" to set the method for axis number 10.) 		
        /// direction:	To set the method that the stage will use to search for home.	
        /// Note: 	If direction=1,then the stage will register home on a rising edge	
        ///		If direction=0 then it will register on a falling edge.		
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="directionSign">A integer in string value</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int MZ(int axisNumber, string directionSign, out string errstring)
        {
            // Every exit sets errstring, because the return code at the end depends only on
            // whether errstring is empty.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, command;
            string mzString = "MZ";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The direction text is trimmed and sent plain. For axis 2 and " 1 ", the command is
            // 2MZ1.
            string direction = directionSign.Trim();
            // The command is the axis number, then the mnemonic, then the argument, with no
            // separators. The invariant culture keeps the axis digits free of locale formatting.
            command = axisNumberChar + mzString + direction;
            string strReceive = string.Empty;
            // DeviceQuery sends the command and returns the controller's raw reply in strReceive.
            // Its return code, not the reply, picks the branch below.
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                // An empty reply counts as a failure here, not as success.
                if (strReceive.Length > 0)
                {
                    // Trimming before the split removes surrounding whitespace and line endings
                    // from the whole reply, so they cannot stick to the first field.
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    // The reply is expected to be "error,value...". For example, "0,12.5" splits
                    // into "0" and "12.5". Field 0 is always the controller error code.
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // MZ only checks the error field, but it still needs at least two fields. A
                    // one-field reply is passed back unchanged as the error text.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // Any non-zero controller code is a failure. Only the numeric code is
                            // reported, not its meaning.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error message as it is, so callers
                        // may see raw controller text.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // LogResponseError fills errstring from the Error_005 resource together with
                    // the command and the empty reply.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // A timeout with no stored socket error still needs a non-empty errstring,
                // otherwise the method would report success. Error_007 covers that case.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // Success means no branch wrote an error text. Any new failure path must set errstring
            // or it will be reported as success.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region OH

        #region OH?
        /// <summary>
        /// Set or get the value of the axis "High Speed" for use in a search for index operation		
        ///		
        /// OH command: This command is only valid for servo loop control.It has no related hardware function.		
        /// 
        /// Command for OH:	OH[highSpeedValue]			
        /// [highSpeedValue]:	High speed parameter value		
        ///					
        /// Command for OH?:	OH?			
        ///		highSpeedValue:	the high speed		
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="highSpeedValue">float value of axis "High Speed"</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int OH_Get(int axisNumber, out float highSpeedValue, out string errstring)
        {
            // errstring starts empty so that the final check reads as success unless a branch
            // below writes to it.
            errstring = string.Empty;
            // float.MinValue is the sentinel for "not read". It stays in place on every failure
            // path, so callers should check the return code before using the value.
            highSpeedValue = float.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            // msg is empty for this query, so the command is only the axis number followed by OH?.
            string axisNumberChar, msg, command;
            string ohString = "OH?";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            msg = String.Empty;
            // For axis 3, the command sent is 3OH?.
            command = axisNumberChar + ohString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    // 'H' and 'h' are trimmed from the end of the value field only, so a unit or
                    // hex suffix on the reply does not stop the number from parsing.
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // Reading the value needs both the error field and the value field. Fewer than
                    // two fields is treated as a failure.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // The value field is parsed only when the controller reports error 0.
                            // On a non-zero code, highSpeedValue keeps its sentinel.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type float	
                                float paraValue;
                                // Parsing uses the invariant culture, so the controller's '.'
                                // decimal point parses the same way on any host locale. For
                                // example, "0,25.000" gives 25.0.
                                if (float.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out paraValue))
                                {
                                    // This is the only place highSpeedValue leaves float.MinValue.
                                    highSpeedValue = paraValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is returned as the error text, and the out value
                        // keeps its sentinel.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource and leaves the
                    // sentinel in place.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // An empty last error would otherwise leave errstring empty and turn a timeout
                // into success.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // The outcome depends only on errstring. The sentinel is not checked here.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region OH command

        /// <summary>
        /// Set or get the value of the axis "High Speed" for use in a search for index operation		
        ///		
        /// OH command: This command is only valid for servo loop control.It has no related hardware function.		
        /// 
        /// Command for OH:	OH[highSpeedValue]			
        /// [highSpeedValue]:	High speed parameter value		
        ///					
        /// Command for OH?:	OH?			
        ///		highSpeedValue:	the high speed		
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="highSpeedValue">float value of axis "High Speed"</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int OH(int axisNumber, float highSpeedValue, out string errstring)
        {
            // The setter has no out value, so only errstring carries the result.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string ohString = "OH";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // m_strPrecision sets how many digits of the speed are sent. The invariant culture
            // keeps '.' as the decimal separator, which the controller needs regardless of the
            // host locale.
            msg = highSpeedValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            // For axis 1, the command is 1OH followed by the formatted speed, with no space.
            command = axisNumberChar + ohString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // The controller's reply to a set command must still contain a comma, or the
                    // whole reply is treated as an error.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // A set command succeeds only when the error field parses and equals
                            // 0. Any other code becomes the error text.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // The raw reply is used as the error message when it has fewer than two
                        // fields.
                        errstring = strReceive;
                    }

                }
                else//Data is null					
                {
                    // An empty reply is a failure and is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // A timeout always produces some error text, either the socket's own message or
                // the Error_007 resource.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // As in every command here, a non-empty errstring is the only failure signal.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion
        #endregion

        #region OLHL Methods
        #region OL?
        /// <summary>
        /// Set or get the value of the axis "Low Speed" for use in a search for index operation		
        ///
        /// OL command: This command is only valid for servo loop control.It has no related hardware function.	
        ///		
        /// Command for OL:	OL[lowSpeedValue]			
        /// [lowSpeedValue]:	Low speed parameter value		
        ///					
        /// Command for OL?:	OL?			
        ///		lowSpeedValue:	the low speed		
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="lowSpeedValue">float value of axis "Low Speed"</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int OL_Get(int axisNumber, out float lowSpeedValue, out string errstring)
        {
            errstring = string.Empty;
            // float.MinValue marks lowSpeedValue as unread until a valid reply is parsed.
            lowSpeedValue = float.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string olString = "OL?";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // OL? takes no argument, so msg stays empty and only the axis number is prefixed.
            msg = String.Empty;
            command = axisNumberChar + olString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // At least an error field and a value field are required before anything is
                    // parsed.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // The speed is parsed only when the controller error code is 0.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type float	
                                float paraValue;
                                // The trailing 'H' or 'h' is removed before parsing. The invariant
                                // number format keeps "12.5" from being misread under a
                                // comma-decimal locale.
                                if (float.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out paraValue))
                                {
                                    // lowSpeedValue is set only on a fully successful parse.
                                    lowSpeedValue = paraValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error, and lowSpeedValue
                        // stays at its sentinel.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 fills in when the timeout left no socket error text.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // A non-empty errstring from any branch maps to err_failure.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region OL command
        /// <summary>
        /// Set or get the value of the axis "Low Speed" for use in a search for index operation		
        ///
        /// OL command: This command is only valid for servo loop control.It has no related hardware function.	
        ///		
        /// Command for OL:	OL[lowSpeedValue]			
        /// [lowSpeedValue]:	Low speed parameter value		
        ///					
        /// Command for OL?:	OL?			
        ///		lowSpeedValue:	the low speed		
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="lowSpeedValue">float value of axis "Low Speed"</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int OL(int axisNumber, float lowSpeedValue, out string errstring)
        {
            // Only errstring reports the outcome of this set command.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            // The mnemonic sent is OL, despite the local variable's name.
            string ohString = "OL";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The speed is formatted with m_strPrecision and the invariant culture, so the decimal
            // point is always '.'.
            msg = lowSpeedValue.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            // For axis 2, the command is 2OL followed by the formatted speed.
            command = axisNumberChar + ohString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // The set reply still needs an error field and at least one more
                    // comma-separated field.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // A non-zero controller code is reported as its number only.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma becomes the error message.
                        errstring = strReceive;
                    }

                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // The fallback text keeps a timeout from being reported as success.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // The result follows errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion
        #endregion

        #region OM?
        /// <summary>
        /// Set or get the method used to search for home position for the servo controlled axis
        ///		
        /// OM command: This command is only valid for servo loop control.
        ///		
        /// Command for OM:	OM[homeSearchMode]			
        /// [homeSearchMode]:	Home Search Mode		
        ///		
        /// Command for OM?:	OM[axisNumber]?			
        /// [axisNumber]:	Axis number		
        /// homeSearchMode:	the mode value used to search for home position		
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="homeSearchMode">home search mode value</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int OM_Get(int axisNumber, out int homeSearchMode, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue is the sentinel for an unread mode and stays in place on every failure.
            homeSearchMode = int.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            // The query is the axis number followed by OM?. For example, axis 4 gives 4OM?.
            string omString = "OM?";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            msg = String.Empty;
            command = axisNumberChar + omString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // The reply must have an error field and a mode field.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // The mode is parsed only when the controller error code is 0.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type int	
                                int paraValue;
                                // NumberStyles.Any lets an integral reply such as "3.0" parse as
                                // 3, but a fractional value such as "3.5" fails and becomes an
                                // error. A trailing 'H' is removed first.
                                if (int.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out paraValue))
                                {
                                    // homeSearchMode changes from int.MinValue only here.
                                    homeSearchMode = paraValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // A timeout with no stored text gets the Error_007 message instead.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // The final status depends only on whether errstring was written.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region OM
        /// <summary>
        /// Set or get the method used to search for home position for the servo controlled axis
        ///		
        /// OM command: This command is only valid for servo loop control.
        ///		
        /// Command for OM:	OM[homeSearchMode]			
        /// [homeSearchMode]:	Home Search Mode		
        ///		
        /// Command for OM?:	OM[axisNumber]?			
        /// [axisNumber]:	Axis number
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="homeSearchMode">home search mode value</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int OM(int axisNumber, int homeSearchMode, out string errstring)
        {
            // The set command reports its result only through errstring.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string omString = "OM";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The mode is written as a plain invariant integer. Axis 1 with mode 2 gives 1OM2.
            msg = homeSearchMode.ToString(CultureInfo.InvariantCulture);
            command = axisNumberChar + omString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // A set reply needs at least two comma-separated fields to be accepted.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // Only error code 0 counts as success for the mode change.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A one-field reply is passed back as the error.
                        errstring = strReceive;
                    }

                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 covers a timeout that left no socket error text.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // Any text in errstring means failure.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region OR
        /// <summary>		
        /// Execute a home search routine		
        ///		
        /// OR command: This command is only valid for servo loop control.		
        ///		
        /// Command for OR:	OR[homeSearchMode]			
        /// [homeSearchMode]:	Home Search Mode
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="homeSearchMode">home search mode value</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int OR(int axisNumber, int homeSearchMode, out string errstring)
        {
            // Starting the home search reports only through errstring. The return does not wait
            // for the search to finish, beyond the controller's reply to the command.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string orString = "OR";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The mode is appended as an invariant integer. Axis 1 with mode 0 gives 1OR0.
            msg = homeSearchMode.ToString(CultureInfo.InvariantCulture);
            command = axisNumberChar + orString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // The reply must contain an error field and at least one more field.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // A non-zero controller code means the home search command was
                            // rejected.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = strReceive;
                    }

                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // A timeout always leaves some error text, so it cannot read as success.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // The result depends only on errstring.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }

        /// <summary>		
        /// Execute a home search routine
        ///		
        /// OR command: This command is only valid for servo loop control.		
        ///		
        /// Command for OR:	OR[homeSearchMode]			
        /// if [homeSearchMode]== homeSearchMode,then 
        /// OR is same with OM[axisNumber]? and OR[homeSearchMode](homeSearchMode=axisNumber and value domain 0-6)
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int OR(int axisNumber, out string errstring)
        {
            // This overload sends OR with no mode, so the controller chooses the mode itself.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string orString = "OR";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // msg stays empty, so axis 2 sends exactly 2OR.
            msg = String.Empty;
            command = axisNumberChar + orString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // The same two-field rule applies as in the OR overload that takes a mode.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // Only error code 0 counts as an accepted home search.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A one-field reply becomes the error message.
                        errstring = strReceive;
                    }

                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 fills the gap when the timeout has no text of its own.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // Success is reported only when errstring is still empty.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }

        #endregion
        #endregion

        #region PA

        #region PA?
        /// <summary>
        /// Return the current target position(in user units) for the specified axis
        /// 
        /// Command for PA?:	PA?
        /// 		
        /// absolutePosition:	Absolute position
        /// </summary>	
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="absolutePosition">Absolute position</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int PA_Get(int axisNumber, out float absolutePosition,out string errstring)
        {
            errstring = string.Empty;
            // float.MinValue marks the position as unread until a reply parses cleanly.
            absolutePosition = float.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string paString = "PA?";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            msg = string.Empty;
            // For axis 1, the query sent is 1PA?.
            command = axisNumberChar + paString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // An error field and a position field are both required.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // The position is read only when the controller error code is 0.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type float	
                                float paraValue;
                                // The invariant culture parses the controller's '.' decimal point.
                                // For example, "0,-12.345" gives -12.345. A trailing 'H' is
                                // trimmed first.
                                if (float.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out paraValue))
                                {
                                    // absolutePosition keeps its sentinel unless this line runs.
                                    absolutePosition = paraValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is reported as the error, and the position stays
                        // unread.
                        errstring = strReceive;
                    }                    
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 is used when the timeout has no stored socket error.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // The outcome follows errstring, not the sentinel.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region PA command
        /// <summary>
        /// Set absolute target for axis in PA command.The final destination 
        /// is equal to the distance between the user-defined origin (set with DH ) 
        /// and the distance specied in this online command.
        /// 	
        /// PA command: This command is only valid for servo loop control.		
        /// Command for PA[axisNumber]:	PA[absolutePosition]			
        /// [axisNumber]:	Axis number
        /// [absolutePosition]:	Absolute position
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="absolutePosition">Absolute position</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int PA(int axisNumber, float absolutePosition, out string errstring)
        {
            // The move command reports only through errstring. It returns after the controller's
            // reply, not after the move ends.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string paString = "PA";

            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The target is formatted with m_strPrecision and the invariant culture, so digits
            // beyond that precision are rounded before sending.
            msg = absolutePosition.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            // For axis 1 and target 10.5, the command is 1PA followed by the formatted 10.5, with
            // no space.
            command = axisNumberChar + paString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // The reply must have at least two comma-separated fields.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // A non-zero controller code means the target was not accepted.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = strReceive;
                    }

                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // A timeout always sets some error text.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // The result is decided by errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion
        #endregion

        #region PH

        /// <summary>
        /// Return the value of the status register to the host interface.
        /// 	
        /// Command for PH		
        /// statusRegister1:	hex value 1		
        /// statusRegister2:	hex value 2			
        /// </summary>		
        /// <param name="statusRegister1">hex value 1</param>
        /// <param name="statusRegister2">hex value 2</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int PH(out int statusRegister1, out int statusRegister2, out string errstring)
        {
            errstring = string.Empty;
            // Both registers start at int.MinValue so that a failed parse of either one can be
            // detected.
            statusRegister1 = int.MinValue;
            statusRegister2 = int.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string phString = "PH";

            // PH applies to the controller as a whole, so no axis number is prefixed and the
            // command is exactly PH.
            axisNumberChar = string.Empty;
            msg = string.Empty;
            command = axisNumberChar + phString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // PH needs three fields, the error code and two registers, so a two-field
                    // reply is rejected as the error text.
                    if (len_strSubStringValues >= 3)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // The registers are parsed only when the controller error code is 0.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type int	
                                int iParaValue;
                                // The registers arrive in hexadecimal. After the trailing 'H' is
                                // trimmed, "1A2H" parses as 0x1A2, which is 418. HexNumber does
                                // not accept a "0x" prefix or a sign.
                                if (int.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat,
                                   out iParaValue))
                                {
                                    // statusRegister1 is set independently of statusRegister2.
                                    statusRegister1 = iParaValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to Int32 type";
                                }
                                //Convert the responder value in type int	
                                int iParaValue2;
                                // The second register is parsed even if the first failed. If both
                                // fail, the second message overwrites the first in errstring.
                                if (int.TryParse(strSubStringValues[2].Trim().TrimEnd(delimiters)
                                   , NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat,
                                   out iParaValue2))
                                {
                                    // statusRegister2 can be valid while statusRegister1 still
                                    // holds its sentinel, but the call then returns failure.
                                    statusRegister2 = iParaValue2;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[2] + " converstion to Int32 type";
                                }
                            }

                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with fewer than three fields is returned as the error text.
                        errstring = strReceive;
                    }

                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 is used when the timeout has no socket error text.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // Any conversion or controller error recorded above makes the call fail, even if one
            // register did parse.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region PR
        /// <summary>
        /// Set or get the relative target for the specified axis, expressed in user units.
        /// Value is added to the current target position.
        /// Command for PR:	PR[relativePosition]			
        /// [relativePosition]:	Relative position
        /// </summary>		
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="relativePosition">read value</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int PR(int axisNumber, float relativePosition, out string errstring)
        {
            // The relative move reports only through errstring.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string paString = "PR";

            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            // The offset is formatted with m_strPrecision and the invariant culture. The
            // controller adds it to the current target, so a negative value moves the other way.
            msg = relativePosition.ToString(m_strPrecision, CultureInfo.InvariantCulture);
            // For axis 2 and offset -1.5, the command is 2PR followed by the formatted -1.5.
            command = axisNumberChar + paString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // The reply must have at least two comma-separated fields.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // A non-zero controller code means the relative move was not accepted.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma becomes the error message.
                        errstring = strReceive;
                    }

                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // A timeout always leaves error text, either the socket's message or Error_007.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // Only errstring decides the returned code.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region QI
        /// <summary>
        /// Return the motor current of the specified axis
        ///		
        /// Command for QI?:	QI?			
        /// motorCurrent:	Motor current
        /// </summary>	
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="motorCurrent">Motor current</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int QI_Get(int axisNumber, out float motorCurrent,out string errstring)
        {
            errstring = string.Empty;
            // float.MinValue marks the current as unread.
            motorCurrent = float.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string qiString = "QI?";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            msg = string.Empty;
            // For axis 1, the query sent is 1QI?.
            command = axisNumberChar + qiString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // An error field and a current field are both required.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // The current is parsed only when the controller error code is 0.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type float	
                                float paraValue;
                                // The value is parsed with the invariant culture after a trailing
                                // 'H' is trimmed.
                                if (float.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out paraValue))
                                {
                                    // motorCurrent changes from its sentinel only here.
                                    motorCurrent = paraValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is reported as the error.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 is used when the timeout has no text of its own.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // The result depends on errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region QM

        /// <summary>
        /// Return the motor type of the specified axis
        ///		
        /// Command for QM?:	QM?			
        /// motorType:	Motor type value
        /// </summary>	
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="motorType">Motor type value</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int QM_Get(int axisNumber, out int motorType, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue marks the motor type as unread.
            motorType = int.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string qmString = "QM?";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            msg = String.Empty;
            // For axis 3, the query sent is 3QM?.
            command = axisNumberChar + qmString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // The reply must contain an error field and a type field.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // The type is parsed only when the controller error code is 0.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type int	
                                int paraValue;
                                // NumberStyles.Any accepts an integral value written with a
                                // decimal point, such as "2.0", but rejects a fractional one. A
                                // trailing 'H' is trimmed first.
                                if (int.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out paraValue))
                                {
                                    // motorType is set only on a clean parse.
                                    motorType = paraValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 keeps a timeout from reading as success.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // Success is reported only when errstring is still empty.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region QP
        /// <summary>
        /// Reset I2T motor safety algorithm.	
        ///		
        /// Command for QP:	QP
        /// </summary>	
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int QP(out string errstring)
        {
            // QP applies to the controller as a whole and has no out value. Only errstring reports
            // the outcome.
            errstring = string.Empty;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string qmString = "QP";
            // No axis number is prefixed, so the command sent is exactly QP.
            axisNumberChar = string.Empty;
            msg = String.Empty;
            command = axisNumberChar + qmString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // Even this argument-free reset needs a reply with at least two fields to
                    // count as accepted.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // A non-zero controller code means the reset was refused.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A one-field reply is passed back as the error.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // A timeout always produces error text.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // Only errstring decides the returned code.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region QR
        /// <summary>
        /// Return the motor current constraints for a servo motor in ESP.			
        ///		
        /// Command for QR?:	QR[axisNumber]?			
        /// [axisNumber]:	Axis number address in the controller		
        /// afterMilliseconds:	A target current in Amperes for a period of time		
        /// newCurrentPercentage:	A new current percent
        /// </summary>	
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="afterMilliseconds">milliseconds value in QR</param>
        /// <param name="newCurrentPercentage">newCurrentPercentage</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int QR_Get(int axisNumber, out int afterMilliseconds, out float newCurrentPercentage, out string errstring)
        {
            errstring = string.Empty;
            // Both outputs start as sentinels and each keeps its own if its field fails to parse.
            afterMilliseconds = int.MinValue;
            newCurrentPercentage = float.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string qrString = "QR?";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            msg = string.Empty;
            // For axis 1, the query sent is 1QR?.
            command = axisNumberChar + qrString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // QR needs three fields: the error code, the milliseconds and the percentage.
                    if (len_strSubStringValues >= 3)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // Both values are parsed only when the controller error code is 0.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type int	
                                int iParaValue;
                                // The milliseconds field is parsed as an integer. With
                                // NumberStyles.Any, "500.0" is accepted but "500.5" is not.
                                if (int.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out iParaValue))
                                {
                                    // afterMilliseconds is set independently of the percentage.
                                    afterMilliseconds = iParaValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to Int32 type";
                                }
                                //Convert the responder value in type float	
                                float paraValue;
                                // The percentage is parsed even if the milliseconds field failed.
                                // If both fail, this message overwrites the earlier one in
                                // errstring.
                                if (float.TryParse(strSubStringValues[2].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out paraValue))
                                {
                                    // newCurrentPercentage can be valid while afterMilliseconds
                                    // keeps its sentinel, but the call still returns failure.
                                    newCurrentPercentage = paraValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[2] + " converstion to float type";
                                }
                            }

                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with fewer than three fields is returned as the error text.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 is used when the timeout has no socket error text.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // One failed field is enough to make the whole call fail.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion

        #region QV
        /// <summary>
        /// Return the commanded voltage limit of the specified axis		
        /// Command for QV?:	QV[axisNumber]?			
        /// [axisNumber]:	Axis number address in the controller		
        /// averageVoltage:	Average voltage
        /// </summary>	
        /// <param name="axisNumber">Axis number address in the controller</param>
        /// <param name="averageVoltage">Average voltage</param>
        /// <param name="errstring">error message</param>
        /// <returns>control code</returns>
        public int QV_Get(int axisNumber, out float averageVoltage, out string errstring)
        {
            errstring = string.Empty;
            // float.MinValue marks the voltage as unread.
            averageVoltage = float.MinValue;
            if (null == m_socket)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
                return (int)ControlCode.err_failure;
            }
            string axisNumberChar, msg, command;
            string qvString = "QV?";
            axisNumberChar = axisNumber.ToString(CultureInfo.InvariantCulture);
            msg = String.Empty;
            // For axis 2, the query sent is 2QV?.
            command = axisNumberChar + qvString + msg;
            string strReceive = string.Empty;
            int ret = m_socket.DeviceQuery(command, out strReceive);
            if (ret == (int)ControlCode.err_success)
            {
                if (strReceive.Length > 0)
                {
                    strReceive = strReceive.Trim();
                    int error = 0;
                    char[] delimiters = new char[] { 'H', 'h' };
                    string[] strSubStringValues = (strReceive.Split(new char[] { ',' }));
                    int len_strSubStringValues = strSubStringValues.Length;
                    // An error field and a voltage field are both required.
                    if (len_strSubStringValues >= 2)
                    {
                        //Convert the responder value in type int
                        if (int.TryParse(strSubStringValues[0], out error))
                        {
                            // The voltage is read only when the controller error code is 0.
                            if (error != 0)
                            {
                                //Errors from controller		
                                errstring = error.ToString();
                            }
                            else
                            {
                                //Convert the responder value in type float	
                                float paraValue;
                                // The value is parsed with the invariant culture after a trailing
                                // 'H' is trimmed. For example, "0,48.0" gives 48.0.
                                if (float.TryParse(strSubStringValues[1].Trim().TrimEnd(delimiters)
                                   , NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat,
                                   out paraValue))
                                {
                                    // averageVoltage leaves its sentinel only here.
                                    averageVoltage = paraValue;
                                }
                                else
                                {
                                    //Convert failure		
                                    errstring = command + "() has failed: An Error has occurred during "
                                         + strSubStringValues[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            //Convert failure		
                            errstring = command + "() has failed: An Error has occurred during "
                                 + strSubStringValues[0] + " converstion to int type";
                        }
                    }
                    else
                    {
                        // A reply with no comma is returned as the error text.
                        errstring = strReceive;
                    }
                }
                else//Data is null					
                {
                    // An empty reply is reported through the Error_005 resource.
                    this.LogResponseError("Error_005", out errstring, command, strReceive);
                    //error: Failed to retrieve error code from controller	
                }
            }
            else if (ret == (int)ControlCode.err_lib_init)
            {
                //Init failure		
                errstring = m_resManager.GetString("Error_001");
            }
            else if (ret == (int)ControlCode.err_timeout)
            {
                //Time out			
                string strError = m_socket.GetLastError();
                // Error_007 fills in when the timeout has no stored text.
                if (strError.Length == 0)
                {
                    //Error formatting failure	
                    errstring = m_resManager.GetString("Error_007");
                }
                else
                {
                    errstring = strError;
                }
            }

            // The returned code follows errstring alone.
            if (!string.IsNullOrEmpty(errstring))
            {
                return (int)ControlCode.err_failure;
            }
            return (int)ControlCode.err_success;
        }
        #endregion
        ///////////////////////////////////////////////////////
        #endregion
        #endregion
    }
}
