using System.Text;

namespace TagReaderKeyboard
{
	public static class RREncryption
	{
		#region public static string rrDecodeEPC(byte[] epc)
		/// <summary>
		/// The tag ID that a passive tag's EPC holds: its ASCII characters, padded with zero bytes.
		/// An EPC that holds anything else gives "".
		/// </summary>
		public static string rrDecodeEPC(byte[] epc)
		{
			if (epc == null) return "";
			int length = 0;
			while (length < epc.Length && epc[length] != 0)
			{
				// printable ASCII only, no blanks
				if (epc[length] <= 0x20 || epc[length] >= 0x7F) return "";
				length++;
			}
			for (int i = length; i < epc.Length; i++)
			{
				if (epc[i] != 0) return "";
			}
			return Encoding.ASCII.GetString(epc, 0, length);
		}
		#endregion
	}
}
