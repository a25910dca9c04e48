using System;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.IO.Ports;
using System.Drawing;
using System.Threading;
namespace Torrorex.Reader
{
	[ToolboxBitmap(typeof(EReader), "rf2400.ico")]
	/// <summary>
	/// This is the COM object that can access and communicate with RFID 2400 intelligent reader from CAEN RFID.
	/// </summary>
	public class EReader : System.ComponentModel.Component
	{
		private int intPortNumber;
		private System.IO.Ports.SerialPort objPort;
		private byte[] arrRec=new byte[0];
		/// <summary>
		/// Creates and initialize new instance of RF2400Reader object
		/// </summary>
		public EReader()
		{
			// -1 marks that no port has been chosen, which Send treats as trial mode with no
			// serial I/O.
			intPortNumber=-1;
			objPort=new System.IO.Ports.SerialPort();
			// Line settings are fixed at 19200 baud, 8 data bits, no parity and one stop bit; the
			// reader must use the same settings.
			objPort.BaudRate=19200;
			objPort.StopBits=StopBits.One;
			objPort.Parity=Parity.None;
			objPort.DataBits=8;
			objPort.ReadTimeout=500;
			objPort.WriteTimeout=1000;
			objPort.DataReceived+=new System.IO.Ports.SerialDataReceivedEventHandler(objPort_DataReceived);
		}
		
		/// <summary>
		/// Returns boolean value indicates whether reader is connected or not
		/// </summary>
		public bool IsConnected
		{
			get
			{
				if(objPort==null)
					return false;
				return objPort.IsOpen;
			}
		}

		/// <summary>
		/// COM Port number at which reader is connected
		/// </summary>
		public int PortNumber
		{
			get{return intPortNumber;}
			set{intPortNumber=value;}
		}
		private static string ToHex(byte byt)
		{
			return byt.ToString("X2");
		}
		private static string ToHex(byte[] byts)
		{
			return ToHex(byts,false);
		}
		private static string ToHex(byte[] byts,bool space)
		{
			string hex="";
			try
			{
				for(int i=0;i<byts.Length;i++)
				{
					hex+=ToHex(byts[i]);
					if(space)
						hex+=" ";
				}
			}
			catch(Exception)
			{}
			return hex;
		}

		/// <summary>
		/// Runs on a SerialPort worker thread, so ReaderResponse and ReaderResponseSender handlers
		/// are called on that thread and not on the UI thread.
		/// </summary>
		private void objPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
		{
			try
			{
				// BytesToRead is read once; Read is asked for the count the array was sized with,
				// and bytes that arrive meanwhile wait for the next event.
				byte[] bytReceived=new byte[objPort.BytesToRead];
				objPort.Read(bytReceived,0,bytReceived.Length);
				BytesReceived(bytReceived);
			}
			catch(Exception ex)
			{
				HandleEx(ex,MethodBase.GetCurrentMethod().Name);
			}
		}
		private void BytesReceived(byte[] byt)
		{
			try
			{
				// Appends the new bytes to whatever is left from earlier reads, because a frame
				// can arrive split across several DataReceived calls.
				if(arrRec.Length==0)
				{
					Array.Resize(ref arrRec,byt.Length);
					Array.Copy(byt,arrRec,byt.Length);
				}
				else
				{
					Array.Resize(ref arrRec,byt.Length+arrRec.Length);
					Array.Copy(byt,0,arrRec,arrRec.Length-byt.Length,byt.Length);
				}

				// Data is only scanned once a minimal frame could be present; shorter input stays
				// buffered in arrRec.
				if(arrRec.Length>=4)
				{
					// Offsets of the frame start (DLE, SOM) and frame end (DLE, EOM) found in the
					// buffer; -1 means not yet seen.
					int somoffs=-1,eomoffs=-1,soloffs=-1,eoloffs=-1;
					// Set after a DLE that is followed by another DLE, so the second DLE of a
					// stuffed pair is not taken as the start of a marker.
					bool skipNext=false;
					for(int i=0;i<arrRec.Length;i++)
					{
						if(arrRec[i]==0x10 && skipNext==false)
						{
							// Until a DLE SOM is seen a DLE can only open a frame, and bytes
							// before it are dropped with the frame; after it a DLE can only be a
							// stuffed pair or the closing DLE EOM.
							if(soloffs>-1)
							{
								if(i+1<arrRec.Length && arrRec[i+1]==0x10)
								{
									skipNext=true;
								}
								if(skipNext==false && i+1<arrRec.Length && arrRec[i+1]==0x02)
								{
									eoloffs=i;
									eomoffs=i+1;
								}
							}
							else
							{
								if(i+1<arrRec.Length && arrRec[i+1]==0x01)
								{
									soloffs=i;
									somoffs=i+1;
								}
							}
						}
						else
						{ 
							skipNext=false; 
						}
						// A full frame has been seen: it is cut out, removed from the front of the
						// buffer, and the scan starts again from index 0 on what remains.
						if(soloffs>-1 && somoffs>-1 && eoloffs>-1 && eomoffs>-1)
						{
							byte[] frame=new byte[0];
							Array.Resize(ref frame,eomoffs-soloffs+1);
							Array.Copy(arrRec,soloffs,frame,0,frame.Length);
							// Dropping the leading eomoffs+1 bytes by reversing, truncating and
							// reversing again. Example: a 20-byte buffer with EOM at index 11
							// leaves the last 8 bytes in their original order.
							Array.Reverse(arrRec);
							Array.Resize(ref arrRec,arrRec.Length-(eomoffs+1));
							Array.Reverse(arrRec);
							somoffs=-1;
							eomoffs=-1;
							eoloffs=-1;
							soloffs=-1;
							RaiseEvent(frame);
							// Four bytes is the smallest a frame can be (DLE SOM DLE EOM), so a
							// shorter remainder is left to wait for more data.
							if(arrRec.Length<4)
								break;
							// Set to -1 so the loop increment restarts the scan at index 0 of the
							// shortened buffer.
							i=-1;
						}
					}

				}
			}
			catch(Exception ex)
			{
				HandleEx(ex,MethodBase.GetCurrentMethod().Name);
			}
		}
		private void RaiseEvent(byte[] parrRec)
		{
			if(parrRec[0]==0x10 &
				parrRec[1]==0x01 &
				parrRec[parrRec.Length-2]==0x10 &
				parrRec[parrRec.Length-1]==0x02)
			{
				System.Collections.ArrayList arr=new ArrayList();
				// Collapses each doubled DLE back to one byte. Example: 10 01 AA 10 10 BB 10 02
				// becomes 10 01 AA 10 BB 10 02. The loop stops one short of the end so
				// parrRec[i+1] stays in range, and the last byte is appended afterwards.
				for(int i=0;i<parrRec.Length-1;i++)
				{
					arr.Add(parrRec[i]);
					if(parrRec[i]==0x10 && parrRec[i+1]==0x10)
						i++;
				}
				arr.Add(parrRec[parrRec.Length-1]);
				byte[] unstuffed=new byte[arr.Count];
				
				// When no DLE was doubled the unstuffed list has the same length as the input, so
				// the bytes are copied straight across.
				if(arr.Count==parrRec.Length)
				{
					Array.Copy(parrRec,unstuffed,parrRec.Length);
				}
				else
				{
					for(int i=0;i<arr.Count;i++)
					{
						unstuffed[i]=(byte)arr[i];
					}
				}
				EReader.Response res=new EReader.Response();
				// Strips the two-byte header and two-byte trailer, so Parse receives session ID
				// through CRC low byte. A 12-byte frame gives an 8-byte payload.
				byte[] payload=new byte[unstuffed.Length-4];
				Array.Copy(unstuffed,2,payload,0,payload.Length);
				res.Parse(payload);
				if(ReaderResponse!=null)
					ReaderResponse(res);
				if(ReaderResponseSender!=null)
					ReaderResponseSender(res,this);
			}
		}
		private void HandleEx(Exception ex,string MethodName)
		{
		}

		/// <summary>
		/// Opens serial port to RFID 2400 intelligent reader with previously supplied port number to the object
		/// </summary>
		/// <returns>True if port is opened successfully else returns false.</returns>
		public bool Open()
		{
			bool blnRet=false;
			try
			{
				// Only positive port numbers are opened, as the name "COM" plus the number; 0 and
				// -1 return false without touching the port.
				if(PortNumber>0)
				{
					objPort.PortName="COM"+Convert.ToString(PortNumber);
					objPort.Open();
					blnRet=true;
				}
				else
				{
					blnRet=false;
				}
			}
			catch(Exception)
			{
				blnRet= false;
			}
			return blnRet;
		}

		/// <summary>
		/// Opens serial port to RFID 2400 intelligent reader on COM Port number supplied to the method
		/// </summary>
		/// <param name="Port">Integer value of COM Port number to open</param>
		/// <returns></returns>
		public bool Open(int Port)
		{
			bool blnRet=false;
			try
			{
				PortNumber=Port;
				blnRet=Open();
			}
			catch(Exception)
			{
				blnRet=false;
			}
			return blnRet;
		}
		/// <summary>
		/// Closes the serial port to RFID 2400 intelligent reader
		/// </summary>
		/// <returns>True if port has been closed successfully else false</returns>
		public bool Close()
		{
			bool blnRet=false;
			try
			{
				objPort.Close();
				if(!objPort.IsOpen)
					blnRet=true;
			}
			catch(Exception)
			{
				blnRet=false;
			}
			return blnRet;
		}
		/// <summary>
		/// Closes the serial port when the component is disposed, e.g. by its container
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				Close();
			base.Dispose(disposing);
		}
		/// <summary>
		/// This method is mandatory to call before every new request
		/// </summary>
		public void ClearIOBuffer()
		{
			// Throws away any partial frame held between reads, so leftover bytes from an earlier
			// reply cannot join the next one.
			arrRec=new byte[0];
		}

