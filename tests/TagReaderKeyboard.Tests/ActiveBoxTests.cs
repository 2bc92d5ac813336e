using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TagReaderKeyboard.Tests
{
	/// <summary>
	/// Each test starts a simulated Active Box on its own COM number, so simulators never share a
	/// port.
	/// </summary>
	public class ActiveBoxTests : FormTests
	{
		/// <summary>
		/// Reaches the protected parsing state of a Timing Box.
		/// </summary>
		private class InspectedTimingBox : ReaderActiveTimingBox
		{
			/// <summary>
			/// Appends as if the text came from the port, so line parsing can be driven without
			/// serial timing.
			/// </summary>
			public void Receive(string text) { m_ReceiveBuffer += text; }
			public string Pending { get { return m_ReceiveBuffer; } }
			public DateTime DeviceTime { get { return m_DeviceTime; } }
		}

		[Fact]
		public void EachBoxIsClaimedByItsType()
		{
			// Each option becomes one box on port 21 plus its index, so "--held" is the eighth
			// box, on COM28.
			string[] options = new string[] { "--name USBTimingBox", "--name ManagementBox", "--name CTExtension", "--fw 31", "--fw 21", "--name FooBox", "--boot", "--held" };
			List<BoxSimulator> boxes = new List<BoxSimulator>();
			try
			{
				for (int i = 0; i < options.Length; i++)
					boxes.Add(new BoxSimulator(21 + i, options[i]));
				List<Reader> readers = new List<Reader>();
				Reader[] found = new Reader[options.Length];
				for (int i = 0; i < options.Length; i++)
					found[i] = Reader.CreateReader(boxes[i].Device, readers, false);

				Assert.IsType<ReaderActiveTimingBox>(found[0]);
				Assert.Equal("USB Timing Box", found[0].Name);
				Assert.Equal("2.2.9967", found[0].FwVersion.ToString());
				Assert.Equal(Version.Support.Supported, found[0].FwVersionSupport);
				Assert.Equal("Management Box", found[1].Name);
				Assert.Equal("CT Management Box", found[2].Name);
				Assert.Equal(Version.Support.TooNew, found[3].FwVersionSupport);
				Assert.Equal(Version.Support.TooOld, found[4].FwVersionSupport);
				Assert.IsType<ReaderActiveUnsupported>(found[5]);
				Assert.Equal("FooBox", found[5].Name);
				Assert.Equal("Active Box Bootloader", found[6].Name);
				Assert.Equal("Serial Port", found[7].Name);
				Assert.Equal("COM28 already in use by another application", found[7].LastError);
				// Probing alone leaves every reader disconnected, including the supported ones.
				Assert.All(found, delegate(Reader r) { Assert.False(r.IsConnected); });
			}
			finally
			{
				foreach (BoxSimulator box in boxes) box.Dispose();
			}
		}

		[Fact]
		public void ConnectButtonAndAutoConnect()
		{
			using (BoxSimulator box = new BoxSimulator(31))
			using (frmMain form = FormHelper.CreateForm())
			{
				ListView readers = FormHelper.Get<ListView>(form, "lvwReaders");
				ToolStripButton autoConnect = FormHelper.Get<ToolStripButton>(form, "tsbReaderAutoConnect");
				ToolStripStatusLabel status = FormHelper.Get<ToolStripStatusLabel>(form, "tslStatus");
				Assert.Equal("Connected", readers.Items[0].SubItems["status"].Text);
				Assert.Equal("Supported", readers.Items[0].SubItems["versioninfo"].Text);
				FormHelper.Get<TabControl>(form, "tctTabs").SelectedTab = FormHelper.Get<TabPage>(form, "tpgDevices");
				readers.Items[0].Selected = true;
				FormHelper.Call(form, "lvwReaders_SelectedIndexChanged", null, null);

				// The first click disconnects and clears auto-connect, so the following timer tick
				// must not reconnect.
				FormHelper.Call(form, "tsbDeviceConnect_Click", null, null);
				FormHelper.Call(form, "tmrAutoConnect_Tick", null, null);
				Assert.False(autoConnect.Checked);
				Assert.Equal("Disconnected", readers.Items[0].SubItems["status"].Text);
				Assert.Equal("Ready.", status.Text);

				FormHelper.Call(form, "tsbDeviceConnect_Click", null, null);
				Assert.True(autoConnect.Checked);
				Assert.Equal("Connected", readers.Items[0].SubItems["status"].Text);
				Assert.Equal("Connected to USB Timing Box (COM31).", status.Text);
			}
		}

		[Fact]
		public void PassingsBecomeDetections()
		{
			using (BoxSimulator box = new BoxSimulator(32))
			using (frmMain form = FormHelper.CreateForm())
			{
				ListView history = FormHelper.Get<ListView>(form, "lvwTagHistory");
				ListView inventory = FormHelper.Get<ListView>(form, "lvwTagInventory");
				ToolStripLabel count = FormHelper.Get<ToolStripLabel>(form, "tslTagHistoryCount");
				Action poll = delegate { FormHelper.Call(form, "UpdateTags"); };

				// A 2.20 V battery is reported as LOW and the row is coloured orange.
				box.Pass("AAA123 2v20 21");
				BoxSimulator.Until(delegate { return history.Items.Count == 1; }, 3000, poll);
				Assert.Equal("AAA123", history.Items[0].SubItems[2].Text);
				Assert.Equal("LOW (2.20 V)", history.Items[0].SubItems["battery"].Text);
				Assert.Equal(Color.Orange, history.Items[0].BackColor);
				Assert.Equal("USB Timing Box", history.Items[0].SubItems[5].Text);
				Assert.Equal("AAA123", inventory.Items[0].Name);

				// The repeated AAA123 adds no row, so these two passes give only one more
				// detection.
				box.Pass("AAA123 2v73 21");
				box.Pass("BBB7 2v73 21");
				BoxSimulator.Until(delegate { return history.Items.Count == 2; }, 3000, poll);
				Assert.Equal("2 detections / 2 tags", count.Text);
				Assert.Equal("2.73 V", history.Items[0].SubItems["battery"].Text);

				// Waiting 2.2 s lets the repeat window run out, so the same tag counts as a new
				// detection.
				System.Threading.Thread.Sleep(2200);
				poll();
				box.Pass("AAA123 2v73 21");
				BoxSimulator.Until(delegate { return history.Items.Count == 3; }, 3000, poll);
				Assert.Equal("3 detections / 2 tags", count.Text);
				Assert.Equal("AAA123", inventory.Items[0].Name);
			}
		}

		[Fact]
		public void TimingBoxSettingsReachTheBox()
		{
			using (BoxSimulator box = new BoxSimulator(33, "--decoder 4711"))
			{
				List<Reader> readers = new List<Reader>();
				Reader reader = Reader.CreateReader(box.Device, readers, true);
				try
				{
					Assert.True(reader.UpdateSettings());
					reader.AutoShutdown = true;
					// Power goes to the box as a percentage of 255: 178 / 255 ≈ 0.698, sent as
					// POWER=70.
					reader.ReaderPower = 178;
					reader.DetectionBeep = false;
					// Waits for the last setting sent; the earlier commands are checked only
					// afterwards.
					box.WaitFor("command: BEEP=0");
					Assert.True(box.Printed("command: SCAN"));
					Assert.True(box.Printed("command: AUTOSHUTDOWN=1"));
					Assert.True(box.Printed("command: POWER=70"));

					reader.UpdateConfig();
					// The serial number is the decoder id with an "A" prefix: decoder 4711 reads
					// back as "A4711".
					BoxSimulator.Until(delegate { reader.UpdateInventory(); return reader.Serialnumber == "A4711" && reader.ReaderPower == 178; });
				}
				finally
				{
					reader.Disconnect();
				}
			}
		}

		[Fact]
		public void ManagementBoxDumpsStoredPassings()
		{
			using (BoxSimulator box = new BoxSimulator(34, "--name ManagementBox"))
			{
				box.Pass("MB1");
				box.Pass("MB2");
				// Both passings are stored before connecting, so they can only arrive through the
				// dump command.
				box.WaitFor("stored: pass id=MB2");
				Reader reader = Reader.CreateReader(box.Device, new List<Reader>(), true);
				try
				{
					Assert.True(reader.UpdateSettings());
					List<string> ids = new List<string>();
					BoxSimulator.Until(delegate { reader.UpdateInventory(); foreach (TagElement t in reader.TagInventory) ids.Add(t.ID); return ids.Count == 2; });
					Assert.Equal(new string[] { "MB1", "MB2" }, ids.ToArray());
					Assert.True(box.Printed("command: DUMPPASSINGS=1"));
				}
				finally
				{
					reader.Disconnect();
				}
			}
		}

		[Fact]
		public void PassingLinesAndConfigAreParsed()
		{
			using (BoxSimulator box = new BoxSimulator(35))
			{
				InspectedTimingBox reader = new InspectedTimingBox();
				reader.PortName = box.Port;
				Assert.True(reader.Connect());
				try
				{
					// The second line has no newline yet, so it must stay in the buffer and not
					// become a tag.
					reader.Receive("pass id=AAA123 #1 512 3~ -60db -5c 2v73 loop1\npass id=BB");
					Assert.True(reader.UpdateInventory());
					TagElement tag = reader.TagInventory[0];
					Assert.Equal("AAA123", tag.ID);
					Assert.Equal("2.73 V", tag.BatteryInfo);
					Assert.Equal("-5 °C", tag.TemperatureInfo);
					Assert.Equal(reader.DeviceTime.AddSeconds(2), tag.DetectionTime);
					Assert.Equal("pass id=BB", reader.Pending);

					// This text completes the pending "pass id=BB" into BBB7; power=20% reads back
					// as 20 × 255 / 100 = 51.
					reader.Receive("B7 #2 256 1~ -60db 21c 3v05 loop1\nconfig decoderid=99 USBTimingBox in timing power=20% channel=1 loopid=1\n");
					Assert.True(reader.UpdateInventory());
					Assert.Equal("BBB7", reader.TagInventory[0].ID);
					Assert.Equal("3.05 V", reader.TagInventory[0].BatteryInfo);
					Assert.Equal("A99", reader.Serialnumber);
					Assert.Equal(51, reader.ReaderPower);
				}
				finally
				{
					reader.Disconnect();
				}
			}
		}
	}
}
