using System;
using System.IO.Ports;
namespace Torrorex
{
	/// <summary>
	/// Helpers for callers of the reader library.
	/// </summary>
	public class Utility
	{
		/// <summary>
		/// Returns the numbers of the COM ports present, in ascending order.
		/// </summary>
		/// <returns>Port numbers, e.g. { 1, 5 } for COM1 and COM5; an empty array when there is none.</returns>
		public static int[] GetConnectedReaders()
		{
			int[] ReaderList=new int[0];
			foreach(string PortName in SerialPort.GetPortNames())
			{
				int Port;
				if(PortName.StartsWith("COM") && int.TryParse(PortName.Substring(3),out Port))
				{
					Array.Resize(ref ReaderList,ReaderList.Length+1);
					ReaderList[ReaderList.Length-1]=Port;
				}
			}
			Array.Sort(ReaderList);
			return ReaderList;
		}
		/// <summary>
		/// Returns two upper-case hex digits for each byte, with no separator.
		/// </summary>
		public static string ToHex(byte[] byts)
		{
			string hex="";
			for(int i=0;i<byts.Length;i++)
				hex+=byts[i].ToString("X2");
			return hex;
		}
	}
}