		/// <summary>
		/// Sends the bytes to reader attached at PortNumber supplied or if PortNumber is -1 to local array
		/// </summary>
		/// <param name="bytData">Byte array containing whole command data.</param>
		/// <returns>True if data has been sent or stored successfully else false</returns>
		public bool Send(byte[] bytData)
		{
			bool blnRet=false;
			try
			{
				// With PortNumber -1 nothing is written to the port; only BeforeCommandSend is
				// raised, so the caller can see the framed bytes without a reader.
				if(PortNumber==-1)//Trial Mode
				{
					if(bytData.Length>0)
					{
						if(this.BeforeCommandSend!=null)
							BeforeCommandSend(bytData);
						blnRet=true;
					}
				}
				else//Non Trial Mode
				{
					if(objPort==null)
					{
						throw new Exception("Serial port object isn't initialized.");
					}
					if(!objPort.IsOpen)
					{
						throw new Exception("Open reader first then try to send data.");
					}
					// Both failure cases above throw into the catch, so only an open port reaches
					// here; the catch turns every error into a false return.
					if(objPort.IsOpen)
					{
						if(bytData.Length>0)
						{	
							if(this.BeforeCommandSend!=null)
								BeforeCommandSend(bytData);
							objPort.Write(bytData,0,bytData.Length);
							blnRet=true;
						}
						else
						{
							throw new Exception("Data can't be null.Need at least once byte to send.");
						}
					}
				}
			}
			catch(Exception ex)
			{
				blnRet=false;
				HandleEx(ex,MethodBase.GetCurrentMethod().Name);
			}
			return blnRet;
		}
		/// <summary>
		/// Overrided method to directly send command to reader instead of trying with just array of bytes.
		/// </summary>
		/// <param name="com">Object of Command class</param>
		/// <returns>True if command has been sent/ stored successfully else false.</returns>
		public bool Send(ReaderCommand com)
		{
			return Send(com.GetCommand());
		}
		/// <summary>
		/// Sends request to reader to get the firmware version of the reader attached.
		/// </summary>
		public void GetFirmwareVersion()
		{
			FirmwareVersion fv=new FirmwareVersion();
			Send(fv);
		}
		/// <summary>
		/// Returns undocumented native call for tag writes including tag value supplied.
		/// </summary>
		/// <param name="Tries">Number of RETRIES for the command call</param>
		/// <param name="tagValue">Byte array of data to be written on tag</param>
		/// <returns></returns>
		public static string GetNativeCode(int Tries,byte[] tagValue)
		{
			try
			{
				ProgramTag pt=new ProgramTag();
				pt.TagValue=tagValue;
				pt.EraseTries=Tries;
				pt.ReadTries=Tries;
				pt.WriteTries=Tries;
				return ToHex(pt.GetPayLoad());
			}
			catch(Exception)
			{}
			return "";
		}
		/// <summary>
		/// This command allows to start reading the RFID tags present in reading range of reader attached
		/// </summary>
		/// <param name="Delay">Delay in milliseconds between two consecutive tag detection calls</param>
		public void ContinuousRead(int Delay)
		{
			ContinuousRead(Delay,true,false);
		}
		/// <summary>
		/// This command allows to start reading the RFID tags present in reading range of reader attached
		/// </summary>
		/// <param name="Delay">Delay in milliseconds between two consecutive tag detection calls</param>
		/// <param name="stop">True if only want to stop the continuous read</param>
		public void ContinuousRead(int Delay,bool stop)
		{
			if(stop)
			{
				ContinuousRead(Delay,true,false,true);
			}
			else
			{
				ContinuousRead(Delay,true,false);
			}
		}
		/// <summary>
		/// This command allows to start reading the RFID tags present in reading range of reader attached
		/// </summary>
		/// <param name="Delay">Delay in milliseconds between two consecutive tag detection calls</param>
		/// <param name="EnableRetries">Enables retry if there is any kind of problem with tags</param>
		/// <param name="StoreIDs">Enables Internal ID storage feature, IDs can be dumped later using 'DumpStoredData' command.</param>
		public void ContinuousRead(int Delay,bool EnableRetries,bool StoreIDs)
		{
			ContRead cr=new ContRead();
			cr.Delay=Delay;
			cr.StoreIDs=StoreIDs;
			cr.UseRetries=EnableRetries;
			Send(cr);
		}
		/// <summary>
		/// This command allows to stop the continuous reading.
		/// </summary>
		/// <param name="Stop"></param>
		public void ContinuousRead(bool Stop)
		{
			// Stopping is done by sending a firmware version request, waiting 200 ms for the reply
			// and then dropping whatever is in the receive buffer.
			GetFirmwareVersion();
			Thread.Sleep(200);
			ClearIOBuffer();
		}
		/// <summary>
		/// This command allows to start reading the RFID tags present in reading range of reader attached
		/// </summary>
		/// <param name="Delay">Delay in milliseconds between two consecutive tag detection calls</param>
		/// <param name="EnableRetries">Enables retry if there is any kind of problem with tags</param>
		/// <param name="StoreIDs">Enables Internal ID storage feature, IDs can be dumped later using 'DumpStoredData' command.</param>
		/// <param name="stop">True if want to stop the continuous reading.</param>
		public void ContinuousRead(int Delay,bool EnableRetries,bool StoreIDs,bool stop)
		{
			if(!stop)
				ContinuousRead(Delay,EnableRetries,StoreIDs);
			else
			{
				GetFirmwareVersion();
				// The 200 ms pause lets the reply reach BytesReceived before ClearIOBuffer
				// discards it, so that reply may or may not raise an event depending on timing.
				Thread.Sleep(200);
				ClearIOBuffer();
			}
		}
		/// <summary>
		/// This command allows to read tag present in reading range.
		/// </summary>
		public void ReadTag()
		{
			ReadTagClass rt=new ReadTagClass();
			Send(rt);
		}
		/// <summary>
		/// This command is private demo feature for CAEN RFID products, in which reader hardware will scan the RFID tages
		/// that shall be used in future for carpets.
		/// </summary>
		/// <param name="Scan">Scan Operation Type</param>
		public void CarpetScanDemo(CarpetScan.ScanOperation Scan)
		{
			CarpetScan cs=new CarpetScan();
			cs.ScanType=Scan;
			Send(cs);
		}
		/// <summary>
		/// Alter the hardware attribute according HardwareInfo parameters supplied
		/// </summary>
		/// <param name="Scan">Parameter to alter</param>
		/// <param name="para">Altering value with respect to parameter specified to be alter.</param>
		public void SetHardwareInfo(SHardwareInfo.HardwareInfo Scan,byte para)
		{
			SetHardwareInfo(Scan,new byte[]{para});
		}
		/// <summary>
		/// Alter the hardware attribute according HardwareInfo parameters supplied
		/// </summary>
		/// <param name="Scan">Parameter to alter</param>
		/// <param name="paras">Altering value with respect to parameter specified to be alter.</param>
		public void SetHardwareInfo(SHardwareInfo.HardwareInfo Scan,byte[] paras)
		{
			SHardwareInfo shi=new SHardwareInfo();
			shi.StatusOf=Scan;
			shi.CommandParameters =paras;
			Send(shi);
		}
		/// <summary>
		/// Programs TAG as per EPC-GS_TDS protocol.
		/// Tag EPC Field is never erased thus data to be written shall be appended before EPC.
		/// </summary>
		/// <param name="bytReadTries">Number of RETRIES for the command call</param>
		/// <param name="bytEraseTries">Number of RETRIES in Erase phase</param>
		/// <param name="bytWriteTries">Number of RETRIES in Write phase</param>
		/// <param name="TagData">Data to be written on TAG</param>
		public void WriteTag(int bytReadTries,int bytEraseTries,int bytWriteTries,byte[] TagData)
		{
			try
			{
				WriteTag(bytReadTries,bytEraseTries,bytWriteTries,TagData,true);
			}
			catch(Exception)
			{}
		}
		/// <summary>
		/// Programs TAG as per EPC-GS_TDS protocol.
		/// Tag EPC Field is never erased thus data to be written shall be appended before EPC.
		/// </summary>
		/// <param name="bytReadTries">Number of RETRIES for the command call</param>
		/// <param name="bytEraseTries">Number of RETRIES in Erase phase</param>
		/// <param name="bytWriteTries">Number of RETRIES in Write phase</param>
		/// <param name="TagData">Data to be written on TAG</param>
		/// <param name="PadIt">True in case you want to fill rest of the data with zeros</param>
		public void WriteTag(int bytReadTries,int bytEraseTries,int bytWriteTries,byte[] TagData,bool PadIt)
		{
			try
			{
				ProgramTag pt=new ProgramTag();
				// Padding always uses a 12-byte buffer, so with PadIt TagData longer than 12 bytes
				// makes Array.Copy throw and the command is not sent.
				byte[] bytdata=new byte[12];
				pt.ReadTries=bytReadTries;
				pt.EraseTries=bytEraseTries;
				pt.WriteTries=bytWriteTries;
				pt.TagValue=TagData;
				if(PadIt)
				{
					Array.Copy(TagData,bytdata,TagData.Length);
					pt.TagValue=bytdata;
				}
				Send(pt);
			}
			catch(Exception)
			{

			}
		}
		/// <summary>
		/// Erase a tag (erases USER and EPC Fileds of a Tag)
		/// </summary>
		/// <param name="bytReadTries">Number of RETRIES for the command call </param>
		/// <param name="bytEraseTries">Number of EPC and USER data RETRIES</param>
		public void EraseTag(int bytReadTries,int bytEraseTries)
		{
			try
			{
				EraseTagCom etc=new EraseTagCom();
				etc.ReadTries=bytReadTries;
				etc.EraseTries=bytEraseTries;
				Send(etc);
			}
			catch(Exception)
			{}
		}
		/// <summary>
		/// Erases TAG and Programs it with new USER Data
		/// </summary>
		/// <param name="bytReadTries">Number of RETRIES for the command call</param>
		/// <param name="bytEraseTries">Number of RETRIES in Erase phase</param>
		/// <param name="bytWriteTries">Number of RETRIES in Write phase</param>
		/// <param name="TagData">Data to be written on TAG</param>
		public void InitWriteTag(int bytReadTries,int bytEraseTries,int bytWriteTries,byte[] TagData)
		{
			try
			{
				InitProgramTag ipt=new InitProgramTag();
				ipt.ReadTries=bytReadTries;
				ipt.EraseTries=bytEraseTries;
				ipt.WriteTries=bytWriteTries;
				ipt.TagValue=TagData;
				Send(ipt);
			}
			catch(Exception)
			{}
		}
		/// <summary>
		/// Generation 1 Only : Locks TAG as per EPC-GS_TDS protocol
		/// </summary>
		/// <param name="bytReadTries"></param>
		/// <param name="bytLockTries"></param>
		/// <param name="Four_Byte_KillPassword"></param>
		public void LockTag(int bytReadTries,int bytLockTries,byte[] Four_Byte_KillPassword)
		{
			LockTagCom ltc=new LockTagCom();
			ltc.KillPassword =Four_Byte_KillPassword;
			ltc.ReadTries=bytReadTries;
			ltc.LockTries=bytLockTries;
			Send(ltc);
		}
		public void KillTag(int bytReadTries,int bytKillTries,byte[] Four_Byte_KillPassword,byte[] TagData)
		{
			KillTagCom ktc=new KillTagCom();
			ktc.KillPassword=Four_Byte_KillPassword;
			ktc.ReadTries=bytReadTries;
			ktc.KillTries=bytKillTries;
			ktc.TagValue =TagData;
			Send(ktc);
		}
		/// <summary>
		/// Gen2 Only
		/// </summary>
		/// <param name="ReadRetries"></param>
		/// <param name="LockRetries"></param>
		/// <param name="AccessPassword"></param>
		/// <param name="LockType"></param>
		public void Gen2LockTagMemory(int ReadRetries,int LockRetries,byte[] AccessPassword,ProtectTagMemory.LockTypes LockType)
		{
			ProtectTagMemory ptm=new ProtectTagMemory();
			ptm.ReadRetries=ReadRetries;
			ptm.LockRetries=LockRetries;
			ptm.AccessPassword=AccessPassword;
			byte[] bitMask=new byte[2];
			byte[] bitAction=new byte[2];
			// Only the low mask byte is used here, and the values 0x10, 0x20 and 0x30 are the
			// EPC_MEM bits in SetLock. The action mask is always 0x30, so every EPC lock bit is
			// marked for change.
			bitMask[0]=0;
			switch(LockType)
			{
				case ProtectTagMemory.LockTypes.OPEN:
					bitMask[1]=0;
					break;
				case ProtectTagMemory.LockTypes.PERM_OPEN:
					bitMask[1]=0x10;
					break;
				case ProtectTagMemory.LockTypes.PASS_LOCK:
					bitMask[1]=0x20;
					break;
				case ProtectTagMemory.LockTypes.PERM_LOCK:
					bitMask[1]=0x30;
				break;
			}
			bitAction[0]=0;
			bitAction[1]=0x30;
			ptm.BitMask=bitMask;
			ptm.ActionMask=bitAction;
			Send(ptm);
		}
		/// <summary>
		/// Gen2 Only
		/// </summary>
		/// <param name="AccessPassword"></param>
		public void AccessGen2(byte[] AccessPassword)
		{
			AccessG2 ag=new AccessG2();
			ag.AccessPassword=AccessPassword;
			Send(ag);
		}
		/// <summary>
		/// Gen2 Only
		/// </summary>
		/// <param name="EvenLengthTagData"></param>
		public void WriteTagEPCMemory(byte[] EvenLengthTagData)
		{
			WriteTagMemory wtm=new WriteTagMemory();
			// EPC writes start at word address 2, the same start address that ReadTagEPCMemory
			// uses.
			wtm.LowerAddress=2;
			wtm.HigherAddress=0;
			wtm.TagMemoryBank=WriteTagMemory.MemoryBank.EPC;
			wtm.TagValue=EvenLengthTagData;
			Send(wtm);
		}
		/// <summary>
		/// Gen2 Only. reads Tag Memory and returns tag data in hex format in responsestring
		/// </summary>
		/// <param name="EvenLength"></param>
		public void ReadTagEPCMemory(int EvenLength)
		{
			ReadTagMemory rtm=new ReadTagMemory();
			rtm.HigherAddress=0;
			rtm.LowerAddress=2;
			rtm.Length=EvenLength;
			Send(rtm);
		}
		/// <summary>
		/// Returns given powerlevel in two byte format
		/// </summary>
		/// <param name="PowerLevel"></param>
		/// <returns></returns>
		public byte[] PowerLevel2Bytes(int PowerLevel)
		{
			byte[] bytVal=new byte[2];
			// Low byte goes to index 1 and high byte to index 0.
			bytVal[1]=(byte)(PowerLevel&0x00ff);
			// Example: PowerLevel 300 (0x012C) gives { 0x01, 0x2C }.
			bytVal[0]=(byte)((PowerLevel&0xff00)>>8);
			return bytVal;
		}
		/// <summary>
		/// Gets reader metadata as per sent statusof type
		/// </summary>
		/// <param name="scan">Mode to be queried in reply</param>
		public void GetHardwareInfo(GHardwareInfo.HardwareInfo scan)
		{
			GHardwareInfo ghi=new GHardwareInfo();
			ghi.StatusOf=scan;
			Send(ghi);
		}
		/// <summary>
		/// Currently tag's ID at which reader is tuned to.
		/// </summary>
		public void GetRawTagData()
		{
			GetRawTagID grt=new GetRawTagID();
			Send(grt);
		}
		/// <summary>
		/// Get Ports value for RFID reader GPIO
		/// </summary>
		public void GetIOPortValue()
		{
			GetIOPort gpo=new GetIOPort();
			Send(gpo);
		}
		/// <summary>
		/// Sets GPIO Port values
		/// </summary>
		/// <param name="Port0">Value for Port 0</param>
		/// <param name="Port1">Value for Port 1</param>
		public void SetIOPortValue(SetIOPort.IPOP Port0,SetIOPort.IPOP Port1)
		{
			SetIOPort spo=new SetIOPort();
			spo.Port0=Port0;
			spo.Port1=Port1;
			Send(spo);
		}
		/// <summary>
		/// Sets input or output values for Bi directional ports
		/// </summary>
		/// <param name="Port0">Either input or output </param>
		/// <param name="Port1">Either input or output </param>
		public void SetBiDirectionalIODDRValue(SetBiDirectionalIODDR.IPOP Port0,SetBiDirectionalIODDR.IPOP Port1)
		{
			SetBiDirectionalIODDR sbio = new SetBiDirectionalIODDR();
			sbio.Port0=Port0;
			sbio.Port1=Port1;
			Send(sbio);
		}
		/// <summary>
		/// Gets IO Port values of Bi directional IO ports
		/// </summary>
		public void GetBiDirectionalIODDRValue()
		{
			GetBiDirectionalIODDR gbio=new GetBiDirectionalIODDR();
			Send(gbio);
		}
		/// <summary>
		/// Gets Reader status
		/// </summary>
		public void GetReaderStatus()
		{
			ReaderStatus rs=new ReaderStatus();
			Send(rs);
		}
		/// <summary>
		/// Gets Reader status by status mode
		/// </summary>
		/// <param name="StatusOf">Either General or Sensor</param>
		public void GetReaderStatus(GetReaderStatusCommand.StatusType StatusOf)
		{
			GetReaderStatusCommand grs=new GetReaderStatusCommand();
			grs.Status=StatusOf;
			Send(grs);
		}
		/// <summary>
		/// Gets tag id data which reader has read using internal store facility.
		/// </summary>
		/// <param name="OperationType">Number of records to be returned</param>
		/// <param name="RecordLength">Record length</param>
		public void GetStoredData(DumpStoredData.OpType OperationType,int RecordLength)
		{
			DumpStoredData dsd=new DumpStoredData();
			dsd.Operation=OperationType;
			dsd.ReadRecordLength=RecordLength;
			Send(dsd);
		}
		/// <summary>
		/// Fires reader response event with byte array specified
		/// </summary>
		/// <param name="byts">Byte array corresponding to fire of the event</param>
		public void ParseBytes(byte[] byts)
		{
			// Feeds bytes into the same buffer and framing logic as serial data, so they mix with
			// any partial frame already held.
			BytesReceived(byts);
		}
		/// <summary>
		/// Response event of the reader which is fired after every response from the reader.
		/// </summary>
		public event dlReaderResponse ReaderResponse;
		/// <summary>
		/// Response event of the reader which also includes sender of the event.
		/// </summary>
		public event dlReaderResponseSender ReaderResponseSender;
		/// <summary>
		/// Event fires just before command is sent to reader
		/// </summary>
		public event dlBeforeCommandSend BeforeCommandSend;

