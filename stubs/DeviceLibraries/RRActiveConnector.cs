// Stand-in for rractiveLib, the library that reaches an Active Box in its binary timing mode. It
// talks to the box over its serial port with a small line exchange of its own, which the device
// simulator stubs/activebox.py answers in its binary mode:
//   "?IDENTIFY"  ->  "!IDENTITY <box type> <hardware number> <decoder id> <unread passings>"
//   "?RESTART"   ->  "!RESTARTING", after which the box is back in its text mode.
using System;
using System.IO.Ports;

namespace rractiveLib
{
	public enum BoxType { Unknown, USBTimingBox, ManagementBox, CTExtension }

	public class RRActiveConnector
	{
		private const int TIMEOUT = 500;

		private SerialPort m_Port;
		private BoxType m_BoxType = BoxType.Unknown;
		private int m_HardwareVersion;
		private string m_DecoderID;
		private int m_UnreadPassings;

		public bool Connected { get { return IsConnected(); } }
		public BoxType BoxType { get { return m_BoxType; } }
		public int DecoderHardwareVersion { get { return m_HardwareVersion; } }
		public string DecoderID { get { return m_DecoderID; } }
		public int UnreadPassings { get { return m_UnreadPassings; } }

		public bool IsConnected()
		{
			return m_Port != null && m_Port.IsOpen;
		}

		/// <summary>
		/// Connects only to a box that answers in binary mode.
		/// </summary>
		public bool Connect(byte port)
		{
			Disconnect();
			try
			{
				m_Port = new SerialPort("COM" + port, 19200, Parity.None, 8, StopBits.One);
				m_Port.NewLine = "\n";
				m_Port.ReadTimeout = TIMEOUT;
				m_Port.WriteTimeout = TIMEOUT;
				m_Port.Open();
				m_Port.DiscardInBuffer();
				string[] answer = Exchange("?IDENTIFY", "!IDENTITY").Split(' ');
				if (answer.Length < 5)
					throw new FormatException("Invalid identity");
				try
				{
					m_BoxType = (BoxType)Enum.Parse(typeof(BoxType), answer[1], true);
				}
				catch (ArgumentException)
				{
					m_BoxType = BoxType.Unknown;
				}
				m_HardwareVersion = int.Parse(answer[2]);
				m_DecoderID = answer[3];
				m_UnreadPassings = int.Parse(answer[4]);
				return true;
			}
			catch
			{
				Disconnect();
				return false;
			}
		}

		public void Disconnect()
		{
			try
			{
				if (IsConnected())
					m_Port.Close();
			}
			catch
			{ }
			m_Port = null;
		}

		/// <summary>
		/// Puts the box back into its text mode.
		/// </summary>
		public bool RestartDecoder()
		{
			if (!IsConnected())
				return false;
			try
			{
				Exchange("?RESTART", "!RESTARTING");
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Sends a line and returns the first line that starts with the expected answer; throws
		/// a TimeoutException when none comes.
		/// </summary>
		private string Exchange(string request, string answer)
		{
			m_Port.WriteLine(request);
			while (true)
			{
				string line = m_Port.ReadLine().Trim();
				if (line.StartsWith(answer, StringComparison.Ordinal))
					return line;
			}
		}
	}
}
