// Stand-in for the RD200 library of the Passive Reader MK2, a HID device. The n-th reader exists
// while the file HIDn is in the current folder; its non-empty lines are the EPCs in hex of the
// tags in the field. It keeps the settings it is given and reports firmware 192 (V1.92). What
// the reader is asked to do (light, beep) is written to the standard output.
using System;
using System.Collections.Generic;
using System.IO;

public class RD200
{
	public enum FrequencyRange { EU, US, CN }
	public enum ReaderAction { BeepShort, GreenLightOnLong }
	public enum USBMode { HID, Keyboard }

	private uint m_VID;
	private uint m_PID;
	private string m_File;
	private USBMode m_USBMode = USBMode.HID;
	private FrequencyRange m_FrequencyRange = FrequencyRange.EU;
	private int m_Power = 18;
	private bool[] m_ReadCardMode = new bool[] { false, false, true, true, false };

	public RD200(uint vid, uint pid)
	{
		m_VID = vid;
		m_PID = pid;
	}

	/// <summary>
	/// number counts the readers from 1.
	/// </summary>
	public bool Connect(uint number)
	{
		string file = "HID" + number;
		if (!File.Exists(file))
			return false;
		m_File = file;
		return true;
	}

	public void Disconnect()
	{
		m_File = null;
	}

	public bool Reboot()
	{
		return IsPresent();
	}

	public string GetReaderModel()
	{
		return IsPresent() ? "RD200 192" : "";
	}

	public string GetSerialNumber()
	{
		return IsPresent() ? string.Format("{0:X4}{1:X4}-{2}", m_VID, m_PID, m_File) : null;
	}

	public bool SetUSBMode(USBMode mode)
	{
		if (!IsPresent()) return false;
		m_USBMode = mode;
		return true;
	}

	public bool DoReaderAction(ReaderAction action)
	{
		if (!IsPresent()) return false;
		Console.WriteLine("{0}: {1}", m_File, action);
		return true;
	}

	/// <summary>
	/// The EPCs of the tags in the field; null when the reader does not answer.
	/// </summary>
	public byte[][] MultiTagRead()
	{
		if (!IsPresent()) return null;
		List<byte[]> tags = TagField.Read(m_File);
		return (tags == null) ? null : tags.ToArray();
	}

	public bool ISO180006C_SetFrequencyRange(FrequencyRange range)
	{
		if (!IsPresent()) return false;
		m_FrequencyRange = range;
		Console.WriteLine("{0}: frequency range {1}", m_File, range);
		return true;
	}

	public FrequencyRange ISO180006C_GetFrequencyRange()
	{
		return m_FrequencyRange;
	}

	/// <summary>
	/// Power in dBm, from -2 to 18.
	/// </summary>
	public bool ISO180006C_SetReaderPower(int power)
	{
		if (!IsPresent() || power < -2 || power > 18) return false;
		m_Power = power;
		Console.WriteLine("{0}: power {1} dBm", m_File, power);
		return true;
	}

	/// <summary>
	/// Int32.MinValue when the reader does not answer.
	/// </summary>
	public int ISO180006C_GetReaderPower()
	{
		return IsPresent() ? m_Power : Int32.MinValue;
	}

	public bool SetReadCardMode(bool mode1, bool mode2, bool beep, bool mode4, bool mode5)
	{
		if (!IsPresent()) return false;
		m_ReadCardMode = new bool[] { mode1, mode2, beep, mode4, mode5 };
		Console.WriteLine("{0}: beep {1}", m_File, beep);
		return true;
	}

	public bool GetReadCardMode(ref bool mode1, ref bool mode2, ref bool beep, ref bool mode4, ref bool mode5)
	{
		if (!IsPresent()) return false;
		mode1 = m_ReadCardMode[0];
		mode2 = m_ReadCardMode[1];
		beep = m_ReadCardMode[2];
		mode4 = m_ReadCardMode[3];
		mode5 = m_ReadCardMode[4];
		return true;
	}

	private bool IsPresent()
	{
		return m_File != null && File.Exists(m_File);
	}
}