		/// <summary>
		/// This class holds data for each response received from the reader
		/// </summary>
		public class Response
		{
			private byte sessionID;
			private byte readerID;
			private byte mcommandEcho;
			private byte commandCode;
			private CResponse mResponse;
			private byte[] mComResponse;
			protected byte[] CRC16;
			private DateTime mTimeStamp;

			private string newLine="\r\n";
			private byte[] _Res;

			/// <summary>
			/// Creates and initializes new instance of Response class
			/// </summary>
			public Response()
			{
				CRC16=new byte[2];
				mTimeStamp=System.DateTime.Now;
			}

			#region "Properties"
			/// <summary>
			/// Gets the reader number of the response obtained from
			/// </summary>
			public int ReaderNumber
			{
				get{return readerID;}
			}
			/// <summary>
			/// Gets tiem stamp for response received from reader.
			/// </summary>
			public DateTime TimeStamp
			{
				get{return mTimeStamp;}
			}
			/// <summary>
			/// Gets session ID of the response received from the reader
			/// </summary>
			public int SessionID
			{get{return sessionID;}}
			/// <summary>
			/// Gets CRC High Byte of the response obtained from the reader
			/// </summary>
			public byte CRCH
			{get{return CRC16[0];}}
			/// <summary>
			/// Gets CRC Low byte of the response obtained from the reader
			/// </summary>
			public byte CRCL
			{get{return CRC16[1];}}
			/// <summary>
			/// Gets Raw Byte response of the reader which was received by the DataReceived event.
			/// </summary>
			public byte[] ResponseBytes
			{get{return _Res;}}
			/// <summary>
			/// Reverse echo of command received from the reader
			/// </summary>
			public Command CommandEcho
			{get{return (Command)mcommandEcho;}}
			/// <summary>
			/// Command code of the response received from the reader for the command sent
			/// </summary>
			public CommandCode ResponseCode
			{get{return (CommandCode)commandCode;}}
			/// <summary>
			/// Response of the command sent returned by the reader in actual format.
			/// </summary>
			public CResponse CommandSpecificResponse
			{get{return mResponse;}}
			#endregion
			#region "Methods"
			/// <summary>
			/// Parses the response received from the reader and stores it for various purpose as per protocol document specification.
			/// </summary>
			/// <param name="Payload">Raw response of the reader received in the response to command sent.</param>
			/// <returns>True if parsing was successful, else false</returns>
			public bool Parse(byte[] Payload)
			{
				bool blnRet=false;
				_Res=Payload;
				try
				{
					// Six bytes is session ID, reader ID, command echo, response code and two CRC
					// bytes with no command data.
					if(Payload.Length<6)
					{
						throw new Exception("Invalid or incomplete response from reader.");
					}
					sessionID=Payload[0];
					readerID=Payload[1];
					mcommandEcho=Payload[2];
					commandCode=Payload[3];
					CRC16[0]=Payload[Payload.Length-2];
					CRC16[1]=Payload[Payload.Length-1];
					// Only replies with data between the response code and the CRC get a typed
					// CommandSpecificResponse; a bare reply leaves it null.
					if(Payload.Length>6)
					{
						// Command data runs from index 4 up to the CRC. A 10-byte payload gives 4
						// data bytes.
						mComResponse=new byte[Payload.Length-6];
						Array.Copy(Payload,4,mComResponse,0,mComResponse.Length);
						switch(CommandEcho)
						{
							case EReader.Command.GET_FIRMWARE_VERSION:
								mResponse=new FirmwareResponse();
								mResponse.Parse(mComResponse);
								break;
							case EReader.Command.READ_TAG:
								mResponse=new ReadTagResponse();
								mResponse.Parse(mComResponse);
								break;
							// Echoes of SET_HARDWARE_INFORMATION carry the tag sensor's reads and
							// are decoded with ReadTagResponse. Hardware information replies of one
							// data byte or less get no typed response.
							case EReader.Command.SET_HARDWARE_INFORMATION:
								if(mComResponse.Length>1)
								{
									mResponse=new ReadTagResponse();
									mResponse.Parse(mComResponse);
								}
								break;
							case EReader.Command.CARPET_SCAN:
								mResponse=new ReadTagResponse();
								mResponse.Parse(mComResponse);
								break;
							case EReader.Command.GET_HARDWARE_INFORMATION:
								if(mComResponse.Length>1)
								{
									mResponse=new GetHardwareInfoResponse();
									mResponse.Parse(mComResponse);
								}
								break;
							case EReader.Command.CONTINUOUS_READ:
								mResponse=new ReadTagResponse();
								mResponse.Parse(mComResponse);
								break;
							case EReader.Command.READ_TAG_MEMORY:
								mResponse=new ReadTagMemoryResponse();
								mResponse.Parse(mComResponse);
								break;
							case EReader.Command.RAW_READ:
								mResponse=new GetRawTagIDResponse();
								mResponse.Parse(mComResponse);
								break;
							case EReader.Command.GET_BI_DIRECTIONAL_IO:
								mResponse=new BiDirIOPortResponse();
								mResponse.Parse(mComResponse);
								break;
							case EReader.Command.GET_IO_PORT_VALUE:
								mResponse=new IOPortResponse();
								mResponse.Parse(mComResponse);
								break;
							case EReader.Command.GET_READER_STATUS:
								mResponse=new GetReaderStatusResponse();
								mResponse.Parse(mComResponse);
								break;
						}
					}
					blnRet=true;
				}
				catch(Exception)
				{
					
				}
				return blnRet;
			}
			/// <summary>
			/// Unstuffs doubled DLE bytes by skipping the byte after a 10 10 pair.
			/// </summary>
			private byte[] ActualData(byte[] Payload)
			{
				byte[] bytRet;
				bool blnSkip=false;
				bytRet=new byte[0];
				for(int i=0;i<Payload.Length;i++)
				{
					if(i>0)
					{
						if(blnSkip)
						{blnSkip=false;}
						else if(Payload[i]==0x10 & Payload[i-1]==0x10)
							blnSkip=true;
					}
					if(!blnSkip)
					{
						Array.Resize(ref bytRet,bytRet.Length+1);
						bytRet[bytRet.Length-1]=Payload[i];
					}
				}
				return bytRet;
			}
			/// <summary>
			/// Prints response in well formatted way.
			/// </summary>
			/// <returns>String Representation of response received by the reader</returns>
			public string RSPString()
			{
				string rsp="";
				rsp+=newLine+"General Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Session ID: "+this.SessionID.ToString();
				rsp+=newLine+"Reader #: "+this.ReaderNumber.ToString();
				rsp+=newLine+"Command Echo: "+this.CommandEcho.ToString();
				rsp+=newLine+"Command Code: "+this.ResponseCode.ToString();
				rsp+=newLine+"Response Data: "+this.ToHex(this.ResponseBytes,true);
				rsp+=newLine+"CRCH: "+this.ToHex(this.CRCH);
				rsp+=newLine+"CRCL: "+this.ToHex(this.CRCL);
				rsp+=newLine+"Time Received at: "+this.TimeStamp.ToLongTimeString();
				rsp+=newLine+"}";
				if(this.mResponse!=null)
				{
					rsp+=newLine + this.mResponse.ResponseString();
				}
				return rsp;
			}
			private string ToHex(byte byt)
			{
				return byt.ToString("X2");
			}
			private string ToHex(byte[] byts)
			{
				return ToHex(byts,false);
			}
			private string ToHex(byte[] byts,bool space)
			{
				string hex="";
				try
				{
					for(int i=0;i<byts.Length;i++)
					{
						hex+=ToHex(byts[i]);
						if(space)
							hex+=" ";
					}
				}
				catch(Exception)
				{}
				return hex;
			}
			#endregion
		}
		/// <summary>
		/// Common Parent class for all response defined by the reader.
		/// </summary>
		public abstract class CResponse
		{
			protected string newLine="\r\n";
			/// <summary>
			/// Parses the actual response provided to it by overriding subclass.
			/// </summary>
			/// <param name="ComResponse">Actual response which is payload excluding start of message, end of messsage checksum,request code and response code.</param>
			public abstract void Parse(Byte[] ComResponse);
			/// <summary>
			/// Describes the response in a well formed way overriden by subclass
			/// </summary>
			/// <returns>String representation of the response</returns>
			public abstract string ResponseString();
			#region "Conversion Utilities"
			protected string ToHex(byte byt)
			{
				return byt.ToString("X2");
			}
			protected string ToHex(byte[] byts)
			{
				return ToHex(byts,false);
			}
			protected string ToHex(byte[] byts,bool space)
			{
				string hex="";
				try
				{
					for(int i=0;i<byts.Length;i++)
					{
						hex+=ToHex(byts[i]);
						if(space)
							hex+=" ";
					}
				}
				catch(Exception)
				{}
				return hex;
			}
			#endregion

		}
		/// <summary>
		/// Response for the firmware version request
		/// </summary>
		public class FirmwareResponse : CResponse
		{
			/// <summary>
			/// Status of the country where reader is formerly shipped.
			/// </summary>
			public enum CountryCode
			{
				USA=1,
				Japan=2,
				EU=3
			}
			/// <summary>
			/// RF Board model of reader
			/// </summary>
			public enum RFBoard:int
			{
				RF1200=0x09,
				RF2400=0x0a
			}
			private byte mCountry;
			private byte mReaderType;
			private byte mMajorV;
			private byte mMinorV;
			public FirmwareResponse()
			{ }
			public CountryCode Country
			{get{return (CountryCode)mCountry;}}
			public string MajorVersion
			{get{return Convert.ToString(mMajorV);}}
			public string MinorVersion
			{get{return Convert.ToString(mMinorV);}}
			public string Version
			{get{return MajorVersion+"."+MinorVersion;}}
			public RFBoard ReaderBoard
			{get{return (RFBoard)mReaderType;}}
			public override void Parse(byte[] ComResponse)
			{
				try
				{
					mCountry=ComResponse[0];
					mReaderType=ComResponse[1];
					// Index 2 of the firmware data is skipped; major and minor version come from
					// indexes 3 and 4.
					mMajorV=ComResponse[3];
					mMinorV=ComResponse[4];
				}
				catch(Exception)
				{}
			}
			public override string ResponseString()
			{
				string rsp="";
				rsp="Get Firmware Version Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Country: "+this.Country.ToString();
				rsp+=newLine+"Version: "+this.Version;
				rsp+=newLine+"}";
				return rsp;
			}

		}
		/// <summary>
		/// Response for the IO Port request
		/// </summary>
		public class IOPortResponse : CResponse
		{
			public enum IPOP
			{
				LOW=0,
				HIGH=1
			}
			private byte mStatus;
			private IPOP mPort0;
			private IPOP mPort1;
			public IOPortResponse()
			{}
			public IPOP Port0
			{get{return (IPOP)(mStatus&0x01);}}
			public IPOP Port1
			{get{return (IPOP)((mStatus>>0x01)&0x01);}}
			public override void Parse(byte[] ComResponse)
			{
				try
				{
					mStatus=ComResponse[0];
				}
				catch(Exception)
				{}
			}
			public override string ResponseString()
			{
				string rsp="";
				rsp+="Get IO Port Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Port0: "+this.Port0.ToString();
				rsp+=newLine+"Port1: "+this.Port1.ToString();
				rsp+=newLine+"}";
				return rsp;
			}

		}
		/// <summary>
		/// Response for the reader status request
		/// </summary>
		public class GetReaderStatusResponse : CResponse
		{
			public enum StatusType
			{
				TAG_PRESENT=1,
				TAG_NOT_PRESENT=0
			}
			private byte mStatus;
			public GetReaderStatusResponse()
			{}
			public StatusType Status
			{get{return (StatusType)mStatus;}}
			public override void Parse(byte[] ComResponse)
			{
				try
				{
					if(ComResponse.Length>0)
					{
						mStatus=ComResponse[0];
					}
				}
				catch(Exception)
				{}
			}

