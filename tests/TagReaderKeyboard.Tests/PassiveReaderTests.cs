/*
 * Tests passive readers and binary timing boxes against simulated devices. Each device is a line
 * added to devices.txt plus a file named after its port, and that file's lines are the tag data
 * the reader returns. The tests cover a serial reader's inventory and port limit, and how the
 * form's tag history handles a tag that stays or leaves. They also cover the settings of an HID
 * reader as it prints them to the console, and whether a binary box is restarted or reset by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace TagReaderKeyboard.Tests
{
	/// <summary>
	/// Uses FormTests because some tests open the main form.
	/// </summary>
	public class PassiveReaderTests : FormTests
	{
		/// <summary>
		/// {0} is the port number, used in the device path and in the trailing (COMn) by which the
		/// port is found.
		/// </summary>
		private const string SERIAL_DEVICE = "FTDIBUS\\VID_10C4+PID_EA60+000{0}\\0000\tSilicon Labs CP210x USB to UART Bridge (COM{0})";
		private const string HID_DEVICE = "HID\\VID_0E6A&PID_0350\\7&1A2B&0&0000\tUSB Input Device";

		private static string Epc(string id)
		{
			// Pads the ASCII id with zeros to 12 bytes and returns 24 hex digits, e.g. "PAS1"
			// gives 50415331 followed by 16 zeros.
			byte[] epc = new byte[12];
			Encoding.ASCII.GetBytes(id).CopyTo(epc, 0);
			return BitConverter.ToString(epc).Replace("-", "");
		}

		/// <summary>
		/// Adds the device lines to devices.txt for the test and takes them out again.
		/// </summary>
		private static void WithDevices(Action test, params string[] devices)
		{
			// Appends rather than replaces, so lines from running simulators stay.
			File.AppendAllText("devices.txt", string.Join("\n", devices) + "\n");
			try
			{
				test();
			}
			finally
			{
				List<string> lines = new List<string>(File.ReadAllLines("devices.txt"));
				// Removes by exact match, so every copy of a test device line goes, duplicates
				// included.
				lines.RemoveAll(delegate(string l) { return Array.IndexOf(devices, l) >= 0; });
				File.WriteAllLines("devices.txt", lines.ToArray());
			}
		}

		private static Reader Create(string port)
		{
			// A null port picks the first device that has no port, as the HID reader does.
			USBDevice device = Reader.ListDevices().Find(delegate(USBDevice d) { return d.Port == port || (port == null && d.Port == null); });
			return Reader.CreateReader(device, new List<Reader>(), true);
		}

		[Fact]
		public void SerialReaderFindsTagsInTheField()
		{
			// The serial reader returns these three lines; the expected inventory shows the middle
			// one yields no id and is left out.
			File.WriteAllLines("COM6", new string[] { Epc("PAS1"), "E2003412AABB", "4142433132" });
			WithDevices(delegate
			{
				Reader reader = Create("COM6");
				try
				{
					Assert.IsType<ReaderHTWR01>(reader);
					Assert.True(reader.IsConnected);
					Assert.Equal(Version.Support.Supported, reader.FwVersionSupport);
					Assert.Equal("2.10", reader.FwVersion.ToString());
					Assert.True(reader.UpdateInventory());
					Assert.Equal(new string[] { "PAS1", "ABC12" }, reader.TagInventory.ConvertAll(delegate(TagElement t) { return t.ID; }).ToArray());

					// COM12 is listed and recognised, but above COM9, so connecting is refused.
					Reader far = Create("COM12");
					Assert.False(far.IsConnected);
					Assert.True(far.IsCorrectDevice);
					Assert.Equal("Cannot connect. Please use a COM port between COM1 and 9!", far.LastError);
				}
				finally
				{
					reader.Disconnect();
					File.Delete("COM6");
				}
			}, string.Format(SERIAL_DEVICE, 6), string.Format(SERIAL_DEVICE, 12));
		}

		[Fact]
		public void TagInTheFieldIsDetectedOnceUntilItLeaves()
		{
			File.WriteAllLines("COM7", new string[] { Epc("PAS2") });
			WithDevices(delegate
			{
				try
				{
					using (frmMain form = FormHelper.CreateForm())
					{
						ListView history = FormHelper.Get<ListView>(form, "lvwTagHistory");
						Action poll = delegate { FormHelper.Call(form, "UpdateTags"); };
						// Polls until the tag appears once; five more polls must not add it again.
						BoxSimulator.Until(delegate { return history.Items.Count == 1; }, 3000, poll);
						for (int i = 0; i < 5; i++) poll();
						Assert.Equal(1, history.Items.Count);
						Assert.Equal("Passive Reader", history.Items[0].SubItems[5].Text);

						// Empties the field. After a wait of over two seconds the tag counts as
						// gone, so its return adds a second history entry.
						File.WriteAllText("COM7", "");
						poll();
						System.Threading.Thread.Sleep(2200);
						poll();
						File.WriteAllLines("COM7", new string[] { Epc("PAS2") });
						BoxSimulator.Until(delegate { return history.Items.Count == 2; }, 3000, poll);
					}
				}
				finally
				{
					File.Delete("COM7");
				}
			}, string.Format(SERIAL_DEVICE, 7));
		}

		[Fact]
		public void HidReaderReadsTagsAndTakesItsSettings()
		{
			File.WriteAllLines("HID1", new string[] { Epc("MK2A") });
			// The HID reader prints its actions to the console, so output is captured for the
			// asserts and restored in finally.
			StringWriter device = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(device);
			WithDevices(delegate
			{
				Reader reader = Create(null);
				try
				{
					Assert.IsType<ReaderRD200>(reader);
					Assert.Equal("HID1", reader.PortName);
					Assert.Equal("1.92.0", reader.FwVersion.ToString());
					Assert.Equal(Version.Support.Supported, reader.FwVersionSupport);
					Assert.True(reader.UpdateInventory());
					Assert.Equal("MK2A", reader.TagInventory[0].ID);
					reader.DetectionBeep = true;
					reader.NotifyDetection();
					Assert.Contains("HID1: GreenLightOnLong", device.ToString());
					Assert.Contains("HID1: BeepShort", device.ToString());

					// Each setting is sent when set: AUS is printed as range CN, and power 0, 128
					// and 255 give -2, 8 and 18 dBm.
					reader.FrequencyBand = Reader.FreqBand.AUS;
					reader.ReaderPower = 0;
					reader.DetectionBeep = false;
					Assert.Contains("HID1: frequency range CN", device.ToString());
					Assert.Contains("HID1: power -2 dBm", device.ToString());
					Assert.Contains("HID1: beep False", device.ToString());
					reader.ReaderPower = 128;
					Assert.Contains("HID1: power 8 dBm", device.ToString());
					reader.ReaderPower = 255;
					Assert.Contains("HID1: power 18 dBm", device.ToString());
					reader.FrequencyBand = Reader.FreqBand.US;

					// Reading the configuration back returns the last band, power and beep values
					// set.
					Assert.True(reader.UpdateConfig());
					Assert.Equal(Reader.FreqBand.US, reader.FrequencyBand);
					Assert.Equal(255, reader.ReaderPower);
					Assert.False(reader.DetectionBeep);
				}
				finally
				{
					reader.Disconnect();
					Console.SetOut(console);
					File.Delete("HID1");
				}
				// With HID1 deleted, the listed device no longer connects.
				Assert.Equal("Could not connect to device", Create(null).LastError);
			}, HID_DEVICE);
		}

		[Fact]
		public void BinaryBoxWithoutPassingsIsRestarted()
		{
			// A binary box with no stored passings is restarted when probed, and the list then
			// holds only the resulting timing box.
			using (BoxSimulator box = new BoxSimulator(51, "--binary"))
			{
				List<Reader> readers = new List<Reader>();
				Reader reader = Reader.CreateReader(box.Device, readers, false);
				Assert.IsType<ReaderActiveTimingBox>(reader);
				Assert.True(box.Printed("command: ?RESTART"));
				Assert.Same(reader, Assert.Single(readers));
			}
		}

		[Fact]
		public void BinaryBoxWithPassingsIsResetByHand()
		{
			// Two unread passings and decoder number 777; with passings stored, the box is listed
			// as unsupported instead of being restarted.
			using (BoxSimulator box = new BoxSimulator(52, "--binary --unread 2 --decoder 777"))
			using (frmMain form = FormHelper.CreateForm())
			{
				ListView readers = FormHelper.Get<ListView>(form, "lvwReaders");
				Reader reader = (Reader)readers.Items[0].Tag;
				Assert.IsType<ReaderActiveBinary>(reader);
				Assert.Equal(2, ((ReaderActiveBinary)reader).UnreadPassings);
				Assert.Equal("777", reader.Serialnumber);
				Assert.Equal("Active Box (Timing Mode)", readers.Items[0].SubItems[2].Text);
				Assert.Equal("Unsupported", readers.Items[0].SubItems["versioninfo"].Text);

				// Shows the devices tab, selects the row and runs the selection handler directly.
				FormHelper.Get<TabControl>(form, "tctTabs").SelectedTab = FormHelper.Get<TabPage>(form, "tpgDevices");
				readers.Items[0].Selected = true;
				FormHelper.Call(form, "lvwReaders_SelectedIndexChanged", null, null);
				Assert.True(FormHelper.Get<Panel>(form, "pnlDevicesBinaryActive").Visible);
				Assert.Equal("Stored passings: 2", FormHelper.Get<Label>(form, "label13").Text);
				// The reset turns the row into a timing box.
				FormHelper.Call(form, "btnDevicesReset_Click", null, null);
				Assert.Equal("USB Timing Box", readers.Items[0].SubItems[2].Text);
			}
		}
	}
}
