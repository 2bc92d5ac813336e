// Stand-in for the ReaderB library of the Passive Reader on a serial port. The tags in the reader's
// field are the non-empty lines of the file COMn in the current folder, one EPC in hex a line; no
// file, no reader. Like the real library it opens only COM1 to COM9.
using System;
using System.Collections.Generic;
using System.IO;

namespace ReaderB
{
	public static class StaticClassReaderB
	{
		private const int OK = 0;
		private const int INVENTORY_DONE = 1;
		private const int NO_TAG = 0xFB;
		private const int COMM_ERROR = 0x30;
		private const int PORT_ERROR = 0x35;

		private static readonly Dictionary<int, string> m_OpenPorts = new Dictionary<int, string>();

		public static int OpenComPort(int port, ref byte comAddr, byte baud, ref int frmPortIndex)
		{
			frmPortIndex = -1;
			string file = "COM" + port;
			if (port < 1 || port > 9 || !File.Exists(file))
				return PORT_ERROR;
			lock (m_OpenPorts)
			{
				if (m_OpenPorts.ContainsKey(port))
					return PORT_ERROR;
				m_OpenPorts[port] = file;
			}
			frmPortIndex = port;
			return OK;
		}

		public static int CloseSpecComPort(int frmPortIndex)
		{
			lock (m_OpenPorts)
			{
				return m_OpenPorts.Remove(frmPortIndex) ? OK : PORT_ERROR;
			}
		}

		/// <summary>
		/// Firmware 2.10 on a UHF reader in the EU band.
		/// </summary>
		public static int GetReaderInformation(ref byte comAddr, byte[] versionInfo, ref byte readerType, byte[] trType,
			ref byte band, ref byte dmaxfre, ref byte dminfre, ref byte powerdBm, int frmPortIndex)
		{
			if (FieldFile(frmPortIndex) == null)
				return COMM_ERROR;
			versionInfo[0] = 2;
			versionInfo[1] = 10;
			readerType = 0x09;
			trType[0] = 0x02;
			band = 4;
			dminfre = 0;
			dmaxfre = 14;
			powerdBm = 30;
			return OK;
		}

		/// <summary>
		/// Writes one record a tag: a length byte, then that many EPC bytes.
		/// </summary>
		public static int Inventory_G2(ref byte comAddr, byte adrTID, byte lenTID, byte tidFlag, byte[] epcList,
			ref int totalLen, ref int cardNum, int frmPortIndex)
		{
			totalLen = 0;
			cardNum = 0;
			string file = FieldFile(frmPortIndex);
			if (file == null)
				return COMM_ERROR;

			List<byte[]> tags = TagField.Read(file);
			if (tags == null)
				return COMM_ERROR;
			foreach (byte[] epc in tags)
			{
				if (totalLen + epc.Length + 1 > epcList.Length)
					break;
				epcList[totalLen] = (byte)epc.Length;
				Array.Copy(epc, 0, epcList, totalLen + 1, epc.Length);
				totalLen += epc.Length + 1;
				cardNum++;
			}
			return (cardNum > 0) ? INVENTORY_DONE : NO_TAG;
		}

		private static string FieldFile(int frmPortIndex)
		{
			string file;
			lock (m_OpenPorts)
			{
				if (!m_OpenPorts.TryGetValue(frmPortIndex, out file))
					return null;
			}
			return File.Exists(file) ? file : null;
		}
	}
}