			public override string ResponseString()
			{
				string rsp="";
				rsp+="Get Reader Status Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Status: "+this.Status.ToString();
				rsp+=newLine+"}";
				return rsp;
			}
		}
		/// <summary>
		/// Response for the BiDirectional IO request
		/// </summary>
		public class BiDirIOPortResponse : CResponse
		{
			public enum IPOP
			{
				OUTPUT=0,
				INPUT=1
			}
			private byte mStatus;
			private IPOP mPort0;
			private IPOP mPort1;
			public BiDirIOPortResponse()
			{}
			
			public IPOP Port0
			{get{return (IPOP)(mStatus&0x01);}}
			public IPOP Port1
			{get{return (IPOP)((mStatus>>0x01)&0x01);}}
			public override void Parse(byte[] ComResponse)
			{
				try
				{
					mStatus=ComResponse[0];
				}
				catch(Exception)
				{}
			}
			public override string ResponseString()
			{
				string rsp="";
				rsp+="Get BiDirectional IO Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Port0: "+this.Port0.ToString();
				rsp+=newLine+"Port1: "+this.Port1.ToString();
				rsp+=newLine+"}";
				return rsp;
			}
		}
		public class GetHardwareInfoResponse : CResponse
		{
			public enum SubCom
			{
				Flags = 0x02,
				TagClass = 0x11,
				PaperSensorTrigger = 0x17,
				GetTagIDRetries = 0x18,
				TxpStep0 = 0x20,
				TxpStep1 =  0x21,
				TxpStep2 = 0x22,
				TxpStep3 = 0x23,
				ReceiveThreshold = 0x24

			}
			private byte[] mSubComData;
			private byte mSubCommand;
			public GetHardwareInfoResponse()
			{}
			public SubCom SubCommand
			{get{return (SubCom)mSubCommand;}}
			public override void Parse(byte[] ComResponse)
			{
				try
				{
					mSubCommand=ComResponse[0];
					mSubComData=new byte[ComResponse.Length-1];
					Array.Copy(ComResponse,1,mSubComData,0,mSubComData.Length);
				}
				catch(Exception)
				{}
			}
			public override string ResponseString()
			{
				string rsp="";
				rsp+="Get Hardware Information Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Sub Command: "+this.SubCommand.ToString();
				rsp+=newLine+"Sub Command Data: "+this.ToHex(this.mSubComData,true);
				rsp+=newLine+"}";
				return rsp;
			}
		}
		/// <summary>
		/// Response for the Read Tag request
		/// </summary>
		public class ReadTagResponse : CResponse
		{
			public enum TagDecode
			{
				GOOD_TAG = 0x00,
				NO_TAG = 0x01,
				COLLISION = 0x02,
				CRC_ERROR = 0x03
			}
			private byte mTagDecode;
			private byte mAntenna;
			private byte mTagLen;
			private byte[] mTagData;
			private byte tCRCL;
			private byte tCRCH;
			public TagDecode Decode
			{get{return (TagDecode)mTagDecode;}}
			public byte[] TagData
			{get{return mTagData;}}
			public int Antenna
			{get{return mAntenna;}}
			public byte CRCH
			{
				get{return tCRCH;}
			}
			public byte CRCL
			{
				get{return tCRCL;}
			}
			public ReadTagResponse()
			{
				mTagData=new byte[0];
			}
			public override void Parse(byte[] ComResponse)
			{
				try
				{
					mTagDecode=ComResponse[0];
					mAntenna=ComResponse[1];
					// Tag data is read only when more than five bytes are present: decode,
					// antenna, length, two CRC bytes and then the data.
					if(ComResponse.Length>5)
					{
						mTagLen=ComResponse[2];
						if(mTagLen==14)
						{
							// The length byte counts the two CRC bytes as well, so data is length
							// minus two bytes. Length 14 gives 12 data bytes starting at index 5.
							mTagData=new byte[mTagLen-2];
							Array.Copy(ComResponse,5,mTagData,0,mTagData.Length);
							tCRCH=ComResponse[3];
							tCRCL=ComResponse[4];
						}
						else
						{
							mTagData=new byte[mTagLen-2];
							Array.Copy(ComResponse,5,mTagData,0,mTagData.Length);
							tCRCH=ComResponse[3];
							tCRCL=ComResponse[4];
						}
					}
				}
				catch(Exception)
				{}
			}
			public override string ResponseString()
			{
				string rsp="";
				rsp+="Read Tag Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Tag Decode Status: "+this.Decode.ToString();
				rsp+=newLine+"Antenna: "+this.Antenna.ToString();
				rsp+=newLine+"CRCH: "+this.ToHex(this.CRCH);
				rsp+=newLine+"CRCL: "+this.ToHex(this.CRCL);
				rsp+=newLine+"Tag Data: "+this.ToHex(this.TagData,true);
				rsp+=newLine+"}";
				return rsp;
			}
		}

