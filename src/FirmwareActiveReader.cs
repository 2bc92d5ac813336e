/*
 * Loads, checks and re-saves decoder firmware in two forms: a Deflate-compressed packed file with
 * a binary header, and a plain binary paired with a checksum text file of at least five lines.
 * Each constructor first gets device name, version and expected size from a GetVersion overload,
 * then sets m_Data and calls CheckFirmware, which computes the MD5 and simple sum and throws on
 * any mismatch. SavePacked writes the packed layout that the stream constructor reads back, using
 * the m_Md5 that CheckFirmware stored.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace TagReaderKeyboard
{
	public class FirmwareActiveReader : Firmware
	{
		#region public FirmwareActiveReader(Stream packedFirmware)
		/// <summary>
		/// Reads the packed layout in order: a 32-byte name, two version ints, the size, the simple
		/// sum, 16 MD5 bytes, then size bytes of data. The stream is closed in finally even when
		/// parsing or checking throws.
		/// </summary>
		public FirmwareActiveReader(Stream packedFirmware)
			: base(null)
		{
			try
			{
				//Decompress
				DeflateStream ds = new DeflateStream(packedFirmware, CompressionMode.Decompress);
				BinaryReader br = new BinaryReader(ds);
				int fileSize = 0;
				GetVersion(br, out m_DeviceName, out m_Version, out fileSize);

				int md5SumSimple = br.ReadInt32();
				string md5SumFormatted = Utils.BytesToHexString(br.ReadBytes(16), "").ToLower();

				m_Data = br.ReadBytes(fileSize);
				br.Close(); ds.Close();

				CheckFirmware(fileSize, md5SumSimple, md5SumFormatted);
			}
			finally
			{
				packedFirmware.Close();
			}
		}
		#endregion
		#region public static string EXT_PACKED = ".rrfw";
		public static string EXT_PACKED = ".rrfw"; 
		#endregion
		#region public static string DEFAULT_FILENAME = "ActiveBox FW %VERSION%.rrfw";
		public static string DEFAULT_FILENAME = "ActiveBox FW %VERSION%" + EXT_PACKED;
		#endregion

		#region public static string EXT_BIN = ".bin";
		public static string EXT_BIN = ".bin";
		#endregion
		#region public static string EXT_MD5 = ".bin.md5";
		public static string EXT_MD5 = ".bin.md5"; 
		#endregion

		#region public static string DEVICE_NAME = "rrActiveDecoder";
		public static string DEVICE_NAME = "rrActiveDecoder"; 
		#endregion

		protected byte[] m_Md5;

		#region public FirmwareActiveReader(string[] md5Lines, byte[] binData)
		public FirmwareActiveReader(string[] md5Lines, byte[] binData) : base(null)
		{
			int bFileSize;
			string md5SumFormatted;
			
			int bMd5SumSimple;

			GetVersion(md5Lines, out m_DeviceName, out m_Version, out bFileSize);

			// The lines hold size, MD5 hex, simple sum and the two version ints at indexes 0 to 4.
			// GetVersion has already checked the line count and the numeric lines, so only the sum
			// is parsed here.
			md5SumFormatted = md5Lines[1].ToLower();
			if (!int.TryParse(md5Lines[2], out bMd5SumSimple))
			{
				throw new Exception("MD5 checksum file corrupt");
			}

			m_Data = binData;

			CheckFirmware(bFileSize, bMd5SumSimple, md5SumFormatted);
		}
		#endregion

		#region public FirmwareActiveReader(string filename)
		public FirmwareActiveReader(string filename) : this(File.OpenRead(filename))
		{
			// The stream constructor passes null to the base, so the name is filled in afterwards.
			this.m_Filename = filename;
		}
		#endregion
		#region public FirmwareActiveReader(string md5Filename, string binFilename)
		public FirmwareActiveReader(string md5Filename, string binFilename) : this(File.ReadAllLines(md5Filename), File.ReadAllBytes(binFilename))
		{
			this.m_Filename = binFilename;
		}
		#endregion

		#region public static void GetVersion(string[] md5Lines, out string deviceName, out Version version, out int fileSize)
		public static void GetVersion(string[] md5Lines, out string deviceName, out Version version, out int fileSize)
		{
			int v1, v2;

			if (md5Lines.Length < 5)
			{
				throw new Exception("MD5 checksum file invalid");
			}

			if (!int.TryParse(md5Lines[0], out fileSize) || !int.TryParse(md5Lines[3], out v1) || !int.TryParse(md5Lines[4], out v2))
			{
				throw new Exception("MD5 checksum file corrupt");
			}

			deviceName = DEVICE_NAME;

			// The first int packs major and minor: 23 gives 2.3, and with 15 as the second int the
			// version is 2.3.15.
			version = new Version(v1 / 10, v1 % 10, v2);
		}
		#endregion
		#region public static void GetVersion(BinaryReader packedReader, out string deviceName, out Version version, out int fileSize)
		public static void GetVersion(BinaryReader packedReader, out string deviceName, out Version version, out int fileSize)
		{
			int v1, v2;

			// Trim removes the space padding that SavePacked adds to fill 32 bytes.
			deviceName = Encoding.ASCII.GetString(packedReader.ReadBytes(32)).Trim();
			v1 = packedReader.ReadInt32();
			v2 = packedReader.ReadInt32();
			fileSize = packedReader.ReadInt32();

			version = new Version(v1 / 10, v1 % 10, v2);
		}
		#endregion
		#region public static void GetVersion(Stream packedFirmware, out string deviceName, out Version version, out int fileSize)
		/// <summary>
		/// Reads only the header and closes the stream it is given, so callers can pass
		/// File.OpenRead straight in.
		/// </summary>
		public static void GetVersion(Stream packedFirmware, out string deviceName, out Version version, out int fileSize)
		{
			try
			{
				DeflateStream ds = new DeflateStream(packedFirmware, CompressionMode.Decompress);
				BinaryReader br = new BinaryReader(ds);
				GetVersion(br, out deviceName, out version, out fileSize);
				br.Close(); ds.Close();
			}
			finally
			{
				packedFirmware.Close();
			}
		}
		#endregion

		#region public void SavePacked(string fn)
		public void SavePacked(string fn)
		{
			// File.OpenWrite does not truncate an existing file, so the old one is deleted first
			// to leave no stale trailing bytes.
			if (File.Exists(fn))
			{
				File.Delete(fn);
			}
			FileStream fs = File.OpenWrite(fn);
			try
			{
				DeflateStream ds = new DeflateStream(fs, CompressionMode.Compress);
				BinaryWriter bw = new BinaryWriter(ds);
				bw.Write(Encoding.ASCII.GetBytes(m_DeviceName.PadRight(32)));
				// Inverse of the decode in GetVersion: 2.3 is written as 23. Build is -1 for a
				// two-part version, so 0 is written in its place.
				bw.Write(m_Version.Major*10 + m_Version.Minor%10);
				if (m_Version.Build >= 0) bw.Write(m_Version.Build); else bw.Write(0);
				bw.Write(Size);
				bw.Write((int)this.Checksum);
				// m_Md5 is set by CheckFirmware, which each constructor calls.
				bw.Write(m_Md5);
				bw.Write(m_Data);
				bw.Close(); ds.Close();
			}
			finally
			{
				fs.Close();
			}
		}
		#endregion

		#region protected void CheckFirmware(int expectedFilesize, int expectedSimpleSum, string expectedMd5Sum)
		protected void CheckFirmware(int expectedFilesize, int expectedSimpleSum, string expectedMd5Sum)
		{
			// Both sums are computed before any check, so m_Md5 and Checksum hold the data's own
			// values for SavePacked.
			MD5 md5 = MD5.Create();
			m_Md5 = md5.ComputeHash(m_Data);
			string calculatedMd5Sum = Utils.BytesToHexString(m_Md5, "").ToLower();

			m_Checksum = Utils.SimpleSum(m_Data);

			if (m_DeviceName != DEVICE_NAME)
			{
				throw new Exception("Firmware file not made for this device");
			}

			// An empty image is rejected even when the expected size is also 0.
			if ((this.Size == 0) || (this.Size != expectedFilesize))
			{
				throw new Exception("Firmware file size incorrect");
			}
			// The unsigned sum is compared as an int because the header and the checksum file
			// carry it as a signed value.
			if (expectedSimpleSum != (int)this.Checksum)
			{
				throw new Exception("Firmware checksum incorrect");
			}
			if (expectedMd5Sum != calculatedMd5Sum)
			{
				throw new Exception("Firmware MD5 checksum incorrect");
			}
		}
		#endregion
	}
}
