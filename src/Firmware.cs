/*
 * Holds a firmware image's source filename, version, device name, checksum and raw bytes, which a
 * subclass fills in while parsing. The base constructor sets only the filename, and Size reads 0
 * until Data is set.
 */
using System;
using System.IO.Compression;
using System.Security.Cryptography;

namespace TagReaderKeyboard
{
	public abstract class Firmware
	{
		protected string m_Filename;
		protected Version m_Version;
		protected string m_DeviceName;
		protected uint m_Checksum;
		protected byte[] m_Data;

		public string Filename { get { return m_Filename; } }
		public Version Version { get { return m_Version; } }
		public string DeviceName { get { return m_DeviceName; } }
		public uint Checksum { get { return m_Checksum; } }
		public byte[] Data { get { return m_Data; } }
		public int Size { get { return (m_Data == null) ? 0 : m_Data.Length; } }

		#region public Firmware(string filename)
		public Firmware(string filename)
		{
			m_Filename = filename;
		}
		#endregion
	}
}