		/// <summary>
		/// Response for the Raw EPC request
		/// </summary>
		public class GetRawTagIDResponse : CResponse
		{
			public enum TagDecode
			{
				GOOD_TAG = 0x00,
				NO_TAG = 0x01,
				COLLISION = 0x02,
				CRC_ERROR = 0x03
			}
			private byte mTagDecode;
			private byte mAntenna;
			private byte mTagLen;
			private byte[] mTagData;
			private byte mResLen;
			private byte tCRCL;
			private byte tCRCH;
			private byte[] mKillPassword;
			private byte[] mAccessPassword;
			public TagDecode Decode
			{get{return (TagDecode)mTagDecode;}}
			public byte[] TagData
			{get{return mTagData;}}
			public int Antenna
			{get{return mAntenna;}}
			public byte CRCH
			{
				get{return tCRCH;}
			}
			public byte CRCL
			{
				get{return tCRCL;}
			}
			public byte[] KillPassword
			{
				get{return mKillPassword;}
			}
			public byte[] AccessPassword
			{get{return mAccessPassword;}}
			public GetRawTagIDResponse()
			{
				mTagData=new byte[0];
				mKillPassword=new byte[0];
				mAccessPassword=new byte[0];
			}
			public override void Parse(byte[] ComResponse)
			{
				try
				{
					mTagDecode=ComResponse[0];
					mAntenna=ComResponse[1];
					if(mTagDecode==(byte)TagDecode.GOOD_TAG)
					{
						mResLen=ComResponse[2];
						// The two passwords are taken from the end of the data: the kill password
						// is the 4 bytes before the last 4, and the access password is the last 4.
						if(mResLen>=8)
						{
							mAccessPassword=new byte[4];
							mKillPassword=new byte[4];
							Array.Copy(ComResponse,ComResponse.Length-4,mAccessPassword,0,4);
							Array.Copy(ComResponse,ComResponse.Length-8,mKillPassword,0,4);
							// The tag ID length is the response length minus 10, so 8 or 9 yields
							// passwords but no tag data.
							if((mResLen-10)>0)
							{
								mTagLen=(byte)(mResLen-10);
								mTagData=new byte[mTagLen];
								tCRCH=ComResponse[3];
								tCRCL=ComResponse[4];
								Array.Copy(ComResponse,5,mTagData,0,mTagLen);
							}
						}
					}
				}
				catch(Exception)
				{}
			}
			public override string ResponseString()
			{
				string rsp="";
				rsp+="Get Raw Tag ID Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Tag Decode Status: "+this.Decode.ToString();
				rsp+=newLine+"Antenna: "+this.Antenna.ToString();
				rsp+=newLine+"CRCH: "+this.ToHex(this.CRCH);
				rsp+=newLine+"CRCL: "+this.ToHex(this.CRCL);
				rsp+=newLine+"Tag Data: "+this.ToHex(this.TagData,true);
				rsp+=newLine+"Kill Password: "+this.ToHex(this.KillPassword,true);
				rsp+=newLine+"Access Password: "+this.ToHex(this.AccessPassword,true);
				rsp+=newLine+"}";
				return rsp;
			}
		}

		/// <summary>
		/// Response of the generation 2 specific commands
		/// </summary>
		public class ReadTagMemoryResponse : CResponse
		{
			public enum TagDecode
			{
				GOOD_TAG = 0x00,
				NO_TAG = 0x01,
				COLLISION = 0x02,
				CRC_ERROR = 0x03
			}
			private byte mTagDecode;
			private byte mAntenna;
			private byte mTagLen;
			private byte[] mTagData;
			public TagDecode Decode
			{get{return (TagDecode)mTagDecode;}}
			public byte[] TagData
			{get{return mTagData;}}
			public int Antenna
			{get{return mAntenna;}}
			public ReadTagMemoryResponse()
			{
				mTagData=new byte[0];
			}
			public override void Parse(byte[] ComResponse)
			{
				try
				{
					mTagDecode=ComResponse[0];
					mAntenna=ComResponse[1];
					if(ComResponse.Length>=3)
					{
						mTagLen=ComResponse[2];
						// The length byte gives the data byte count directly, starting at index 3,
						// with no CRC bytes in between.
						mTagData=new byte[mTagLen];
						Array.Copy(ComResponse,3,mTagData,0,mTagData.Length);
					}
				}
				catch(Exception)
				{}
			}
			public override string ResponseString()
			{
				string rsp="";
				rsp+="Read Tag Memory Response";
				rsp+=newLine+"{";
				rsp+=newLine+"Tag Decode Status: "+this.Decode.ToString();
				rsp+=newLine+"Antenna: "+this.Antenna.ToString();
				rsp+=newLine+"Tag Data: "+this.ToHex(this.TagData,true);
				rsp+=newLine+"}";
				return rsp;
			}
		}

		/// <summary>
		/// Command represents the request to a reader.
		/// </summary>
		public abstract class ReaderCommand
		{
			#region "Mandatory Fields"
			/// <summary>
			/// Framing bytes: DLE 0x10 leads both markers, SOM 0x01 opens a frame and EOM 0x02
			/// closes it.
			/// </summary>
			public byte DLE
			{
				get
				{
					return 0x10;
				}
			}
			public  byte SOM
			{
				get
				{
					return 0x01;
				}
			}
			public byte EOM
			{
				get
				{
					return 0x02;
				}
			}
			/// <summary>
			/// Session ID of the request to the reader. Not used any reserved. (Default requests by EReader is)
			/// </summary>
			protected byte mSessionID=1;
			/// <summary>
			/// 255 is sent as the reader number in every command.
			/// </summary>
			protected byte mReaderN=255;
			protected byte mCommand;
			protected byte[] mCRC=new byte[2];

			#endregion
			/// <summary>
			/// Returns byte array corresponding to whole command data with 
			/// all mandatory fields including CRC16 correctly populated
			/// </summary>
			/// <returns></returns>
			public byte[] GetCommand()
			{
				byte[] Payload=GetPayLoad();
				byte[] bytRet=new byte[Payload.Length+4];
				bytRet[0]=DLE;
				bytRet[1]=SOM;
				bytRet[bytRet.Length-2]=DLE;
				bytRet[bytRet.Length-1]=EOM;
				Array.Copy(Payload,0,bytRet,2,Payload.Length);
				return bytRet;
			}
			/// <summary>
			/// Actual command data to be send to the reader. 
			/// Implementation done in the child class implementing this method
			/// </summary>
			/// <returns>Byte array for the command</returns>
			public abstract byte[] GetPayLoad();
			/// <summary>
			/// CRC allows verifying integrity of a packet. To calculate the CRC on the payload in the received 
			/// packets, a 16-bit 'CRC residual' word is set to zero. Just after the packet is complete (MOM received), 
			/// for each byte of the packet (starting from SID up to the last CRC byte), a byte-wise function is applied, 
			/// which calculates the new CRC residual based on the old one and the new byte (step 3). If the received packet 
			/// is correct, the CRC residual word will be 1D0Fh (when no times 10h character is skipped) or 3359h otherwise because 
			/// of the bytes sent from the 'data link layer'.
			/// </summary>
			/// <param name="buf">Data buffer whose CRC is to be calculated</param>
			/// <param name="wlen">Length of the data buffer</param>
			/// <returns>Byte array containing two bytes CRC Value as per C output</returns>
			public byte[] CalcCRCITT(byte[] buf,int wlen )
			{
				// Bitwise CRC with polynomial 0x1021 and start value 0xFFFF. One extra zero item
				// is fed after the buffer, and each item is shifted through 16 times while only
				// the low 8 bits come from buf, so the CRC matches the form the reader checks.
				ushort i,crc,data,carry,x;
				byte[] bytRet=new byte[2];
				crc = 0xffff;
				// The loop runs wlen+1 times; the last pass feeds zero in place of a data byte.
				for( i=0;i<wlen+1;i++ ) 
				{ 
					if( i== wlen ) data = 0;
					else data = buf[i];
					for(x=0 ;x<16; x++ ) 
					{
						carry=0;
						if( (data & 0x8000) > 0 ) carry = 1;
						if( (crc & 0x8000) > 0 ) 
						{
							crc <<= 1; crc |= carry;
							data <<= 1;
							crc ^= 0x1021;
						} 
						else 
						{
							crc <<= 1;
							crc |= carry;
							data <<= 1;
						}
					}
				}

				// The high CRC byte goes first and the low byte second.
				bytRet[1]=(byte)(crc&0x00FF);
				crc>>=8;
				bytRet[0]=(byte)crc;
				return bytRet;
			}
			/// <summary>
			/// This function is used for setting the repeating DLE byte which is used in a data 
			/// stream. On every occurance of the DLE byte one more DLE byte is used.
			/// </summary>
			/// <param name="Regular">Original Byte array</param>
			/// <returns>Repeated DLE Byte array for sending to a device.</returns>
			protected byte[] Repeat(byte[] Regular)
			{
				// Each DLE in the input is doubled so it cannot be taken as the start of a frame
				// marker. Example: 01 10 05 becomes 01 10 10 05.
				int tots=0;
				int cInd=0;
				try
				{
					for(int i=0;i<Regular.Length;i++)
					{
						if(Regular[i]==DLE)
							tots+=1;
					}
					// When there is no DLE the input array itself is returned, not a copy.
					if(tots==0)
						return Regular;
					else
					{
						byte[] bytv=new byte[Regular.Length+tots];
						for(int i=0;i<Regular.Length;i++)
						{
							bytv[cInd]=Regular[i];
							if(Regular[i]==DLE)
							{bytv[++cInd]=DLE;}
							cInd+=1;
						}
						return bytv;
					}
				}
				catch(Exception)
				{}
				// null is returned only if an exception occurred, for example when Regular is
				// null.
				return null;
			}
		}

