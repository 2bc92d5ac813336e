namespace System.IO.Ports
{
	/// <summary>
	/// The serial port that the Active Box readers drive.
	/// </summary>
	public class ComPort : SerialPort
	{
		#region public void WriteByte(byte value)
		public void WriteByte(byte value)
		{
			Write(new byte[] { value }, 0, 1);
		}
		#endregion
	}
}
