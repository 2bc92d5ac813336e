/*
 * Drives a HID passive reader through an RD200 wrapper created for a fixed VID and PID. Connect
 * opens device m_DeviceIdx + 1. Init then parses the model string into a name and firmware
 * version, and with supported firmware UpdateConfig pulls beep, band and power into the fields.
 * The UpdateX methods push those fields back to the device. Device operations first check for a
 * connection and supported firmware, and map bands and power between Reader and RD200 units.
 */
using System;

namespace TagReaderKeyboard
{
	public class ReaderRD200 : Reader
	{
		public const bool NEEDS_COMPORT = false;
		public const uint VID = 0x0E6A; //3690;
		public const uint PID = 0x0350; //848;

		protected RD200 m_Reader;
		/// <summary>
		/// Reports a 1-based HID name, so m_DeviceIdx 0 gives "HID1"; the setter ignores its value
		/// because the device is chosen by index.
		/// </summary>
		public override string PortName
		{
			get
			{
				return string.Format("HID{0}", m_DeviceIdx + 1);
			}
			set
			{
				//NOP
			}
		}

		/// <summary>
		/// name takes the first run of non-space characters and fw the first digit run after it:
		/// "RD200 V192" gives name "RD200" and fw "192".
		/// </summary>
		protected System.Text.RegularExpressions.Regex m_VersionRex = new System.Text.RegularExpressions.Regex(@"^(?<name>\S+).*?(?<fw>\d+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		public ReaderRD200()
			: base()
		{
			m_Name = "Passive Reader MK2";
			m_Reader = new RD200(VID, PID);
			// Matches the parsed firmware 192, which Init turns into 1.92.
			m_SupportedFwRange = new VersionRange("1.92");
		}

		#region Connection

		public override bool Connect()
		{
			// Needs a device index of at least 0; an already connected reader returns true without
			// reconnecting.
			if (!m_IsConnected && m_DeviceIdx > -1)
			{
				m_IsCorrectDevice = true;
				if (!m_Reader.Connect((uint)(m_DeviceIdx + 1)))
				{
					SetUnsupported("Could not connect to device");
					return false;
				}
				// Set before Init because UpdateConfig returns false unless connected.
				m_IsConnected = true;
				if (!Init())
				{
					Disconnect();
					SetUnsupported("Could not initialize device");
				}
			}
			return m_IsConnected;
		}

		public override bool Disconnect()
		{
			if (m_IsConnected)
			{
				m_Reader.Disconnect();
				m_IsConnected = false;
			}
			return !m_IsConnected;
		}

		/// <summary>
		/// Reboots without checking the connection state.
		/// </summary>
		public override bool Restart()
		{
			return m_Reader.Reboot();
		}

		#endregion

		#region Device functions

		public override void NotifyDetection()
		{
			if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
				return;

			if (DetectionBeep)
				m_Reader.DoReaderAction(RD200.ReaderAction.BeepShort);
		}

		public override bool UpdateSettings()
		{
			if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
				return false;

			if (!m_Reader.SetUSBMode(RD200.USBMode.HID))
				return SetUnsupported("Cannot set USB mode");

			return true;
		}

		public override bool UpdateInventory()
		{
			try
			{
				// The inventory is cleared before the state check, so a disconnected reader
				// reports an empty inventory.
				m_TagInventory.Clear();

				if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
					return false;

				byte[][] rawTags = m_Reader.MultiTagRead();
				// A null result from MultiTagRead means communication failed.
				if (rawTags == null)
					return SetError("Cannot communicate with device");

				foreach (byte[] rawTag in rawTags)
				{
					string id = RREncryption.rrDecodeEPC(rawTag);
					if (id.Length > 0)
						m_TagInventory.Add(new TagElement(this, id));
				}
				// The green light is shown only when at least one tag decoded to a non-empty ID.
				if (m_TagInventory.Count > 0)
					m_Reader.DoReaderAction(RD200.ReaderAction.GreenLightOnLong);
				return true;
			}
			catch (Exception exc)
			{
				return SetError(exc.Message);
			}
		}

		#endregion

		#region Configuration

		protected override bool Init()
		{
			base.Init();

			string hidModel = m_Reader.GetReaderModel();
			System.Text.RegularExpressions.Match match = m_VersionRex.Match(hidModel);
			if (!match.Success)
				return SetUnsupported("Invalid device firmware");
			m_InternalName = match.Groups["name"].Value;

			int fwVersion;
			// If parsing fails, TryParse leaves 0 and the version becomes 0.0.0; execution
			// continues either way.
			if (!Int32.TryParse(match.Groups["fw"].Value, out fwVersion))
				SetUnsupported("Invalid device version");
			// Splits off the hundreds: 192 becomes 1.92.0.
			m_FwVersion = new Version(fwVersion / 100, fwVersion % 100, 0);

			UpdateVersionSupport();

			m_Serialnumber = m_Reader.GetSerialNumber();

			// Only supported firmware loads the config; otherwise a warning is logged and Init
			// still returns true, so Connect stays connected.
			if (m_FwVersionSupport == Version.Support.Supported)
				UpdateConfig();
			else
				Dbg.Log(Dbg.Level.Warning, this, "Firmware version unsupported: " + m_FwVersion.ToString());

			return true;
		}

		protected override bool UpdateFrequencyBand()
		{
			if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
				return false;

			RD200.FrequencyRange freqRange;
			// AUS maps to CN, and EU and any other value map to EU; UpdateConfig maps these back
			// the same way.
			switch (m_FrequencyBand)
			{
				case Reader.FreqBand.US:
					freqRange = RD200.FrequencyRange.US;
					break;
				case Reader.FreqBand.AUS:
					freqRange = RD200.FrequencyRange.CN;
					break;
				case Reader.FreqBand.EU:
				default:
					freqRange = RD200.FrequencyRange.EU;
					break;
			}
			bool updated = m_Reader.ISO180006C_SetFrequencyRange(freqRange);
			if (!updated)
				Dbg.Log(Dbg.Level.Warning, this, "Error setting frequency range to " + m_FrequencyBand.ToString());
			return updated;
		}

		protected override bool UpdateReaderPower()
		{
			if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
				return false;

			// Scales the 0 to 255 setting to -2 to 18: 255 gives 18, and 128 gives 10.04 - 2,
			// rounded to 8.
			int power = Convert.ToInt32(Math.Round(m_ReaderPower*20.0/255 - 2));
			bool updated = m_Reader.ISO180006C_SetReaderPower(power);
			if(!updated)
				Dbg.Log(Dbg.Level.Warning, this, "Error setting reader power to " + m_ReaderPower.ToString());
			return updated;
		}

		protected override bool UpdateDetectionBeep()
		{
			if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
				return false;

			// Only the third flag carries m_DetectionBeep; the other flags are fixed.
			bool updated = m_Reader.SetReadCardMode(false, false, m_DetectionBeep, true, false);
			if (!updated)
				Dbg.Log(Dbg.Level.Warning, this, "Error setting detection beep to " + m_DetectionBeep.ToString());
			return updated;
		}

		public override bool UpdateConfig()
		{
			if (!m_IsConnected || m_FwVersionSupport != Version.Support.Supported)
				return false;

			// not_used takes the four unused flags, while the beep flag is written straight into
			// m_DetectionBeep.
			bool not_used = false;
			m_Reader.GetReadCardMode(ref not_used, ref not_used, ref m_DetectionBeep, ref not_used, ref not_used);

			RD200.FrequencyRange freqRange = m_Reader.ISO180006C_GetFrequencyRange();
			switch (freqRange)
			{
				case RD200.FrequencyRange.EU:
					m_FrequencyBand = Reader.FreqBand.EU;
					break;
				case RD200.FrequencyRange.US:
					m_FrequencyBand = Reader.FreqBand.US;
					break;
				case RD200.FrequencyRange.CN:
					m_FrequencyBand = Reader.FreqBand.AUS;
					break;
				// An unknown range falls back to EU and logs a warning.
				default:
					m_FrequencyBand = Reader.FreqBand.EU;
					Dbg.Log(Dbg.Level.Warning, this, "Error reading fequency band: " + Convert.ToString((int)freqRange));
					break;
			}

			try
			{
				int power = m_Reader.ISO180006C_GetReaderPower();
				// Int32.MinValue signals a failed read, and the power is then set to 0.
				if (power == Int32.MinValue)
				{
					Dbg.Log(Dbg.Level.Warning, this, "Error reading reader power");
					m_ReaderPower = 0;
				}
				else
					m_ReaderPower = Convert.ToByte(Math.Round((power + 2) * 255.0 / 20));
			}
			catch
			{ }

			return true;
		}

		#endregion
	}

}