		/// <summary>
		/// Command to request for Firmware version of the reader
		/// </summary>
		public class FirmwareVersion : ReaderCommand
		{
			public FirmwareVersion()
			{
				mCommand = (byte)EReader.Command.GET_FIRMWARE_VERSION;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[5];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				// The CRC covers session ID, reader number and command, and it is computed before
				// stuffing so the check matches the unstuffed bytes.
				mCRC = CalcCRCITT(bytRet,3);
				bytRet[3]=mCRC[0];
				bytRet[4]=mCRC[1];
				return Repeat(bytRet);
			}

		}
		/// <summary>
		/// Raw Tag ID can be obtained which is currently tuned to.
		/// </summary>
		public class GetRawTagID : ReaderCommand
		{
			public GetRawTagID()
			{
				mCommand=(byte)EReader.Command.RAW_READ;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytData=new byte[5];
				bytData[0]=mSessionID;
				bytData[1]=mReaderN;
				bytData[2]=mCommand;
				mCRC=CalcCRCITT(bytData,3);
				bytData[3]=mCRC[0];
				bytData[4]=mCRC[1];
				return Repeat(bytData);
			}
		}

		#region "Required Parts"
		/// <summary>
		/// All commands available for talking with the reader are listed here.
		/// </summary>
		public enum Command:int
		{
			/// <summary>
			/// Get Firmware version of reader
			/// </summary>
			GET_FIRMWARE_VERSION = 0x00,
			SET_BAUD_RATE = 0x03,
			SET_IO_PORT_VALUE = 0x05,
			GET_IO_PORT_VALUE = 0x06,
			GET_READER_STATUS = 0x0f,
			GET_HARDWARE_INFORMATION = 0x11, 
			SET_HARDWARE_INFORMATION = 0x13,     
			SET_BI_DIRECTIONAL_IO = 0x16,
			GET_BI_DIRECTIONAL_IO = 0x17,
			SLEEP_TAG = 0x21,
			READ_TAG = 0x24,
			CONTINUOUS_READ = 0x26,
			DUMP_ID_DATA = 0x28,
			RAW_READ = 0x3e,
			/// <summary>
			/// Programing method for tag
			/// </summary>
			WRITE_TAG = 0x50,
			/// <summary>
			/// Erase methode for tag
			/// </summary>
			ERASE_TAG = 0x51,
			/// <summary>
			/// Generation2 specific command
			/// </summary>
			KILL_TAG = 0x52,
			LOCK_TAG = 0x53,
			INIT_PROGRAM_TAG = 0x54,
			/// <summary>
			/// Generation2 specific command
			/// </summary>
			PROTECT_TAG_MEMORY = 0x55,
			/// <summary>
			/// Generation2 specific command
			/// </summary>
			ACCESSG2 = 0x56,
			/// <summary>
			/// Generation2 specific command
			/// </summary>
			READ_TAG_MEMORY = 0x57,
			/// <summary>
			/// Generation2 specific command
			/// </summary>
			WRITE_TAG_MEMORY = 0x58,
			CARPET_SCAN = 0x27
		}
		/// <summary>
		/// Various responses available from the reader to commands and events
		/// </summary>
		public enum CommandCode: int
		{
			MSGOK    = 0x00,
			START_INV  = 0x01,
			TAG_INV   = 0x02,
			END_INV   = 0x03,
			START_LIST  = 0x04,
			REC_LIST  = 0x05,
			END_LIST  = 0x06,
			START_DIAG  = 0x07,
			DIAG_DATA  = 0x08,
			END_DIAG  = 0x09,
			UPLOAD_OK  = 0x0a,
			UPLOAD_END  = 0x0b,
			SUSPEND   = 0x0c,
			RESUME   = 0x0d,
			NO_PASS   = 0x40,
			LOCK_NPW  = 0x41,
			UNK_LEN   = 0x81,
			UNK_VAL   = 0x82,
			UNK_CMD   = 0x83,
			/// <summary>
			/// UNK_TAG_CMD has the same value as UNK_CMD, so casting 0x83 gives back whichever name
			/// the runtime chooses.
			/// </summary>
			UNK_TAG_CMD  = 0x83,
			OVR_ERR   = 0x85,
			ERASE_FAIL  = 0x87,
			PROG_FAIL  = 0x88,
			TAG_LOCK  = 0x89,
			KILL_FAIL  = 0x8a,
			LOCK_FAIL  = 0x8b,
			DATA_SIZE  = 0x8c,
			HW_ERR   = 0x8d,
			LIST_FULL  = 0x8e,
			NO_TAG   = 0x86,
			UPLOAD_ERR  = 0x8f,
			UPLOAD_INV  = 0x90,
			UPLOAD_CRC  = 0x91,
			NV_FAIL   = 0x92,
			RESV1   = 0x93,
			RESV2   = 0x94,
			UNK_ID_LEN  = 0x95,
			TAG_LOST  = 0x96,
			TAG_NXM   = 0x97
		}
		#endregion
		#region "Commands"
		/// <summary>
		/// This command is used to start reading the RFID tags present in reading range of reader attached
		/// </summary>
		public class ContRead : ReaderCommand
		{
			private int _Delay;
			private bool _Retries;
			private bool _Store;

			/// <summary>
			/// Creates and initializes new instance of reading command
			/// </summary>
			public ContRead()
			{
				mCommand = (byte)EReader.Command.CONTINUOUS_READ;
				_Retries=true;
				_Store=false;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[7];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				// The delay is cut to one byte, so values over 255 wrap around.
				bytRet[3]=(byte)this.Delay;
				bytRet[4]=0x00;
				// Flag byte: bit 0 enables retries and bit 1 enables ID storage. Both false leaves
				// 0x00.
				if((_Retries==true) & (_Store==true))
					bytRet[4]=0x03;
				if((_Retries==true) & (_Store==false))
					bytRet[4]=0x01;
				if((_Retries==false) &(_Store==true))
					bytRet[4]=0x02;
				mCRC = CalcCRCITT(bytRet,5);
				bytRet[5]=mCRC[0];
				bytRet[6]=mCRC[1];
				return Repeat(bytRet);
			}

			/// <summary>
			/// Delay to wait in milliseconds till next read event
			/// </summary>
			public int Delay
			{
				get{return(_Delay);}
				set{_Delay=value;}
			}
			/// <summary>
			/// If set to true, reader will do its best to read all the tags it can
			/// </summary>
			public bool UseRetries
			{
				get{return _Retries;}
				set{_Retries=value;}
			}
			/// <summary>
			/// If set to true, reader will store the tags read
			/// </summary>
			public bool StoreIDs
			{
				get{return _Store;}
				set{_Store=value;}
			}
		}

		/// <summary>
		/// Allows initiating a read tag operation for UHF Tags. Tag read is storing 
		/// the TagID in a FIFO fashion (overwrite on overflow). Tag Store can be read out 
		/// via command DUMP_ID_DATA , or cleared via DUMP_ID_DATA.
		/// </summary>
		public class ReadTagClass : ReaderCommand
		{
			public ReadTagClass()
			{
				mCommand = (byte)EReader.Command.READ_TAG;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[5];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				mCRC = CalcCRCITT(bytRet,3);
				bytRet[3]=mCRC[0];
				bytRet[4]=mCRC[1];
				return Repeat(bytRet);
			}
		}
		/// <summary>
		/// This is a private command: it is used to interact with RF2400 Intelligent series readers in a demo phase.
		/// </summary>
		public class CarpetScan : ReaderCommand
		{
			/// <summary>
			/// This command is used to prepare reader for scan demo
			/// </summary>
			public enum ScanOperation
			{
				START_SCAN = 0x01,
				STOP_SCAN = 0x03,
				DUMP_LOG = 0x02,
				CLEAR_LOG = 0x15
			}
			private byte mScanType;
			public CarpetScan()
			{
				mCommand = (byte)EReader.Command.CARPET_SCAN;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[6];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=mScanType;
				mCRC = CalcCRCITT(bytRet,4);
				bytRet[4]=mCRC[0];
				bytRet[5]=mCRC[1];
				return Repeat(bytRet);
			}
			public ScanOperation ScanType
			{
				get{return (ScanOperation)mScanType;}
				set{mScanType=(byte)value;}
			}

		}
		public class BlankCommand : ReaderCommand
		{
			private byte[] mPayload;
			public BlankCommand()
			{
				mCommand = (byte)EReader.Command.READ_TAG;
			}
			public override byte[] GetPayLoad()
			{
				// The payload setter adds two spare bytes at the end, and they are overwritten
				// here with the CRC of everything before them. The payload must be set before this
				// is called.
				mCRC = CalcCRCITT(mPayload,mPayload.Length-2);
				mPayload[mPayload.Length-2]=mCRC[0];
				mPayload[mPayload.Length-1]=mCRC[1];
				return Repeat(mPayload);
			}
			public byte[] payload
			{
				set
				{
					mPayload=new byte[value.Length+2];
					Array.Copy(value,mPayload,value.Length);
				}
			}
		}
		/// <summary>
		/// Erases TAG with all RETRIES specified and if tries execuded and no success then it fails.
		/// </summary>
		public class EraseTagCom : ReaderCommand
		{
			private int _RTries;
			private int _ETries;

			public EraseTagCom()
			{
				mCommand = (byte)EReader.Command.ERASE_TAG;
				_RTries=7;
				_ETries=4;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[7];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)ReadTries;
				bytRet[4]=(byte)EraseTries;
				mCRC = CalcCRCITT(bytRet,5);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public int ReadTries
			{
				get{return(_RTries);}
				set{_RTries=value;}
			}
			public int EraseTries
			{
				get{return(_ETries);}
				set{_ETries=value;}
			}

		}
		public class LockTagCom : ReaderCommand
		{
			private int _RTries;
			private int _LTries;
			private byte[] _KillPass;

