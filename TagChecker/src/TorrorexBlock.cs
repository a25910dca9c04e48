/*
 * Drives one RFID reader through the Torrorex EReader library and reports the tags it reads to a
 * caller's callback. InitRFIDBlock finds a reader port and opens the first one, then sets
 * StatusMessage. On XP/Vista it uses the library's port list; otherwise it runs its own Plug and
 * Play query. DoRFIDRead stores the caller's sender and callback and subscribes
 * TorrorexReader_ReaderResponse to the reader. That handler sends good sensor reads to the
 * callback as hex text, retries lost tags through DoTagRead, and sets status messages. The reader,
 * tag buffer, sender and retry counter are static, so all instances share them. Calls go
 * InitRFIDBlock, then DoRFIDRead or ToggleReadSensor, then DisconnectReaders.
 */
using System;
using System.Linq;
using System.Text;
using Torrorex.Reader;
using System.Collections;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using System.Resources;

namespace TagChecker
{
    /// <summary>
    /// This class takes care of the RFID Tag Reader/Writer.
    /// </summary>
    public class TorrorexBlock
    {
        #region Variables And Characteristics

        private const string MPI_RFID_PASSWORD = "RFID_PASSWORD_PLACEHOLDER"; 
        /// <summary>
        /// Cleared by DoTagRead before each EPC read request.
        /// </summary>
        private static ArrayList ReaderData = new ArrayList();
        /// <summary>
        /// Holds the last tag bytes. The sensor path sets it back to null after handing the data
        /// on, while the tag memory path leaves it set.
        /// </summary>
        public static byte[] rcvTagData = null;          // data on Tag
        /// <summary>
        /// Written only at the end of InitRFIDBlock. DoTagRead issues no read while it is false.
        /// </summary>
        private static bool RFIDReaderOK = false;
        private static string RFIDEncodeValue = string.Empty;
        /// <summary>
        /// Sender given to DoRFIDRead and passed back as the callback's first argument. Because it
        /// is static, the last DoRFIDRead call on any instance decides it.
        /// </summary>
        private static object MySender = null;
        /// <summary>
        /// Counts EPC read requests since the last good tag memory read; TAG_LOST handling compares
        /// it with 5.
        /// </summary>
        private static int ReadTagCount = 0;
        private static DateTime WriteTimeStamp = DateTime.Now;
        /// <summary>
        /// Latest localized status text, loaded from resource keys. It is an instance field, so it
        /// is written on whichever instance ran the method.
        /// </summary>
        public string StatusMessage = string.Empty;
        #endregion

        #region Delegates
        /// <summary>
        /// In the shown calls the value array holds one element, the tag data as a hex string.
        /// </summary>
        public delegate void DataReadHandler(object sender, object[] value);
        /// <summary>
        /// Custom accessors keep the invocation list in MyDataRead, so this handler can be called
        /// directly from the reader callback.
        /// </summary>
        public event DataReadHandler OnDataRead
        {
            add { MyDataRead += value; }
            remove { MyDataRead -= value; }
        }
        /// <summary>
        /// DoRFIDRead replaces this delegate outright, which drops any handlers added earlier
        /// through OnDataRead.
        /// </summary>
        private DataReadHandler MyDataRead;
        /// <summary>
        /// Static and null until InitRFIDBlock opens a reader; it is shared by every instance.
        /// </summary>
        private static Torrorex.Reader.EReader TorrorexReader;
        #endregion


