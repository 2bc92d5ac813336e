/*
 * Finds Plug and Play devices through a WMI query on Win32_PnPEntity. It keeps those whose
 * DeviceID holds a VID/PID pair equal to one of the requested pairs and wraps each one as a
 * USBDevice. The constructor takes the COM port name from the end of the device's display name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO.Ports;
using System.Management;


namespace TagReaderKeyboard
{
	/// <summary>
	/// For connection to a device via USB, VID and PID need to be specified.
	/// </summary>
	public class USBDevice
	{
		#region Static

		/// <summary>
		/// "USB\VID_10C4&amp;PID_EA60\0001" gives groups "10C4" and "EA60"; the separator may be
		/// &amp; or +, followed by a backslash or +.
		/// </summary>
		protected static Regex deviceRegEx = new Regex(@"VID_([0-9a-f]{4})[&\+]PID_([0-9a-f]{4})[\\\+]", 
			RegexOptions.IgnoreCase | RegexOptions.Compiled);
		/// <summary>
		/// A name ending in "(COM3)" gives "COM3"; otherwise m_Port stays null.
		/// </summary>
		protected static Regex portRegEx = new Regex(@"\((COM[0-9]+)\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		#endregion

		protected uint m_VID;
		protected uint m_PID;
		protected string m_DeviceID;
		protected string m_Name;
		protected string m_Port;


		public uint VID
		{
			get
			{
				return m_VID;
			}
		}
		public uint PID
		{
			get
			{
				return m_PID;
			}
		}
		public string DeviceID
		{
			get
			{
				return m_DeviceID;
			}
		}
		public string Name
		{
			get
			{
				return m_Name;
			}
		}
		public string Port
		{
			get
			{
				return m_Port;
			}
		}

		public USBDevice(uint vid, uint pid, string deviceID, string name)
		{
			m_VID = vid;
			m_PID = pid;
			m_DeviceID = deviceID;
			m_Name = name;

			Match match = portRegEx.Match(m_Name);
			if (match.Success)
				m_Port = match.Groups[1].Value;
		}

		/// <summary>
		/// Get a list of USB devices with matching VID and PID
		/// </summary>
		public static List<USBDevice> Enumerate(uint[] vids, uint[] pids)
		{
			List<USBDevice> result = new List<USBDevice>();
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT DeviceID,Name FROM Win32_PnPEntity"))
				using (ManagementObjectCollection devices = searcher.Get())
				foreach (ManagementObject device in devices)
				{
					string deviceID = device.GetPropertyValue("DeviceID").ToString();
					Match match = deviceRegEx.Match(deviceID);
					if (match.Success)
					{
						uint foundVid = UInt32.Parse(match.Groups[1].Value, System.Globalization.NumberStyles.HexNumber);
						uint foundPid = UInt32.Parse(match.Groups[2].Value, System.Globalization.NumberStyles.HexNumber);
						// vids and pids are parallel arrays: pair i matches only when both values
						// are equal, and the loop runs over vids.Length, so pids must be at least
						// as long.
						for (int i = 0; i < vids.Length; i++)
						{
							if ((vids[i] == foundVid) && (pids[i] == foundPid))
							{
								string name = device.GetPropertyValue("Name").ToString();
								result.Add(new USBDevice(foundVid, foundPid, deviceID, name));
								// The break adds a device at most once even if several pairs
								// match.
								break;
							}
						}
					}
					device.Dispose();
				}
			}
			catch
			{
			}
			// Any exception ends enumeration and returns the devices found up to that point.
			return result;
		}
	}

}