			public LockTagCom()
			{
				mCommand = (byte)EReader.Command.LOCK_TAG;
				_RTries=4;
				_LTries=4;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[12];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)ReadTries;
				bytRet[4]=(byte)LockTries;
				// 0x0C is sent as the data length byte, but only the kill password is copied at
				// offset 6, and the CRC covers bytes 0 to 9.
				bytRet[5]=0x0c;
				Array.Copy(KillPassword,0,bytRet,6,KillPassword.Length);
				mCRC = CalcCRCITT(bytRet,10);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public int ReadTries
			{
				get{return(_RTries);}
				set{_RTries=value;}
			}
			public int LockTries
			{
				get{return(_LTries);}
				set{_LTries=value;}
			}
			public byte[] KillPassword
			{
				get{return _KillPass;}
				set{_KillPass=value;}
			}

		}
		public class KillTagCom : ReaderCommand
		{
			private int _RTries;
			private int _KTries;
			private byte[] _TagValue;
			private byte[] _KillPass;

			public KillTagCom()
			{
				mCommand = (byte)EReader.Command.KILL_TAG;
				_RTries=4;
				_KTries=4;
			}
			public override byte[] GetPayLoad()
			{
				// Layout: 6 header bytes, 12 tag bytes at 6 to 17, a 4-byte kill password at 18 to
				// 21, and the CRC at 22 to 23. A longer TagValue overwrites the password area.
				byte[] bytRet=new byte[24];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)ReadTries;
				bytRet[4]=(byte)KillTries;
				bytRet[5]=0x0c;
				Array.Copy(TagValue,0,bytRet,6,TagValue.Length);
				Array.Copy(KillPassword,0,bytRet,18,KillPassword.Length);
				mCRC = CalcCRCITT(bytRet,22);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public int ReadTries
			{
				get{return(_RTries);}
				set{_RTries=value;}
			}
			public int KillTries
			{
				get{return(_KTries);}
				set{_KTries=value;}
			}
			public byte[] TagValue
			{
				get{return _TagValue;}
				set{_TagValue=value;}
			}

			public byte[] KillPassword
			{
				get{return _KillPass;}
				set{_KillPass=value;}
			}
		}
		public class ProtectTagMemory : ReaderCommand
		{
			public enum LockTypes
			{
				OPEN=0,PERM_OPEN=1,PASS_LOCK=2,PERM_LOCK=3
			}
			public enum TagLocation
			{
				USER_MEM=0,TID_MEM=1,EPC_MEM=2,ACCESS_PASSWORD=3,KILL_PASSWORD=4
			}
			

			private int _ReadRetries;
			private int _LockRetries;
			private int _DataLength;
			private byte[] _bitMask;
			private byte[] _bitAction;
			private byte[] _AccessPassword;
	
			public ProtectTagMemory()
			{
				mCommand=(byte)EReader.Command.PROTECT_TAG_MEMORY;
				_bitAction=new byte[2];
				_bitMask=new byte[2];
				_bitAction[0]=0x00;
				_bitAction[1]=0x00;
				_bitMask[0]=0x00;
				_bitMask[1]=0x00;
			}
			public override byte[] GetPayLoad()
			{
				_DataLength=AccessPassword.Length+ActionMask.Length+BitMask.Length;
				// Header, data and CRC. With a 4-byte password and 2-byte masks the data length is
				// 8, which gives 16 bytes in total.
				byte[] bytRet=new byte[6+_DataLength+2];//must
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)ReadRetries;
				bytRet[4]=(byte)LockRetries;
				bytRet[5]=(byte)_DataLength;
				Array.Copy(AccessPassword,0,bytRet,6,AccessPassword.Length);
				// Order on the wire is password, then bit mask, then action mask.
				Array.Copy(BitMask,0,bytRet,6+AccessPassword.Length,BitMask.Length);
				Array.Copy(ActionMask,0,bytRet,6+AccessPassword.Length+BitMask.Length,ActionMask.Length);
				mCRC=CalcCRCITT(bytRet,6+_DataLength);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}

