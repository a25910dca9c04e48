namespace Torrorex.Reader
{
	/// <summary>
	/// Handler of EReader.ReaderResponse: one decoded reply of the reader.
	/// </summary>
	public delegate void dlReaderResponse(EReader.Response Response);
	/// <summary>
	/// Handler of EReader.ReaderResponseSender: one decoded reply and the EReader that raised it.
	/// </summary>
	public delegate void dlReaderResponseSender(EReader.Response Response,object sender);
	/// <summary>
	/// Handler of EReader.BeforeCommandSend: the whole framed command about to be sent.
	/// </summary>
	public delegate void dlBeforeCommandSend(byte[] bytData);
}
