/*
 * Drives a serial-port passive reader through the ReaderB.StaticClassReaderB calls. Connect reads
 * the port number from m_PortName, opens the port and runs Init, which reads the reader
 * information and sets the firmware version. If opening or Init fails, Connect closes the port and
 * resets m_PortIdx to -1. UpdateSettings and UpdateInventory both require a connection and
 * supported firmware. UpdateInventory decodes the length-prefixed EPC records returned by
 * Inventory_G2 into m_TagInventory.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace TagReaderKeyboard
{
	public class ReaderHTWR01 : Reader
	{
		public const bool NEEDS_COMPORT = true;
		public const uint VID = 0x10C4;
		public const uint PID = 0xEA60;

		public ReaderHTWR01()
			: base()
		{
			m_Name = "Passive Reader";
		}

		#region Reader specific

		#region HTWR (B3)
	
		private enum HTWRFreqBand
		{
			fbUser = 0,
			fbChina = 1,
			fbUS = 2,
			fbKorea = 3,
			fbEU = 4
		}

		/// <summary>
		/// These three tables are parallel: entry i pairs a band with a minimum and maximum index,
		/// so entry 2 is US with 39 to 45.
		/// </summary>
		static HTWRFreqBand[] htwrFreqBands = new HTWRFreqBand[] { HTWRFreqBand.fbEU, HTWRFreqBand.fbUS, HTWRFreqBand.fbUS };
		static byte[] htwrBandMinIdx = new byte[] { 0, 0, 39 };
		static byte[] htwrBandMaxIdx = new byte[] { 14, 49, 45 };

		/// <summary>
		/// Port handle returned by OpenComPort; -1 means no port is open, and Disconnect checks
		/// this value.
		/// </summary>
		private int m_PortIdx = -1;

		public override bool Connect()
		{
			try
			{
				if (!m_IsConnected)
				{
					int iPort = 1;
					Utils.ExtractInt(m_PortName, out iPort);

					byte ComAddr = 255;
					byte iBaudRate = 5;

					int openresult = ReaderB.StaticClassReaderB.OpenComPort(iPort, ref ComAddr, iBaudRate, ref m_PortIdx);
					// A port counts as opened when m_PortIdx is set, not by openresult, so a valid
					// handle with a nonzero openresult is still closed again.
					if (m_PortIdx != -1)
					{
						if (openresult == 0 && Init())
							m_IsConnected = true;
						else
						{
							ReaderB.StaticClassReaderB.CloseSpecComPort(m_PortIdx);
							m_PortIdx = -1;
						}
					}
					else if (iPort > 9)
					{
						SetUnsupported("Cannot connect. Please use a COM port between COM1 and 9!");
						m_IsCorrectDevice = true;
					}
				}
			}
			catch
			{
				// Any exception goes through Disconnect, which closes an already opened port and
				// resets m_PortIdx.
				Disconnect();
			}

			return m_IsConnected;
		}


		public override bool Disconnect()
		{
			// An open port is closed even before the reader counts as connected, as when Init
			// throws during Connect.
			if (m_PortIdx != -1)
			{
				ReaderB.StaticClassReaderB.CloseSpecComPort(m_PortIdx);
				m_PortIdx = -1;
				m_IsConnected = false;
			}
			// Returns true when not connected; if no port was open, m_IsConnected is left as it
			// was.
			return !m_IsConnected;
		}
		#endregion

		#region Device functions

		/// <summary>
		/// Only checks the state; no setting is sent to this reader.
		/// </summary>
		public override bool UpdateSettings()
		{
			if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
				return false;

			return true;
		}

		public override bool UpdateInventory()
		{
			if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
				return false;

			try
			{
				byte devAddress = 0;
				byte[] dataUDI = new byte[5000];
				int dataTotalLen = 0;
				int cardNum = 0;
				int result = ReaderB.StaticClassReaderB.Inventory_G2(ref devAddress, 0, 0, 0, dataUDI, ref dataTotalLen, ref cardNum, m_PortIdx);

				// Only codes 1, 2, 3, 4 and 251 are accepted; any other code returns before the
				// Clear, so the previous inventory stays.
				if (result != 1 && result !=2 && result != 3 && result != 4 && result != 251)
				{
					SetError("Invalid device response: " + result.ToString());
					return false;
				}

				m_TagInventory.Clear();
				int position = 0;
				for (int i = 0; i < cardNum; i++)
				{
					// Each record is one length byte followed by that many EPC bytes: with len 12
					// at position 0, the EPC is bytes 1 to 12 and the next record starts at 13.
					int len = dataUDI[position];

					byte[] epc = new byte[len];
					Array.Copy(dataUDI, position + 1, epc, 0, len);

					string id = RREncryption.rrDecodeEPC(epc);
					// Tags whose EPC decodes to an empty string are dropped.
					if (id.Length > 0)
						m_TagInventory.Add(new TagElement(this, id));

					position = position + len + 1;

					// Stops once dataTotalLen bytes are consumed, even if cardNum says there
					// are more.
					if (position >= dataTotalLen)
						break;
				}
				return true;
			}
			catch (Exception exc)
			{
				// The inventory may be partly filled when an exception lands here.
				m_LastError = exc.Message;
				return false;
			}
		}

		#endregion
	
		#region Configuration
		
		protected override bool Init()
		{
			base.Init();

			// This is set before the query, so it stays true even when the query fails.
			m_IsCorrectDevice = true;

			byte devAddress = 0;
			byte[] version = new byte[2];
			byte[] Param = new byte[1];
			byte rdType = 0;
			byte Band = 0;
			byte dmaxfre = 0;
			byte dminfre = 0;
			byte powerdBm = 0;

			int result = ReaderB.StaticClassReaderB.GetReaderInformation(
				ref devAddress, version, ref rdType, Param, ref Band, ref dmaxfre, ref dminfre, 
				ref powerdBm, m_PortIdx);
			// A nonzero result means failure; Connect closes the port unless Init returns true.
			if (result != 0)
				return SetUnsupported("Error getting reader information");
			
			// Builds the version from the two bytes; UpdateVersionSupport then sets the support
			// state that the device functions compare with Supported.
			m_FwVersion = new Version(version);
			UpdateVersionSupport();
			
			return true;
		}

		#endregion
		#endregion
	}
}
