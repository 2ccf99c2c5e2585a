/*
 * Wraps a set of two-letter controller commands as methods that each build one command string,
 * send it through the shared m_socket with DeviceQuery and turn the reply into an integer status
 * plus an error string. Every method follows the same path: check that the socket exists, format
 * the command text with invariant culture, send it, then split the reply on commas and read the
 * first field as the controller's error code. The query variants, whose mnemonics end in "?", also
 * parse the second field into an out value, which keeps a MinValue sentinel unless that parse
 * succeeds. The returned status is 0 only when errstring ends up empty, so errstring carries the
 * reason for any -1.
 */
using Pelrevan.Communication.TCPIP;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;

namespace CommandInterfaceESP302
{
    public partial class ESP302
    {
        /// <summary>
        /// Receive Queue
        /// </summary>
        /// <param name="interruptNumber">Interrupt number</param>                
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int RQ(int interruptNumber, out string errstring)
        {
            // The out string must be assigned before any return, and starting empty matters
            // because the final check turns any non-empty text into a -1 result; every failure
            // branch below works only by writing into it.
            errstring = string.Empty;

            // Without a socket nothing can be sent, so the method stops before building any
            // command and reports the resource message keyed Error_001 with status -1.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The interrupt number is placed after the mnemonic, so interruptNumber 3 produces the
            // command text "RQ3".
            string command = "RQ";
            StringBuilder parameters = new StringBuilder("");
            // Invariant culture keeps the number in plain digits with an ASCII minus sign whatever
            // the thread's locale is, so the text sent does not change from machine to machine.
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", interruptNumber);


            //Combine whole command to be send
            string commandStr = command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // The reply is only examined when DeviceQuery returns 0; the -2 and -1 results are
            // turned into messages in the branches further down.
            if (result == 0)
            {
               // An empty reply cannot carry an error code, so it is handed to LogResponseError,
               // which fills errstring through its out parameter together with the command text
               // and the reply.
               if (reply.Length > 0)
                {
                    // Trimming removes surrounding whitespace and line endings before splitting,
                    // so a reply such as "0,0" followed by a carriage return and line feed splits
                    // cleanly into "0" and "0".
                    reply = reply.Trim();

                    int nError = 0;
                    // Fields are separated by commas; this command reads only the first field, so
                    // anything from the second field onward is ignored once at least two fields
                    // are present.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The first field is the controller error code; default integer parsing
                        // accepts an optional sign and surrounding spaces, so a reply "12,0"
                        // yields nError 12.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            // A code of zero leaves errstring empty, which is the only way this
                            // branch ends in status 0; a code such as 12 becomes the text "12" and
                            // status -1.
                            if (nError != 0)
                            {
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // A first field that is not an integer, such as "E1" in "E1,0",
                            // produces a message that starts with the command text, for example
                            // "RQ3() has failed", and quotes the offending field.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply with no comma yields a single field, and that whole trimmed
                        // reply is copied into errstring, so such a reply always ends as status
                        // -1.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // A result of -2 reuses the same Error_001 message as the missing-socket check, so
                // the text alone does not tell the two cases apart.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // For -1 the socket's own last error text is preferred, because it is more
                // specific than any fixed message.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    // The resource message Error_007 is used only when the socket reports an empty
                    // last error.
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // The status is derived solely from errstring here, so any branch that wrote text,
            // including a verbatim single-field reply, ends as -1 and an untouched errstring ends
            // as 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Read Error String
        /// </summary>
        /// <param name="errstring">The error string.</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int RS(out string errstring)
        {
            // Only a failure branch below writes into errstring, so whether it stays empty decides
            // the status returned at the end.
            errstring = string.Empty;

            // The null check comes first because every later step dereferences m_socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // RS takes no argument, so the command text sent is exactly "RS".
            string command = "RS";
            StringBuilder parameters = new StringBuilder("");
            // AppendFormat with an empty format adds nothing, leaving the builder empty.
            parameters.AppendFormat(CultureInfo.InvariantCulture, "");


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // Any reply text is only looked at after a zero result from DeviceQuery.
            if (result == 0)
            {
               // An empty reply is reported through LogResponseError with the Error_005 key rather
               // than being parsed.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // For example the trimmed reply "0,0" splits into two fields, which passes the
                    // length check below.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // Only the first field is checked for this command; a reply "0,anything"
                        // ends with status 0 and the second field is not examined.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // The numeric code is turned back into text, so a reply "3,0"
                                // leaves errstring "3" and the method returns -1.
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message embeds the command text "RS" and the unparsable first
                            // field, so the caller can see which reply failed.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // For this command too, a reply with no comma is copied into errstring as
                        // a whole and returns -1; only a reply of two or more fields with a
                        // leading 0 returns 0.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 result is reported with the same Error_001 text used when no socket
                // exists.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket's last error is read right after the failed query so that it
                // describes this call.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // Every path that reaches this point funnels its outcome into errstring, so this one
            // test yields the status.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get Device Address                
        /// </summary>
        /// <param name="deviceAddress">Device address (1..32)</param>                
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SA_Get(out int deviceAddress, out string errstring)
        {
            // Clearing errstring first means a successful parse below leaves it empty and the
            // method returns 0.
            errstring = string.Empty;
            // Int32.MinValue marks "no value read"; it stays in deviceAddress on every path except
            // a successful parse of the second reply field, so callers can test for it after a -1.
            deviceAddress = Int32.MinValue;

            // Returning here leaves deviceAddress at Int32.MinValue, since the sentinel was
            // assigned just above.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The query takes no argument, so "SA?" is the whole text sent.
            string command = "SA?";
            StringBuilder parameters = new StringBuilder("");
            parameters.AppendFormat(CultureInfo.InvariantCulture, "");


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            if (result == 0)
            {
               // An empty reply goes to LogResponseError and deviceAddress keeps its sentinel.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // A reply such as "0,12" splits into the error code "0" and the value "12".
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Only trailing 'h' or 'H' characters are removed, and only from the value
                    // field; for example "12h" becomes "12" and parses to 12.
                    char[] charsToTrim = new char[] { 'h', 'H' };
                    int deviceAddress_IntValue;
                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The value field is parsed only after the first field reads as zero, so
                        // an error reply never overwrites the sentinel.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A non-zero code stops parsing, so a reply "7,12" gives errstring
                                // "7", status -1 and deviceAddress still Int32.MinValue.
                                errstring = nError.ToString();
                            }
                            else
                            {                            
                                // The field is trimmed of spaces before the 'h' suffix is cut, so
                                // "0, 12h" still yields 12; NumberStyles.Any with the invariant
                                // format accepts a sign and '.' or ',' conventions but not hex
                                // digits, so "1Ah" fails and is reported below.
                                if (Int32.TryParse(strReply[1].Trim().TrimEnd(charsToTrim),
                                      System.Globalization.NumberStyles.Any,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out deviceAddress_IntValue))
                                {
                                    // The address is copied out only after a successful parse,
                                    // keeping the sentinel intact on every failure.
                                    deviceAddress = deviceAddress_IntValue;
                                }
                                else
                                {
                                    // The message quotes the raw second field, before trimming, so
                                    // the caller sees exactly what the controller sent.
                                    errstring = commandStr + "() has failed: An Error has occurred during " + strReply[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            // An unparsable error code also leaves deviceAddress at
                            // Int32.MinValue.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A single-field reply, such as "12" with no error code in front, is
                        // treated as an error text rather than as the address.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // After a -2 result the address is left at its sentinel and errstring names the
                // connection problem.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // On a -1 result the socket's last error text becomes errstring when it is
                // non-empty.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    // The Error_007 resource text is used when the socket offers no error text of
                    // its own.
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // A parsed address and an empty errstring are the only combination that returns 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set Device Address                
        /// </summary>
        /// <param name="deviceAddress">Device address (1..32)</param>                
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SA(int deviceAddress, out string errstring)
        {
            // Set commands return no value, so errstring is the only output to prepare.
            errstring = string.Empty;

            // The check precedes the command building so that nothing is formatted for a socket
            // that does not exist.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The address follows the mnemonic: deviceAddress 5 produces "SA5".
            string command = "SA";
            StringBuilder parameters = new StringBuilder("");
            // The documented range is not checked here; any int is sent as given, for example -1
            // becomes "SA-1".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", deviceAddress);


            //Combine whole command to be send
            string commandStr = command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // Only a zero transport result reaches the reply parsing below.
            if (result == 0)
            {
               // An empty acknowledgement is treated as an error through LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // For a set command the reply still carries the error code in its first field,
                    // which is all this method reads.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // Any second field is ignored; a reply "0,5" returns 0 whether or not the
                        // controller echoed the address.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A rejected setting shows up only as the numeric code text, for
                                // example "4".
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message embeds the full command text, such as "SA5", so the
                            // rejected value is visible in the error.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply lacking a comma is returned whole as the error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 branch produces the same message as the missing-socket check.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket is asked for its own description of a -1 failure before any fixed
                // text is used.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // The status mirrors errstring: empty means the address was accepted.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get Register State                
        /// </summary>
        /// <param name="registerState">Bit 0 Home search</br>
        /// Bit 1 Motion done</br>
        /// Bit 2 Indexer position</br>
        /// Bit 3 Joystick state</br>
        /// Bit 4 Not used</br>
        /// Bit 5 Abort state</br>
        /// Bit 6 Not used</br>
        /// Bit 7 Stand-alone jog on/off</br>
        /// Bit 8 Macro background execution on/off</br>
        /// Bit 9 Power fail condition (re-send valid parameters)</br>
        /// Bit 10 Motion direction (mainly for stepper motors)</br>
        /// Bit 11 Not used</br>
        /// The value registerState is identified by binary numbers.</param>
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SB_Get(out int registerState, out string errstring)
        {
            // Starting with an empty errstring lets the final check report success when nothing
            // below failed.
            errstring = string.Empty;
            // Int32.MinValue is the sentinel for "state not read"; a genuine register value is
            // only written after a successful parse.
            registerState = Int32.MinValue;

            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The status register query carries no argument, so "SB?" is sent on its own.
            string command = "SB?";
            StringBuilder parameters = new StringBuilder("");
            parameters.AppendFormat(CultureInfo.InvariantCulture, "");


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            if (result == 0)
            {
               // An empty reply means no register value, so it is reported and registerState keeps
               // its sentinel.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // A reply "0,5" splits into code "0" and register text "5".
                    string[] strReply = reply.Split(new char[] { ',' });

                    // A trailing 'h' or 'H' on the value is dropped before parsing, so "5h" reads
                    // as 5; the remaining digits are still parsed as decimal.
                    char[] charsToTrim = new char[] { 'h', 'H' };
                    int registerState_IntValue;
                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The register field is parsed only when the first field is a valid
                        // integer equal to zero.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // With a non-zero code the register value is not read at all.
                                errstring = nError.ToString();
                            }
                            else
                            {                            
                                // For example "0,5" gives registerState 5, which under the
                                // documented bit table has bits 0 and 2 set: Home search and
                                // Indexer position.
                                if (Int32.TryParse(strReply[1].Trim().TrimEnd(charsToTrim),
                                      System.Globalization.NumberStyles.Any,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out registerState_IntValue))
                                {
                                    // The caller tests individual bits of this value, e.g.
                                    // (registerState & 2) != 0 for bit 1.
                                    registerState = registerState_IntValue;
                                }
                                else
                                {
                                    // A value field that is not a decimal number, such as "0x5",
                                    // leaves registerState at Int32.MinValue and names the field
                                    // in the message.
                                    errstring = commandStr + "() has failed: An Error has occurred during " + strReply[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            // A non-numeric error code also skips the register parse entirely.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A single field, even if it looks like a register value, is reported as
                        // an error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // On a -2 result the register state is not read.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket's own error text, when present, becomes the message for a -1 result.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // Only the combination of a zero code and a parsed value reaches status 0 with a real
            // register state.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set Register State               
        /// </summary>
        /// <param name="registerState">Bit 0 Home search</br>
        /// Bit 1 Motion done</br>
        /// Bit 2 Indexer position</br>
        /// Bit 3 Joystick state</br>
        /// Bit 4 Not used</br>
        /// Bit 5 Abort state</br>
        /// Bit 6 Not used</br>
        /// Bit 7 Stand-alone jog on/off</br>
        /// Bit 8 Macro background execution on/off</br>
        /// Bit 9 Power fail condition (re-send valid parameters)</br>
        /// Bit 10 Motion direction (mainly for stepper motors)</br>
        /// Bit 11 Not used</br>
        /// The value registerState is identified by binary numbers.</param>
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SB(int registerState, out string errstring)
        {
            // As in the other setters, errstring alone decides the final status.
            errstring = string.Empty;

            // The early return happens before the register value is formatted or sent.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The register word follows the mnemonic in the text sent.
            string command = "SB";
            StringBuilder parameters = new StringBuilder("");
            // The whole word is sent as one decimal number, so callers combine bits themselves:
            // bits 0 and 2 give 1 | 4 = 5 and the text "SB5".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", registerState);


            //Combine whole command to be send
            string commandStr = command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // Reply parsing is reached only on a zero result from DeviceQuery.
            if (result == 0)
            {
               // An empty acknowledgement is passed to LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // Only the leading error code of the acknowledgement is used.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // Parsing the code as an integer separates a numeric rejection from an
                        // unreadable reply.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A non-zero code such as "9" is returned as the text "9".
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message includes "SB" and the sent value, for example "SB5() has
                            // failed".
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply without a comma becomes the error text unchanged.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 result shares the Error_001 message with the missing-socket case.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket's last error describes a -1 failure when it has text.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // An empty errstring at this point means the register word was acknowledged with code
            // 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get Home Position                
        /// </summary>
        /// <param name="axisNumber">Axis number (1-4)</param>
        /// <param name="homePresetPosition">Position</param>
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SH_Get(int axisNumber, out float homePresetPosition, out string errstring)
        {
            // The string output starts empty so that a clean parse returns 0.
            errstring = string.Empty;
            // Single.MinValue is the sentinel for "position not read", distinct from any real
            // position the controller would report.
            homePresetPosition = Single.MinValue;

            // Returning here leaves homePresetPosition at Single.MinValue.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // This query is addressed to one axis, which is written in front of the mnemonic.
            string command = "SH?";
            StringBuilder parameters = new StringBuilder("");
            // For example axisNumber 2 makes the builder hold "2", and the text sent becomes
            // "2SH?".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", axisNumber);


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            if (result == 0)
            {
               // An empty reply is reported and the position keeps its sentinel.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // A reply "0,12.5" splits into code "0" and position "12.5"; because the split
                    // is on commas, a comma can never appear inside the position field.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // A trailing 'h' or 'H' is removed from the position text before parsing.
                    char[] charsToTrim = new char[] { 'h', 'H' };
                    float homePresetPosition_FloatValue;
                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The position is parsed only when the error code reads as zero.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A non-zero code returns its text and skips the position.
                                errstring = nError.ToString();
                            }
                            else
                            {                            
                                // NumberStyles.Any with the invariant format reads '.' as the
                                // decimal point and accepts an exponent, so "12.5" gives 12.5 and
                                // "1.5E2" gives 150.
                                if (Single.TryParse(strReply[1].Trim().TrimEnd(charsToTrim),
                                      System.Globalization.NumberStyles.Any,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out homePresetPosition_FloatValue))
                                {
                                    // The float is copied out only after the parse succeeds.
                                    homePresetPosition = homePresetPosition_FloatValue;
                                }
                                else
                                {
                                    // A non-numeric position field is quoted as received in the
                                    // error message.
                                    errstring = commandStr + "() has failed: An Error has occurred during " + strReply[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            // An unparsable code field leaves the position at Single.MinValue.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A one-field reply is treated as an error text, not as a position.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 branch gives the same Error_001 message as a missing socket.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket's last error text is used for -1 when it is not empty.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // Status 0 here guarantees the position was parsed from the reply.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set Home Position                
        /// </summary>
        /// <param name="axisNumber">Axis number (1-4)</param>
        /// <param name="homePresetPosition">Position</param>
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SH(int axisNumber, float homePresetPosition, out string errstring)
        {
            // errstring starts empty and is only written by failure branches.
            errstring = string.Empty;

            // The early return comes before the float is formatted.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The command text is assembled as axis, mnemonic, then position.
            string command = "SH";
            StringBuilder parameters = new StringBuilder("");
            // The position is formatted with the shared m_strPrecision format string and invariant
            // culture, so the decimal separator is always '.', and the resulting text is appended
            // unchanged.
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", 
                                                                  homePresetPosition.ToString(m_strPrecision, CultureInfo.InvariantCulture));


            //Combine whole command to be send
            string commandStr = axisNumber.ToString(CultureInfo.InvariantCulture) + command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // The acknowledgement is only parsed after a zero result.
            if (result == 0)
            {
               // An empty acknowledgement is handed to LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // Only the error code in the first field matters for this setter.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // A code that is not an integer is reported with the full command text.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A rejected position shows as the numeric code text.
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message contains the command text such as "2SH10.5", so the
                            // rejected value is visible.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply with no comma is returned whole as errstring.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // A -2 result is reported with the Error_001 text.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // For -1, the socket's own error description is used when it has one.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // An empty errstring means the controller answered with code 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get Sampling Interval               
        /// </summary>
        /// <param name="intervalMilliseconds">time interval in ms</param>           
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SI_Get(out int intervalMilliseconds, out string errstring)
        {
            // The string output starts empty, and only the failure branches below fill it.
            errstring = string.Empty;
            // Int32.MinValue is the sentinel for "interval not read".
            intervalMilliseconds = Int32.MinValue;

            // A missing socket returns at once with the sentinel still in place.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The interval query has no argument, so "SI?" is the complete text.
            string command = "SI?";
            StringBuilder parameters = new StringBuilder("");
            parameters.AppendFormat(CultureInfo.InvariantCulture, "");


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            if (result == 0)
            {
               // With an empty reply the interval stays at its sentinel.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // A reply "0,100" splits into code "0" and interval "100".
                    string[] strReply = reply.Split(new char[] { ',' });

                    // A trailing 'h' or 'H' is stripped before parsing, so "100h" reads as 100 in
                    // decimal.
                    char[] charsToTrim = new char[] { 'h', 'H' };
                    int intervalMilliseconds_IntValue;
                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The interval is parsed only after a valid zero error code.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A non-zero code ends the method with that code as text and the
                                // sentinel still set.
                                errstring = nError.ToString();
                            }
                            else
                            {                            
                                // The trimmed field is parsed as a decimal int with invariant
                                // rules; "0, 100" works because the field is trimmed first.
                                if (Int32.TryParse(strReply[1].Trim().TrimEnd(charsToTrim),
                                      System.Globalization.NumberStyles.Any,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out intervalMilliseconds_IntValue))
                                {
                                    // The interval in milliseconds is copied out only on a
                                    // successful parse.
                                    intervalMilliseconds = intervalMilliseconds_IntValue;
                                }
                                else
                                {
                                    // A value field that does not parse is quoted raw in the
                                    // message, with the interval left at Int32.MinValue.
                                    errstring = commandStr + "() has failed: An Error has occurred during " + strReply[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            // An unparsable code field also leaves the interval unread.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A single-field reply is treated as an error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 branch yields the Error_001 text.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // For -1 the socket's last error is read and used if it has content.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // Status 0 here means a real interval value was parsed.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set Sampling Interval               
        /// </summary>
        /// <param name="intervalMilliseconds">time interval in ms</param>           
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SI(int intervalMilliseconds, out string errstring)
        {
            // errstring starts empty so that success can be detected at the end.
            errstring = string.Empty;

            // No command is formatted when there is no socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The interval value follows the mnemonic.
            string command = "SI";
            StringBuilder parameters = new StringBuilder("");
            // For example intervalMilliseconds 100 yields "SI100"; zero or negative values are
            // sent unchanged, as "SI0" or "SI-5".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", intervalMilliseconds);


            //Combine whole command to be send
            string commandStr = command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // Only a zero result leads into reply parsing.
            if (result == 0)
            {
               // An empty acknowledgement is reported through LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // The acknowledgement's first field holds the error code; any further fields
                    // are ignored.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // A non-integer code is reported together with the command text.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A rejected interval returns the code as text, such as "2".
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message starts with the text sent, for example "SI100() has
                            // failed".
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply without a comma is returned as the error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 result uses the Error_001 message.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket's last error text, when not empty, explains a -1 result.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // An empty errstring here means the interval was acknowledged with code 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get Negative Software Limit               
        /// </summary>                                    
        /// <param name="axisNumber">Axis number (1-4)</param>
        /// <param name="negativeSoftwareLimit">limit position</param>        
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SL_Get(int axisNumber, out float negativeSoftwareLimit, out string errstring)
        {
            // Only the failure paths write errstring, so an empty value at the end means success.
            errstring = string.Empty;
            // Single.MinValue is the sentinel for "limit not read".
            negativeSoftwareLimit = Single.MinValue;

            // The sentinel is returned unchanged when there is no socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The axis number goes before "SL?".
            string command = "SL?";
            StringBuilder parameters = new StringBuilder("");
            // For example axisNumber 1 gives the text "1SL?".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", axisNumber);


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            if (result == 0)
            {
               // An empty reply leaves the limit at Single.MinValue.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // A reply "0,-25.0" splits into code "0" and limit "-25.0".
                    string[] strReply = reply.Split(new char[] { ',' });

                    // A trailing 'h' or 'H' is removed from the limit text before it is parsed.
                    char[] charsToTrim = new char[] { 'h', 'H' };
                    float negativeSoftwareLimit_FloatValue;
                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The limit is parsed only when the first field is the integer zero.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A non-zero code returns its text and the limit stays unread.
                                errstring = nError.ToString();
                            }
                            else
                            {                            
                                // Invariant parsing with NumberStyles.Any accepts the leading
                                // minus, so "-25.0" gives -25.
                                if (Single.TryParse(strReply[1].Trim().TrimEnd(charsToTrim),
                                      System.Globalization.NumberStyles.Any,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out negativeSoftwareLimit_FloatValue))
                                {
                                    // The limit is copied out only after a successful parse.
                                    negativeSoftwareLimit = negativeSoftwareLimit_FloatValue;
                                }
                                else
                                {
                                    // The raw limit field appears in the message when it cannot be
                                    // parsed as a float.
                                    errstring = commandStr + "() has failed: An Error has occurred during " + strReply[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            // An unreadable code field also leaves the limit at its sentinel.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply of one field is handed back as the error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 branch reports the Error_001 text.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // On -1 the socket's error text is used when it is not empty.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // Status 0 implies negativeSoftwareLimit now holds a parsed value.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set Negative Software Limit               
        /// </summary>                                    
        /// <param name="axisNumber">Axis number (1-4)</param>
        /// <param name="negativeSoftwareLimit">limit position</param>        
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SL(int axisNumber, float negativeSoftwareLimit, out string errstring)
        {
            // errstring stays empty unless a failure branch writes it.
            errstring = string.Empty;

            // The method returns before formatting the limit if the socket is missing.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The text is built as axis, "SL", then the formatted limit.
            string command = "SL";
            StringBuilder parameters = new StringBuilder("");
            // The limit is formatted with the shared m_strPrecision string and invariant culture,
            // so its decimal point is always '.'.
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", 
                                                                  negativeSoftwareLimit.ToString(m_strPrecision, CultureInfo.InvariantCulture));


            //Combine whole command to be send
            string commandStr = axisNumber.ToString(CultureInfo.InvariantCulture) + command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // Reply parsing happens only after a zero result.
            if (result == 0)
            {
               // An empty acknowledgement goes to LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // Only the first field, the error code, is read from the acknowledgement.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // A non-numeric code is reported along with the command text.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A rejected limit returns the code as text.
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message includes the text sent, such as "1SL-25.0", which
                            // carries the rejected limit.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply without a comma becomes the error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 result uses the Error_001 message.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket's last error text explains a -1 result when it has content.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // An empty errstring here means the controller accepted the limit with code 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get Displacement Unit                
        /// </summary>                                
        /// <param name="axisNumber">Axis number (1-4)</param>
        /// <param name="displacementUnit">Physical unit</param>                
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SN_Get(int axisNumber, out int displacementUnit, out string errstring)
        {
            // The string output stays empty unless something below fails.
            errstring = string.Empty;
            // Int32.MinValue is the sentinel for "unit not read".
            displacementUnit = Int32.MinValue;

            // A missing socket returns with the unit still at its sentinel.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The axis number is written in front of "SN?".
            string command = "SN?";
            StringBuilder parameters = new StringBuilder("");
            // For example axisNumber 3 gives the text "3SN?".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", axisNumber);


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            if (result == 0)
            {
               // An empty reply leaves displacementUnit at Int32.MinValue.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // A reply "0,2" splits into code "0" and unit code "2".
                    string[] strReply = reply.Split(new char[] { ',' });

                    // A trailing 'h' or 'H' is removed from the unit field before parsing.
                    char[] charsToTrim = new char[] { 'h', 'H' };
                    int displacementUnit_IntValue;
                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The unit code is read only when the error code is a valid zero.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A non-zero code skips the unit field.
                                errstring = nError.ToString();
                            }
                            else
                            {                            
                                // The unit field is parsed as a decimal int under invariant rules,
                                // so "2" gives 2.
                                if (Int32.TryParse(strReply[1].Trim().TrimEnd(charsToTrim),
                                      System.Globalization.NumberStyles.Any,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out displacementUnit_IntValue))
                                {
                                    // The unit code is stored only after a successful parse.
                                    displacementUnit = displacementUnit_IntValue;
                                }
                                else
                                {
                                    // The raw unit field is quoted when it is not a valid Int32.
                                    errstring = commandStr + "() has failed: An Error has occurred during " + strReply[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            // An unparsable code field leaves the unit at its sentinel.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A one-field reply is reported as error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 branch reports the Error_001 text.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket's last error is used for a -1 result when it is not empty.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // Status 0 means a parsed unit code is in displacementUnit.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set Displacement Unit                
        /// </summary>                                
        /// <param name="axisNumber">Axis number (1-4)</param>
        /// <param name="displacementUnit">Physical unit</param>                
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SN(int axisNumber, int displacementUnit, out string errstring)
        {
            // errstring stays empty on success.
            errstring = string.Empty;

            // The socket check comes before any text is built.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The text is built as axis, "SN", then the unit code.
            string command = "SN";
            StringBuilder parameters = new StringBuilder("");
            // The unit code is written as a plain invariant integer.
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", displacementUnit);


            //Combine whole command to be send
            string commandStr = axisNumber.ToString(CultureInfo.InvariantCulture) + command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // The acknowledgement is parsed only on a zero result.
            if (result == 0)
            {
               // An empty acknowledgement goes to LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // Only the error code in the first field is used.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // A non-integer code is reported with the command text.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A rejected unit returns the numeric code as text.
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message starts with the command text, such as "3SN2() has
                            // failed".
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply without a comma is returned as errstring.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // A -2 result is reported with the Error_001 message.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // On -1 the socket's error text is preferred when present.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // An empty errstring means the unit was accepted with code 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get Positive Software Limit                
        /// </summary>                                
        /// <param name="axisNumber">Axis number (1-4)</param>                
        /// <param name="positiveSoftwareLimit">Limit position</param>                
        /// <param name="errstring">Error string</param>                
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SR_Get(int axisNumber, out float positiveSoftwareLimit, out string errstring)
        {
            // The string output starts empty so a clean parse ends in status 0.
            errstring = string.Empty;
            // Single.MinValue is the sentinel for "limit not read".
            positiveSoftwareLimit = Single.MinValue;

            // The sentinel is returned unchanged when there is no socket.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The axis number goes in front of "SR?".
            string command = "SR?";
            StringBuilder parameters = new StringBuilder("");
            // For example axisNumber 4 gives the text "4SR?".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", axisNumber);


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            if (result == 0)
            {
               // An empty reply leaves the limit at its sentinel.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // A reply "0,25.0" splits into code "0" and limit "25.0".
                    string[] strReply = reply.Split(new char[] { ',' });

                    // A trailing 'h' or 'H' is stripped from the limit text before parsing.
                    char[] charsToTrim = new char[] { 'h', 'H' };
                    float positiveSoftwareLimit_FloatValue;
                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The limit is parsed only when the error code is a valid zero.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A non-zero code returns its text and skips the limit.
                                errstring = nError.ToString();
                            }
                            else
                            {                            
                                // Invariant parsing reads '.' as the decimal point, so "25.0"
                                // gives 25 and "2.5E1" also gives 25.
                                if (Single.TryParse(strReply[1].Trim().TrimEnd(charsToTrim),
                                      System.Globalization.NumberStyles.Any,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out positiveSoftwareLimit_FloatValue))
                                {
                                    // The limit is copied out only after a successful parse.
                                    positiveSoftwareLimit = positiveSoftwareLimit_FloatValue;
                                }
                                else
                                {
                                    // A limit field that is not a float appears raw in the
                                    // message.
                                    errstring = commandStr + "() has failed: An Error has occurred during " + strReply[1] + " converstion to float type";
                                }
                            }
                        }
                        else
                        {
                            // An unparsable code field leaves the limit at Single.MinValue.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A one-field reply is treated as an error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 branch reports the Error_001 message.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // On -1 the socket's error text is used when it is not empty.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // Status 0 implies positiveSoftwareLimit holds a parsed value.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set Positive Software Limit                
        /// </summary>                                
        /// <param name="axisNumber">Axis number (1-4)</param>                
        /// <param name="positiveSoftwareLimit">Limit position</param>                
        /// <param name="errstring">Error string</param>                
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SR(int axisNumber, float positiveSoftwareLimit, out string errstring)
        {
            // errstring stays empty unless a failure branch writes it.
            errstring = string.Empty;

            // The early return comes before the limit is formatted.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The text is built as axis, "SR", then the formatted limit.
            string command = "SR";
            StringBuilder parameters = new StringBuilder("");
            // The limit is formatted with the shared m_strPrecision string and invariant culture,
            // keeping '.' as the separator.
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", 
                                                                  positiveSoftwareLimit.ToString(m_strPrecision, CultureInfo.InvariantCulture));


            //Combine whole command to be send
            string commandStr = axisNumber.ToString(CultureInfo.InvariantCulture) + command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // Reply parsing happens only after a zero result.
            if (result == 0)
            {
               // An empty acknowledgement goes to LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // Only the leading error code of the acknowledgement is read.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // A non-numeric code is reported with the command text.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A rejected limit returns the code as text.
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message includes the text sent, which carries the rejected
                            // limit.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply with no comma becomes the error text.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 result uses the Error_001 message.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // The socket's last error explains a -1 result when it has content.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // An empty errstring means the limit was accepted with code 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get Slave Axis               
        /// </summary>                
        /// <param name="slaveAxisNumber">Slave axis number (1,2,3,4)</param>                
        /// <param name="masterAxisNumber">Master axis number  (0,1,2,3,4)</param>                
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SS_Get(int slaveAxisNumber, out int masterAxisNumber, out string errstring)
        {
            // The string output stays empty on success.
            errstring = string.Empty;
            // Int32.MinValue is the sentinel for "master not read"; it cannot be confused with the
            // documented axis values 0 to 4.
            masterAxisNumber = Int32.MinValue;

            // A missing socket returns with the sentinel in place.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The slave axis number goes before "SS?".
            string command = "SS?";
            StringBuilder parameters = new StringBuilder("");
            // For example slaveAxisNumber 2 gives the text "2SS?".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", slaveAxisNumber);


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            if (result == 0)
            {
               // An empty reply leaves masterAxisNumber at its sentinel.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // A reply "0,1" splits into code "0" and master axis "1".
                    string[] strReply = reply.Split(new char[] { ',' });

                    // A trailing 'h' or 'H' on the master field is dropped before parsing.
                    char[] charsToTrim = new char[] { 'h', 'H' };
                    int masterAxisNumber_IntValue;
                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // The master axis is read only when the error code is a valid zero.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A non-zero code skips the master field.
                                errstring = nError.ToString();
                            }
                            else
                            {                            
                                // The trimmed field is parsed as a decimal int, so "0, 1" gives
                                // masterAxisNumber 1.
                                if (Int32.TryParse(strReply[1].Trim().TrimEnd(charsToTrim),
                                      System.Globalization.NumberStyles.Any,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out masterAxisNumber_IntValue))
                                {
                                    // The master axis is stored only after a successful parse.
                                    masterAxisNumber = masterAxisNumber_IntValue;
                                }
                                else
                                {
                                    // The raw master field is quoted when it does not parse.
                                    errstring = commandStr + "() has failed: An Error has occurred during " + strReply[1] + " converstion to Int32 type";
                                }
                            }
                        }
                        else
                        {
                            // An unparsable code field leaves the master axis unread.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A one-field reply is treated as error text rather than as an axis
                        // number.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 branch reports the Error_001 text.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // On -1 the socket's error text is used when it is not empty.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // Status 0 means masterAxisNumber holds a parsed value, which may be 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set Slave Axis                
        /// </summary>                
        /// <param name="slaveAxisNumber">Slave axis number (1,2,3,4)</param>                
        /// <param name="masterAxisNumber">Master axis number  (0,1,2,3,4)</param>            
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int SS(int slaveAxisNumber, int masterAxisNumber, out string errstring)
        {
            // errstring stays empty unless a failure is found.
            errstring = string.Empty;

            // The check comes before either axis number is formatted.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The text is built as slave axis, "SS", then master axis.
            string command = "SS";
            StringBuilder parameters = new StringBuilder("");
            // The master axis is written as a plain invariant integer after the mnemonic.
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", masterAxisNumber);


            //Combine whole command to be send
            string commandStr = slaveAxisNumber.ToString(CultureInfo.InvariantCulture) + command + parameters;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // The acknowledgement is parsed only on a zero result.
            if (result == 0)
            {
               // An empty acknowledgement goes to LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // Only the error code in the first field is used.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // A non-integer code is reported with the command text.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A rejected pairing returns the numeric code as text.
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message starts with the text sent, such as "2SS1() has failed".
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply without a comma is returned as errstring.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // A -2 result is reported with the Error_001 message.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // On -1 the socket's error text is preferred when present.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // An empty errstring means the pairing was accepted with code 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Axis stop motion                                        
        /// </summary>                                            
        /// <param name="axisNumber">Axis number</param>                
        /// <param name="errstring">Error string</param>
        /// <returns>
        /// The operation result (Error code)
        /// </returns>
        public int ST(int axisNumber, out string errstring)
        {
            // errstring starts empty so that an acknowledged stop returns 0.
            errstring = string.Empty;

            // Without a socket no stop command can be sent; the caller gets -1 and the Error_001
            // text.
            if (m_socket == null)
            {
                errstring = m_resManager.GetString("Error_001");
                return -1;
            }

            // The axis number is written in front of the mnemonic.
            string command = "ST";
            StringBuilder parameters = new StringBuilder("");
            // For example axisNumber 1 gives "1ST"; the axis number is not range-checked, so 0
            // would be sent as "0ST".
            parameters.AppendFormat(CultureInfo.InvariantCulture, "{0}", axisNumber);


            //Combine whole command to be send
            string commandStr = parameters + command;

            //Define object to get reply  structure: int  a, int b
            string reply = string.Empty;

            // Send query
            int result = m_socket.DeviceQuery(commandStr, out reply);

            // The acknowledgement is parsed only after a zero result.
            if (result == 0)
            {
               // An empty reply to the stop command goes to LogResponseError.
               if (reply.Length > 0)
                {
                    reply = reply.Trim();

                    int nError = 0;
                    // The first field of the acknowledgement carries the error code.
                    string[] strReply = reply.Split(new char[] { ',' });

                    // Parse integer values to Error_String output parameters 
                    if (strReply.Length >= 2)
                    {
                        // A non-integer code is reported together with the command text.
                        if (int.TryParse(strReply[0], out nError))
                        {
                            if (nError != 0)
                            {
                                // A rejected stop returns the code as text, for example "5".
                                errstring = nError.ToString();
                            }
                        }
                        else
                        {
                            // The message embeds the command text, such as "1ST", and the
                            // unreadable field.
                            errstring = commandStr + "() has failed: An Error has occurred during " + strReply[0] + " converstion to int type";
                        }

                    }
                    else
                    {
                        // A reply without a comma becomes the error text unchanged.
                        errstring = reply;
                    }
                }
                else
                {
                    LogResponseError(@"Error_005", out errstring, commandStr, reply);
                }

            }
            else if (result == -2)
            {
                // The -2 result uses the same Error_001 message as the missing-socket check.
                errstring = m_resManager.GetString("Error_001");                             
            }
            else if (result == -1)
            {
                // On -1 the socket's own error text is used when it is not empty.
                string strError = m_socket.GetLastError();
                if (strError.Length == 0)
                {
                    // Error_007 supplies the message when the socket reports no text.
                    errstring = m_resManager.GetString("Error_007");      
                }
                else
                {
                    errstring = strError;
                }
            }
            // An empty errstring here means the controller acknowledged the stop with code 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return -1;
            }
            return 0;
        }
    }
}