			/// <summary>
			/// Each memory area owns two bits of the mask: USER bits 0 to 1, TID bits 2 to 3, EPC
			/// bits 4 to 5, access password bits 6 to 7 of byte 1, and kill password bits 0 to 1 of
			/// byte 0. OPEN adds nothing, and bits only accumulate across calls.
			/// </summary>
			public void SetLock(ProtectTagMemory.LockTypes lkType, TagLocation tgLoc)
			{
				try
				{
					switch(tgLoc)
					{
						case ProtectTagMemory.TagLocation.USER_MEM:
							if(lkType==ProtectTagMemory.LockTypes.OPEN)
								_bitMask[1]|=_bitMask[1];
							if(lkType==ProtectTagMemory.LockTypes.PERM_OPEN)
								_bitMask[1]|=0x01;
							if(lkType==ProtectTagMemory.LockTypes.PASS_LOCK)
								_bitMask[1]|=0x02;
							if(lkType==ProtectTagMemory.LockTypes.PERM_LOCK)
								_bitMask[1]|=0x03;
							break;

						case ProtectTagMemory.TagLocation.TID_MEM:
							if(lkType==ProtectTagMemory.LockTypes.OPEN)
								_bitMask[1]|=_bitMask[1];
							if(lkType==ProtectTagMemory.LockTypes.PERM_OPEN)
								_bitMask[1]|=0x04;
							if(lkType==ProtectTagMemory.LockTypes.PASS_LOCK)
								_bitMask[1]|=0x08;
							if(lkType==ProtectTagMemory.LockTypes.PERM_LOCK)
								_bitMask[1]|=0x0c;
							break;

						case ProtectTagMemory.TagLocation.EPC_MEM:
							if(lkType==ProtectTagMemory.LockTypes.OPEN)
								_bitMask[1]|=_bitMask[1];
							if(lkType==ProtectTagMemory.LockTypes.PERM_OPEN)
								_bitMask[1]|=0x10;
							if(lkType==ProtectTagMemory.LockTypes.PASS_LOCK)
								_bitMask[1]|=0x20;
							if(lkType==ProtectTagMemory.LockTypes.PERM_LOCK)
								_bitMask[1]|=0x30;
							break;
						case ProtectTagMemory.TagLocation.ACCESS_PASSWORD:
							if(lkType==ProtectTagMemory.LockTypes.OPEN)
								_bitMask[1]|=_bitMask[1];
							if(lkType==ProtectTagMemory.LockTypes.PERM_OPEN)
								_bitMask[1]|=0x40;
							if(lkType==ProtectTagMemory.LockTypes.PASS_LOCK)
								_bitMask[1]|=0x80;
							if(lkType==ProtectTagMemory.LockTypes.PERM_LOCK)
								_bitMask[1]|=0xc0;
							break;

						case ProtectTagMemory.TagLocation.KILL_PASSWORD:
							if(lkType==ProtectTagMemory.LockTypes.OPEN)
								_bitMask[0]|=_bitMask[0];
							if(lkType==ProtectTagMemory.LockTypes.PERM_OPEN)
								_bitMask[0]|=0x01;
							if(lkType==ProtectTagMemory.LockTypes.PASS_LOCK)
								_bitMask[0]|=0x02;
							if(lkType==ProtectTagMemory.LockTypes.PERM_LOCK)
								_bitMask[0]|=0x03;
							break;
					}
					// The action mask is copied from the mask, so every bit that is selected is
					// also acted on.
					_bitAction[0]=_bitMask[0];
					_bitAction[1]=_bitMask[1];
				}
				catch(Exception)
				{}
			}
			public int ReadRetries
			{
				get{return(_ReadRetries);}
				set{_ReadRetries=value;}
			}
			public int LockRetries
			{
				get{return(_LockRetries);}
				set{_LockRetries=value;}
			}
			public byte[] BitMask
			{
				get{return _bitMask;}
				set{_bitMask=value;}
			}
			public byte[] ActionMask
			{
				get{return _bitAction;}
				set{_bitAction=value;}
			}
			public byte[] AccessPassword
			{
				get{return _AccessPassword;}set{_AccessPassword=value;}}
		}

		public class AccessG2 : ReaderCommand
		{
			private int _DataLength;
			private byte[] _AccessPassword;
			public AccessG2()
			{
				mCommand=(byte)EReader.Command.ACCESSG2;
			}
			public override byte[] GetPayLoad()
			{
				_DataLength=this._AccessPassword.Length;
				byte[] bytRet=new byte[4+_DataLength+2];//must
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)_DataLength;
				Array.Copy(AccessPassword,0,bytRet,4,AccessPassword.Length);
				mCRC=CalcCRCITT(bytRet,4+_DataLength);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}

			public byte[] AccessPassword
			{
				get{return _AccessPassword;}
				set{_AccessPassword=value;}
			}
		}

		public class WriteTagMemory : ReaderCommand
		{
			public enum MemoryBank
			{RESERVED=0x00,EPC=0x40,TID=0x80,USER=0xc0}
			private MemoryBank _MBank;
			private int _Length;
			private int _LAddress;
			private int _HAddress;
			private byte[] _TagValue;

			public WriteTagMemory()
			{
				mCommand=(byte)EReader.Command.WRITE_TAG_MEMORY;
				_MBank=MemoryBank.EPC;
				_Length=2;
				_LAddress=0x02;
				_HAddress=0x00;
			}


			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[6+TagValue.Length+2];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				// The memory bank sits in the top two bits and the byte count in the lower bits,
				// so a TagValue length of 64 or more runs into the bank bits.
				bytRet[3]=(byte)((byte)TagMemoryBank|_Length);
				bytRet[4]=(byte)HigherAddress;
				bytRet[5]=(byte)LowerAddress;
				Array.Copy(TagValue,0,bytRet,6,TagValue.Length);
				mCRC=CalcCRCITT(bytRet,6+TagValue.Length);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}

			public MemoryBank TagMemoryBank
			{
				get{return _MBank;}
				set{_MBank=value;}
			}
			public int LowerAddress
			{
				get{return _LAddress;}
				set{_LAddress=value;}
			}
			public int HigherAddress
			{
				get{return _HAddress;}
				set{_HAddress=value;}
			}
			public byte[] TagValue
			{
				get{return _TagValue;}
				// Setting the value also sets the length that is sent in the bank byte.
				set{_TagValue=value;_Length=_TagValue.Length;}
			}
		}
		public class ReadTagMemory : ReaderCommand
		{
			public enum MemoryBank
			{RESERVED=0x00,EPC=0x40,TID=0x80,USER=0xc0}
			private MemoryBank _MBank;
			private int _Length;
			private int _LAddress;
			private int _HAddress;

			public ReadTagMemory()
			{
				mCommand=(byte)EReader.Command.READ_TAG_MEMORY;
				_MBank=MemoryBank.EPC;
				_Length=2;
				_LAddress=0x02;
				_HAddress=0x00;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[8];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				// Same packing as in WriteTagMemory. The default gives EPC bank 0x40 with length
				// 2, so 0x42 is sent.
				bytRet[3]=(byte)((byte)TagMemoryBank|_Length);
				bytRet[4]=(byte)HigherAddress;
				bytRet[5]=(byte)LowerAddress;
				mCRC=CalcCRCITT(bytRet,6);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public MemoryBank TagMemoryBank
			{
				get{return _MBank;}
				set{_MBank=value;}
			}
			public int LowerAddress
			{
				get{return _LAddress;}
				set{_LAddress=value;}
			}
			public int HigherAddress
			{
				get{return _HAddress;}
				set{_HAddress=value;}
			}
			public int Length
			{
				get{return _Length;}
				set{_Length=value;}
			}
		}
		public class DumpStoredData : ReaderCommand
		{
			public enum OpType
			{
				DUMP_AFTER_RESET_POINTER=0x01,
				DUMP_USING_CURRENT_POINTER=0x02,
				GET_NUMBER_OF_RECORDS=0x03,
				CLEAR_ALL_RECORDS=0x04
			}
			protected byte mPara;
			protected OpType mopType;

			public DumpStoredData()
			{
				mCommand=(byte)EReader.Command.DUMP_ID_DATA;
				mopType=OpType.GET_NUMBER_OF_RECORDS;
				mPara=1;
			}
			public OpType Operation
			{
				get{return this.mopType;}
				set{this.mopType=value;}
			}
			public int ReadRecordLength
			{
				get{return this.mPara;}
				set{this.mPara=(byte)value;}
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[7];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				// Byte 3 selects the dump operation and byte 4 the record length. The default asks
				// for the record count with length 1.
				bytRet[3]=(byte)this.mopType;
				bytRet[4]=this.mPara;
				mCRC=CalcCRCITT(bytRet,5);
				bytRet[5]=mCRC[0];
				bytRet[6]=mCRC[1];
				return Repeat(bytRet);
			}
		}

		public class SetIOPort : ReaderCommand
		{
			public enum IPOP
			{
				LOW=0,
				HIGH=1
			}
			protected byte mPort0;
			protected byte mPort1;
			public SetIOPort()
			{
				mCommand=(byte)EReader.Command.SET_IO_PORT_VALUE;
			}
			public IPOP Port0
			{
				get{return (IPOP)mPort0;}
				set{mPort0=(byte)value;}
			}
			public IPOP Port1
			{
				get{return (IPOP)mPort1;}
				set{mPort1=(byte)value;}
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[6];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				// Port 1 goes in bit 1 and port 0 in bit 0. Example: Port0 HIGH with Port1 LOW
				// gives 0x01.
				bytRet[3]=(byte)((mPort1<<1)|mPort0);
				mCRC=CalcCRCITT(bytRet,4);
				bytRet[4]=mCRC[0];
				bytRet[5]=mCRC[1];
				return Repeat(bytRet);
			}
		}

		public class GetReaderStatusCommand : ReaderCommand
		{
			public enum StatusType
			{
				GENERAL=0x00,
				SENSOR=0x10
			}
			protected byte mStatus;
			public GetReaderStatusCommand()
			{
				mCommand=(byte)EReader.Command.GET_READER_STATUS;
			}
			public StatusType Status
			{
				get{return (StatusType)mStatus;}
				set{mStatus=(byte)value;}
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[6];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=mStatus;
				mCRC=CalcCRCITT(bytRet,4);
				bytRet[4]=mCRC[0];
				bytRet[5]=mCRC[1];
				return Repeat(bytRet);
			}
		}

		public class SetBiDirectionalIODDR : ReaderCommand
		{
			public enum IPOP
			{
				OUTPUT=0,
				INPUT=1
			}
			protected byte mPort0;
			protected byte mPort1;
			public SetBiDirectionalIODDR()
			{
				mCommand=(byte)EReader.Command.SET_BI_DIRECTIONAL_IO;
			}
			public IPOP Port0
			{
				get{return (IPOP)mPort0;}
				set{mPort0=(byte)value;}
			}
			public IPOP Port1
			{
				get{return (IPOP)mPort1;}
				set{mPort1=(byte)value;}
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[6];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)((mPort1<<1)|mPort0);
				mCRC=CalcCRCITT(bytRet,4);
				bytRet[4]=mCRC[0];
				bytRet[5]=mCRC[1];
				return Repeat(bytRet);
			}
		}

		public class GetIOPort : ReaderCommand
		{
			public GetIOPort()
			{
				mCommand=(byte)EReader.Command.GET_IO_PORT_VALUE;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[5];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				mCRC=CalcCRCITT(bytRet,3);
				bytRet[3]=mCRC[0];
				bytRet[4]=mCRC[1];
				return Repeat(bytRet);
			}
		}
		public class GetBiDirectionalIODDR : ReaderCommand
		{
			public GetBiDirectionalIODDR()
			{
				mCommand=(byte)EReader.Command.GET_BI_DIRECTIONAL_IO;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[5];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				mCRC=CalcCRCITT(bytRet,3);
				bytRet[3]=mCRC[0];
				bytRet[4]=mCRC[1];
				return Repeat(bytRet);
			}
		}
		public class BaudRate : ReaderCommand
		{
			public enum eBaudRate
			{
				Rate_9600=0,
				Rate_19200=1,
				Rate_38400=2,
				Rate_57600=3,
				Rate_115200=0x04,
				Rate_230400=5
			}
			private eBaudRate mBaudRate;

			public BaudRate()
			{
				mBaudRate=BaudRate.eBaudRate.Rate_19200;
				mCommand=(byte)EReader.Command.SET_BAUD_RATE;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[6];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)mBaudRate;
				mCRC=CalcCRCITT(bytRet,4);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public BaudRate.eBaudRate pBaudRate
			{
				get{return this.mBaudRate;}
				set{mBaudRate=value;}
			}

		}
		public class ReaderStatus : ReaderCommand
		{
			public ReaderStatus()
			{
				mCommand=(byte)EReader.Command.GET_READER_STATUS;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[6];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)GetReaderStatusCommand.StatusType.SENSOR;
				mCRC=CalcCRCITT(bytRet,4);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
		}
		public class GHardwareInfo : ReaderCommand
		{
			public enum HardwareInfo
			{
				TAG_CLASS = 0x11,
				PAPER_SENSOR_TRIGGER=0x17,
				GET_TAG_RETRIES=0x18,
				POWER_LEVEL_0=0x20,
				POWER_LEVEL_1=0x21,
				POWER_LEVEL_2=0x22,
				POWER_LEVEL_3=0x23,
				RECEIVE_THRESHOLD=0x24
			}
			private byte mData;
			public GHardwareInfo()
			{
				mCommand=(byte)EReader.Command.GET_HARDWARE_INFORMATION;
				// When StatusOf is not set the query asks for GET_TAG_RETRIES.
				mData=(byte)HardwareInfo.GET_TAG_RETRIES;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[6];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=mData;
				mCRC=CalcCRCITT(bytRet,4);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public HardwareInfo StatusOf
			{set{mData=(byte)value;}}
		}
		public class SHardwareInfo : ReaderCommand
		{
			public enum HardwareInfo
			{
				TAG_CLASS = 0x11,
				PAPER_SENSOR_TRIGGER=0x17,
				GET_TAG_RETRIES=0x18,
				POWER_LEVEL_0=0x20,
				POWER_LEVEL_1=0x21,
				POWER_LEVEL_2=0x22,
				POWER_LEVEL_3=0x23,
				RECEIVE_THRESHOLD=0x24
			}
			private byte mData;
			private byte[] mPara;
			public SHardwareInfo()
			{
				mCommand=(byte)EReader.Command.SET_HARDWARE_INFORMATION;
			}
			public override byte[] GetPayLoad()
			{
				// The parameters must be set first; they come after the sub-command byte and are
				// covered by the CRC.
				byte[] bytRet=new byte[6+mPara.Length];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=mData;
				Array.Copy(mPara,0,bytRet,4,mPara.Length);
				mCRC=CalcCRCITT(bytRet,4+mPara.Length);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public HardwareInfo StatusOf
			{set{mData=(byte)value;}}
			public byte[] CommandParameters
			{set{mPara=value;}}
		}
		public class ProgramTag : ReaderCommand
		{
			private int _RTries;
			private int _WTries;
			private int _ETries;
			private byte[] _TagValue;

			public ProgramTag()
			{
				mCommand=(byte)EReader.Command.WRITE_TAG;
				_RTries=4;
				_ETries=4;
				_WTries=5;
			}
			public override byte[] GetPayLoad()
			{
				byte[] bytRet=new byte[7+TagValue.Length+2];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)this.ReadTries;
				bytRet[4]=(byte)this.EraseTries;
				bytRet[5]=(byte)this.WriteTries;
				// The data length is sent as one byte, so tag data of 256 bytes or more wraps
				// around.
				bytRet[6]=(byte)TagValue.Length;
				Array.Copy(TagValue,0,bytRet,7,TagValue.Length);
				mCRC=CalcCRCITT(bytRet,7+TagValue.Length);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public int ReadTries
			{
				get{return(_RTries);}
				set{_RTries=value;}
			}
			public int WriteTries
			{
				get{return(_WTries);}
				set{_WTries=value;}
			}
			public int EraseTries
			{
				get{return(_ETries);}
				set{_ETries=value;}
			}
			public byte[] TagValue
			{get{return this._TagValue;}set{this._TagValue=value;}}

		}
		public class InitProgramTag : ReaderCommand
		{
			private int _RTries;
			private int _WTries;
			private int _ETries;
			private byte[] _TagValue;
			public InitProgramTag()
			{
				mCommand=(byte)EReader.Command.INIT_PROGRAM_TAG;
				_RTries=4;
				_ETries=4;
				_WTries=5;
			}

			public override byte[] GetPayLoad()
			{
				// Fixed layout: 7 header bytes, 12 tag bytes and a 2-byte CRC. The length byte is
				// always 12, and TagValue must be 12 bytes or fewer.
				byte[] bytRet=new byte[21];
				bytRet[0]=mSessionID;
				bytRet[1]=mReaderN;
				bytRet[2]=mCommand;
				bytRet[3]=(byte)this.ReadTries;
				bytRet[4]=(byte)this.EraseTries;
				bytRet[5]=(byte)this.WriteTries;
				bytRet[6]=12;
				Array.Copy(TagValue,0,bytRet,7,TagValue.Length);
				mCRC=CalcCRCITT(bytRet,19);
				bytRet[bytRet.Length-2]=mCRC[0];
				bytRet[bytRet.Length-1]=mCRC[1];
				return Repeat(bytRet);
			}
			public int ReadTries
			{
				get{return(_RTries);}
				set{_RTries=value;}
			}
			public int WriteTries
			{
				get{return(_WTries);}
				set{_WTries=value;}
			}
			public int EraseTries
			{
				get{return(_ETries);}
				set{_ETries=value;}
			}
			public byte[] TagValue
			{get{return this._TagValue;}set{this._TagValue=value;}}

		}
		#endregion
	}
}
