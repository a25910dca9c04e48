using System;
using Torrorex;
using Torrorex.Reader;

// Frames two commands in trial mode, then decodes reply frames read as hex lines from standard
// input.
class Program
{
	static void Main()
	{
		EReader reader=new EReader();
		reader.PortNumber=-1;
		reader.BeforeCommandSend+=new dlBeforeCommandSend(delegate(byte[] frame){Console.WriteLine("sent: "+Utility.ToHex(frame));});
		reader.ReaderResponse+=new dlReaderResponse(delegate(EReader.Response res){Console.WriteLine(res.RSPString());});
		reader.GetFirmwareVersion();
		reader.ReadTagEPCMemory(4);
		string line;
		while((line=Console.ReadLine())!=null)
		{
			line=line.Replace(" ","");
			byte[] bytes=new byte[line.Length/2];
			for(int i=0;i<bytes.Length;i++)
				bytes[i]=Convert.ToByte(line.Substring(2*i,2),16);
			reader.ParseBytes(bytes);
		}
	}
}
