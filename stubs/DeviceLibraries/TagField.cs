// Part of the device library stand-ins: the tags in a passive reader's field are the non-empty
// lines of a file, one EPC in hex a line.
using System;
using System.Collections.Generic;
using System.IO;

internal static class TagField
{
	/// <summary>
	/// The EPCs in the file; null when it cannot be read.
	/// </summary>
	public static List<byte[]> Read(string file)
	{
		List<byte[]> tags = new List<byte[]>();
		try
		{
			foreach (string line in File.ReadAllLines(file))
			{
				string hex = line.Trim().Replace(" ", "");
				if (hex.Length == 0 || hex.Length % 2 != 0)
					continue;
				byte[] epc = new byte[hex.Length / 2];
				for (int i = 0; i < epc.Length; i++)
					epc[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
				tags.Add(epc);
			}
		}
		catch (IOException)
		{
			return null;
		}
		return tags;
	}
}