        /// <summary>
        /// Requires a successful InitRFIDBlock; before that TorrorexReader is null and this throws.
        /// </summary>
        public void ToggleReadSensor(bool TurnOn)
        {
            // Value 1 enables the paper sensor trigger and 0 disables it. This is the same setting
            // the XP/Vista branch of InitRFIDBlock turns on and DisconnectReaders turns off.
            if (TurnOn)
            {
                TorrorexReader.SetHardwareInfo(EReader.SHardwareInfo.HardwareInfo.PAPER_SENSOR_TRIGGER, 1);
            }
            else
            {
                TorrorexReader.SetHardwareInfo(EReader.SHardwareInfo.HardwareInfo.PAPER_SENSOR_TRIGGER, 0);
            }
        }
        /// <summary>
        /// This method initializes all of the Readers
        /// </summary>
        /// <returns></returns>
        public bool InitRFIDBlock()
        {
            // Set to true only after Open and the status message succeed. If Open succeeds but a
            // later step throws, TorrorexReader is set while the result stays false.
            bool ReaderOK = false;
            try
            {
                LogFile.LogToFile("TagChecker:TorrorexBlock:InitRFIDBlock() Start");

                // Provides the localized status strings. If it fails to load, the catch returns
                // false and StatusMessage keeps its old value.
                ResXResourceSet res = new ResXResourceSet(AppGlobals.ResourceFile);
                
                // Picks how ports are found. Only this branch turns the paper sensor trigger on at
                // open; the other branch leaves it to ToggleReadSensor.
                if (AppUtils.IsOSXPorVista())
                {
                    //get the list of readers on the system
                    int[] ReaderList = Torrorex.Utility.GetConnectedReaders();

                    //if there are readers, initialize them
                    if (ReaderList.Length > 0)
                    {
                        LogFile.LogToFile("TagChecker:TorrorexBlock:InitRFIDBlock() Readers found - IsXP");
                        TorrorexReader = new Torrorex.Reader.EReader();
                        // Only the first reader found is opened. TorrorexReader is static, so every
                        // instance shares this one reader.
                        TorrorexReader.Open(ReaderList[0]);
                        TorrorexReader.SetHardwareInfo(EReader.SHardwareInfo.HardwareInfo.PAPER_SENSOR_TRIGGER, 1);
                        StatusMessage = res.GetString("MsgReaderReady");
                        ReaderOK = true;
                    }
                    else
                    {
                        LogFile.LogToFile("TagChecker:TorrorexBlock:InitRFIDBlock() No Readers Found");
                        StatusMessage = res.GetString("MsgNoReaderFound");
                    }
                }
                else
                {
                    
                    // Uses the WMI search below, which returns at most one port.
                    int[] ReaderList = GetConnectedReaders();

                    //if there are readers, initialize them
                    if (ReaderList.Length > 0)
                    {
                        LogFile.LogToFile("TagChecker:TorrorexBlock:InitRFIDBlock() Readers found - Not XP");
                        TorrorexReader = new Torrorex.Reader.EReader();
                        TorrorexReader.Open(ReaderList[0]);
                        StatusMessage = res.GetString("MsgReaderReady");
                        ReaderOK = true;
                    }
                    else
                    {
                        LogFile.LogToFile("TagChecker:TorrorexBlock:InitRFIDBlock() No Readers found - Not XP");
                        StatusMessage = res.GetString("MsgNoReaderFound");
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("TagChecker:TorrorexBlock:InitRFIDBlock() EXCEPTION: " + ex.ToString());

            }
            // Recorded even after an exception, so DoTagRead sees the same result as the caller.
            RFIDReaderOK = ReaderOK;
            return ReaderOK;
        }
        /// <summary>
        /// This method closes all of the Readers
        /// </summary>
        public void DisconnectReaders()
        {
            // Turns the sensor trigger off, removes the response handler and closes the shared
            // reader, on either OS branch, if one was ever created.
            LogFile.LogToFile("TagChecker:TorrorexBlock:DisconnectReaders() Start");
            try
            {
                //Close Readers
                if (AppUtils.IsOSXPorVista())
                {
                    //get the list of readers on the system
                    int[] ReaderList = Torrorex.Utility.GetConnectedReaders();

                    //close the reader opened, even if it is no longer listed
                    if (TorrorexReader != null)
                    {
                        LogFile.LogToFile("TagChecker:TorrorexBlock:DisconnectReaders() XPorVista Closing Readers...");
                        TorrorexReader.SetHardwareInfo(EReader.SHardwareInfo.HardwareInfo.PAPER_SENSOR_TRIGGER, 0);
                        // A new delegate instance can remove the earlier subscription, because
                        // delegate equality compares the target object and method. On another
                        // instance, though, the target differs and nothing is removed.
                        TorrorexReader.ReaderResponse -= new dlReaderResponse(TorrorexReader_ReaderResponse);
                        TorrorexReader.Close();
                    }


                }
                else
                {
                    

                    //get the list of readers on the system
                    int[] ReaderList = GetConnectedReaders();

                    //close the reader opened, even if it is no longer listed
                    if (TorrorexReader != null)
                    {
                        LogFile.LogToFile("TagChecker:TorrorexBlock:DisconnectReaders() Other OS Closing Readers...");
                        TorrorexReader.SetHardwareInfo(EReader.SHardwareInfo.HardwareInfo.PAPER_SENSOR_TRIGGER, 0);
                        TorrorexReader.ReaderResponse -= new dlReaderResponse(TorrorexReader_ReaderResponse);
                        TorrorexReader.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. TorrorexReader is not reset to null here.
                LogFile.LogToFile("TagChecker:TorrorexBlock:DisconnectReaders() EXCEPTION: " + ex.ToString());
            }
        }
        /// <summary>
        /// This method takes care of gathering Readers present in the computer
        /// </summary>
        /// <returns></returns>
        private int[] GetConnectedReaders()
        {
            // Lists every Plug and Play entity through WMI. The reader is recognized by a fixed
            // substring in DeviceID, and its port number is parsed from Name.
            ManagementObjectSearcher MyMOSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_PnPEntity");
            int[] ReaderList = new int[0];
            LogFile.LogToFile("TagChecker:TorrorexBlock:GetConnectedReaders() Start");
            foreach (ManagementObject MyMO in MyMOSearcher.Get())
            {
                try
                {
                    // A device with a null DeviceID throws here. The catch below logs it and moves
                    // on to the next device.
                    LogFile.LogToFile("TagChecker:TorrorexBlock:GetConnectedReaders() Found Management Object: " + MyMO.GetPropertyValue("DeviceID").ToString()); 
                    if (((string)MyMO.GetPropertyValue("DeviceID")).Contains("VID_18BF+PID_1001"))
                    {
                        string ComPortReader = (string)MyMO.GetPropertyValue("Name");
                        // Takes the text between the first '(' and the first ')' and drops its
                        // first three characters. For example, Name "USB Serial Port (COM7)" gives
                        // "COM7", then "7", which becomes port 7.
                        int index1 = ComPortReader.IndexOf('(');
                        ComPortReader = ComPortReader.Substring(index1 + 1, ComPortReader.IndexOf(')') - index1 - 1);
                        ComPortReader = ComPortReader.Substring(3);
                        LogFile.LogToFile("TagChecker:TorrorexBlock:GetConnectedReaders() Management Object Match, Port: " + ComPortReader);
                        
                        // Grows the array from 0 to 1 element. The break below stops the search at
                        // the first match.
                        Array.Resize<int>(ref ReaderList, ReaderList.Length + 1);
                        ReaderList[ReaderList.Length - 1] = Convert.ToInt32(ComPortReader);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // A device whose name does not parse, such as one with no parentheses or a
                    // non-numeric port, is logged and skipped.
                    LogFile.LogToFile("TagChecker:TorrorexBlock:GetConnectedReaders() EXCEPTION: " + ex.ToString());
                }
            }

            return ReaderList;
        }
        /// <summary>
        /// This handler is triggered when the reader reads the tag
        /// </summary>
        /// <param name="EResponse"></param>
        void TorrorexReader_ReaderResponse(EReader.Response EResponse)
        {
            // The switch below compares the response code by its enum name as a string. The
            // command echo then decides how an MSGOK response is handled.
            string MyResponse = string.Empty;
            string RFIDCat = string.Empty;
            string RFIDValue = string.Empty;
            // Created before the try, so an error loading the resources is not caught by this
            // method.
            ResXResourceSet _res = new ResXResourceSet(AppGlobals.ResourceFile);
            
            try
            {
                MyResponse = EResponse.RSPString();
                string MyResponseCode = EResponse.ResponseCode.ToString();
                LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - MyResponse: " + MyResponse);
                LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - CommandEcho: " + EResponse.CommandEcho.ToString());
                LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - MyResponseCode: " + MyResponseCode);
                
                switch (MyResponseCode)
                {
                    case "MSGOK":
                        {
                            LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - MSGOK");
                            switch (EResponse.CommandEcho)
                            {
                                case EReader.Command.READ_TAG_MEMORY:
                                    {
                                        // On a good decode, the data is only stored, logged and
                                        // marked with a sound, and the retry counter is reset. The
                                        // callback is not called here, and other decodes are
                                        // ignored.
                                        if (((EReader.ReadTagMemoryResponse)(EResponse.CommandSpecificResponse)).Decode == EReader.ReadTagMemoryResponse.TagDecode.GOOD_TAG)
                                        {
                                            rcvTagData = ((EReader.ReadTagMemoryResponse)(EResponse.CommandSpecificResponse)).TagData;
                                            ReadTagCount = 0;
                                            Selromex.Utility.W32Sounds.PlayWavResource(@"Sounds.SOUND19.WAV"); //This is the plonk sound...
                                            LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - READ_TAG_MEMORY: " + Torrorex.Utility.ToHex(rcvTagData));
                                        }
                                        break;
                                    }

                                case EReader.Command.SET_HARDWARE_INFORMATION:
                                    {
                                        if (EResponse.CommandSpecificResponse != null)
                                        {
                                            if (EResponse.CommandSpecificResponse.ResponseString() != null)
                                            {
                                                // With the tag sensor on, tag data arrives in
                                                // responses echoed as SET_HARDWARE_INFORMATION. Only
                                                // a GOOD_TAG decode is passed on, as hex text. A
                                                // response of another type fails this cast and ends
                                                // in the outer catch.
                                                if (((EReader.ReadTagResponse)(EResponse.CommandSpecificResponse)).Decode == EReader.ReadTagResponse.TagDecode.GOOD_TAG)
                                                {
                                                    rcvTagData = ((EReader.ReadTagResponse)(EResponse.CommandSpecificResponse)).TagData;
                                                    object[] args = new object[1];
                                                    args[0] = Torrorex.Utility.ToHex(rcvTagData);
                                                    LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - OnDataRead Called");
                                                    // MyDataRead is always set before this runs, because
                                                    // DoRFIDRead assigns it in the same place that
                                                    // subscribes this handler.
                                                    MyDataRead(MySender, args);
                                                    // Runs after the callback returns. If the callback
                                                    // throws, the outer catch is reached and both this
                                                    // and the null reset are skipped.
                                                    TorrorexReader.ClearIOBuffer();
                                                    LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - Sensor Read - SET_HARDWARE_INFORMATION: " + Torrorex.Utility.ToHex(rcvTagData));
                                                    rcvTagData = null;
                                                }
                                                else if (MyResponseCode == "MSGOK")
                                                {
                                                    LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - Sensor Read - SET_HARDWARE_INFORMATION - Do Read Again");
                                                    DoTagRead();
                                                }
                                            }
                                            else
                                            {
                                                LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse -EResponse.CommandSpecificResponse.ResponseString() == null");
                                                // A response with no response string is discarded by
                                                // clearing the reader's buffer, and no read is
                                                // retried.
                                                TorrorexReader.ClearIOBuffer();
                                            }
                                        }
                                        else
                                        {
                                            LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - EResponse.CommandSpecificResponse == null");
                                            // Same as above for a response with no
                                            // command-specific payload.
                                            TorrorexReader.ClearIOBuffer();
                                        }
                                        break;
                                    }

                                default:
                                    {
                                        LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - Using Default Case Statement: ");
                                        break;
                                    }
                            }
                                break;
                        }

                    case "TAG_LOST":
                        {
                            LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - TAGLOST");
                            // ReadTagCount only grows in DoTagRead, and a good tag memory read
                            // resets it. Counts 0 to 4 trigger another read. At 5 the lost-tag
                            // message is shown and the count is reset.
                            if (ReadTagCount >= 5)
                            {
                                ReadTagCount = 0;
                                LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - TAGLOST - GoTo DisplayTagLost()");

                                StatusMessage = _res.GetString("MsgRFIDBlockTagLost"); 
                            }
                            else
                            {
                                LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - TAGLOST - ReadTagCount = " + ReadTagCount);
                                // Each retry's response comes back into this handler. For example,
                                // with the count at 0, five lost responses in a row issue reads 1
                                // through 5, and the sixth shows the message. If RFIDReaderOK is
                                // false, DoTagRead does not increment, so the retries never reach
                                // 5.
                                DoTagRead();
                            }
                            break;
                        }

                    case "TAG_LOCK":
                        {
                            LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - TAGLOCK - RFIDWrite = false");
                            // A locked tag only sets the status message; no retry is made.
                            StatusMessage = _res.GetString("MsgRFIDBlockTagLocked");
                            break;
                        }

                    default:
                        {
                            // Other response codes are only logged; they leave status and counters
                            // unchanged.
                            LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse - Msg Not OK");
                            break;
                        }
                }
                

            }
            catch (Exception ex)
            {
                LogFile.LogToFile("TagChecker:TorrorexBlock:TorrorexReader_ReaderResponse() EXCEPTION:" + ex.ToString());

            }
        }

        /// <summary>
        /// Sends an EPC memory read request with argument 4. Its result arrives later through
        /// TorrorexReader_ReaderResponse, not as a return value.
        /// </summary>
        private void DoTagRead()
        {
            try
            {
                ResXResourceSet _res = new ResXResourceSet(AppGlobals.ResourceFile);
                    if (RFIDReaderOK)
                    {
                        LogFile.LogToFile("TagChecker:TorrorexBlock:DoTagRead() Read Tag");
                        ReaderData.Clear();
                        TorrorexReader.ReadTagEPCMemory(4);
                        // Incremented after the request is sent, so it counts requests issued,
                        // including the one that a later TAG_LOST answers.
                        ReadTagCount++;
                    }
                    else
                    {
                        // Without a reader, the status message is replaced and no request is sent.
                        StatusMessage = _res.GetString("MsgNoReaderFound");
                        LogFile.LogToFile("TagChecker:TorrorexBlock:DoTagRead() No Reader");
                    }
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("TagChecker:TorrorexBlock:DoTagRead() EXCEPTION:" + ex.ToString());

            }
        }

        /// <summary>
        /// Must follow a successful InitRFIDBlock. If TorrorexReader is still null, the exception
        /// is logged, but MySender and MyDataRead have already been assigned.
        /// </summary>
        public void DoRFIDRead(object sender, DataReadHandler MyDataReadHandler)
        {
            try
            {
                MySender = sender;
                MyDataRead = MyDataReadHandler;
                // Removed first, so calling it again keeps one subscription and
                // DisconnectReaders removes it.
                TorrorexReader.ReaderResponse -= new dlReaderResponse(TorrorexReader_ReaderResponse);
                TorrorexReader.ReaderResponse += new dlReaderResponse(TorrorexReader_ReaderResponse);
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("TagChecker:TorrorexBlock:DoRFIDRead() EXCEPTION:" + ex.ToString());

            }
        }
    }

    
}
