/*
 * Tests firmware from end to end. It builds images with their checksum lists, packs and reloads
 * them, and flashes them into the simulated box. It also covers the errors for refused pages, old
 * hardware and damaged files, the online download through a local server, and the update hint in
 * the main form. Image bytes follow a fixed pattern, and ChecksumLines makes the five-line list
 * that the damage test changes one line at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TagReaderKeyboard.Tests
{
	/// <summary>
	/// Derives from FormTests, so forms opened by a test are cleaned up when the test class is
	/// disposed.
	/// </summary>
	public class FirmwareTests : FormTests
	{
		/// <summary>
		/// Writes name.bin and its checksum lines name.bin.md5 for firmware fw (23 is 2.3).
		/// </summary>
		private static string MakeFirmware(string folder, string name, int size, int fw, int build)
		{
			Directory.CreateDirectory(folder);
			byte[] data = new byte[size];
			// Each byte is i*7+3 truncated to a byte, e.g. 3, 10, 17, so the data is not uniform.
			for (int i = 0; i < size; i++) data[i] = (byte)(i * 7 + 3);
			string path = Path.Combine(folder, name);
			File.WriteAllBytes(path + ".bin", data);
			File.WriteAllLines(path + ".bin.md5", ChecksumLines(data, fw, build));
			return path;
		}

		private static string[] ChecksumLines(byte[] data, int fw, int build)
		{
			// Lowercase hex without dashes, 32 characters.
			string md5 = BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "").ToLower();
			return new string[] { data.Length.ToString(), md5, Utils.SimpleSum(data).ToString(), fw.ToString(), build.ToString() };
		}

		private static Reader Probe(BoxSimulator box)
		{
			// Builds a fresh reader from what the box reports at this moment, so a second call
			// after a flash sees the new state.
			return Reader.CreateReader(box.Device, new List<Reader>(), false);
		}

		[Fact]
		public void TimingBoxTakesPackedFirmware()
		{
			string path = MakeFirmware("fw1", "box", 1000, 23, 10001);
			// Packs the image and its checksum list into one .rrfw file, which the single-argument
			// constructor then loads. The asserts check that version, size and sum survive the
			// round trip.
			new FirmwareActiveReader(path + ".bin.md5", path + ".bin").SavePacked(path + ".rrfw");
			FirmwareActiveReader fw = new FirmwareActiveReader(path + ".rrfw");
			Assert.Equal("2.3.10001", fw.Version.ToString());
			Assert.Equal(1000, fw.Size);
			Assert.Equal(Utils.SimpleSum(File.ReadAllBytes(path + ".bin")), fw.Checksum);

			using (BoxSimulator box = new BoxSimulator(41))
			{
				Reader reader = Probe(box);
				Assert.True(reader.FlashFirmware(fw), reader.LastError);
				Assert.True(box.Printed("image of 1000 bytes written"));
				// A second probe sees the box running as a timing box with a version in the
				// supported range.
				Reader again = Probe(box);
				Assert.IsType<ReaderActiveTimingBox>(again);
				Assert.Equal(Version.Support.Supported, again.FwVersionSupport);
			}
		}

		[Fact]
		public void BootLoaderBecomesTimingBox()
		{
			string path = MakeFirmware("fw2", "box", 512, 23, 10001);
			// --boot starts the simulator as a bootloader, so the first probe yields
			// ReaderActiveBoot.
			using (BoxSimulator box = new BoxSimulator(42, "--boot"))
			{
				Reader reader = Probe(box);
				Assert.IsType<ReaderActiveBoot>(reader);
				Assert.True(reader.FlashFirmware(new FirmwareActiveReader(path + ".bin.md5", path + ".bin")), reader.LastError);
				Assert.True(box.Printed("image of 512 bytes written"));
				Assert.IsType<ReaderActiveTimingBox>(Probe(box));
			}
		}

		[Fact]
		public void FailedUpdatesNameTheirCause()
		{
			// 256 bytes give one page and 257 give two, so the expected messages imply pages of
			// 256 bytes.
			string multiple = MakeFirmware("fw3", "multiple", 256, 23, 1);
			string above = MakeFirmware("fw3", "above", 257, 23, 1);
			// Three simulators run at once on distinct ports, each failing in its own way.
			using (BoxSimulator refusesFirst = new BoxSimulator(43, "--refuse-page 1"))
			using (BoxSimulator refusesSecond = new BoxSimulator(44, "--refuse-page 2"))
			using (BoxSimulator oldHardware = new BoxSimulator(45, "--hw 19"))
			{
				Reader reader = Probe(refusesFirst);
				Assert.False(reader.FlashFirmware(new FirmwareActiveReader(multiple + ".bin.md5", multiple + ".bin")));
				Assert.Equal("Error writing page 1 of 1", reader.LastError);

				reader = Probe(refusesSecond);
				Assert.False(reader.FlashFirmware(new FirmwareActiveReader(above + ".bin.md5", above + ".bin")));
				Assert.Equal("Error writing page 2 of 2", reader.LastError);

				reader = Probe(oldHardware);
				// The same image fails here with the hardware message, not a page error.
				Assert.False(reader.FlashFirmware(new FirmwareActiveReader(above + ".bin.md5", above + ".bin")));
				Assert.Equal("Hardware version not supported", reader.LastError);
			}
		}

		[Fact]
		public void DamagedFirmwareNamesTheFailedCheck()
		{
			byte[] data = File.ReadAllBytes(MakeFirmware("fw4", "box", 300, 23, 1) + ".bin");
			string[] lines = ChecksumLines(data, 23, 1);
			// Builds a reader from the given lines and the unchanged data and returns the
			// exception's message. ThrowsAny fails the test if nothing is thrown.
			Func<string[], string> load = delegate(string[] l)
			{
				return Assert.ThrowsAny<Exception>(delegate { new FirmwareActiveReader(l, data); }).Message;
			};

			// Each case breaks one line of an otherwise valid list: size, simple sum, MD5, then
			// the line count, then a non-numeric sum.
			Assert.Equal("Firmware file size incorrect", load(new string[] { "301", lines[1], lines[2], lines[3], lines[4] }));
			Assert.Equal("Firmware checksum incorrect", load(new string[] { lines[0], lines[1], "1", lines[3], lines[4] }));
			Assert.Equal("Firmware MD5 checksum incorrect", load(new string[] { lines[0], new string('0', 32), lines[2], lines[3], lines[4] }));
			Assert.Equal("MD5 checksum file invalid", load(new string[] { lines[0], lines[1] }));
			Assert.Equal("MD5 checksum file corrupt", load(new string[] { lines[0], lines[1], "x", lines[3], lines[4] }));

			// Hand-builds a deflated packed image whose 32-character device name belongs to
			// another device.
			MemoryStream packed = new MemoryStream();
			using (BinaryWriter bw = new BinaryWriter(new DeflateStream(packed, CompressionMode.Compress)))
			{
				bw.Write(Encoding.ASCII.GetBytes("otherDevice".PadRight(32)));
				bw.Write(23); bw.Write(1); bw.Write(data.Length); bw.Write((int)Utils.SimpleSum(data));
				bw.Write(MD5.Create().ComputeHash(data)); bw.Write(data);
			}
			// ToArray still works on the MemoryStream after disposing the writer has flushed and
			// closed it.
			Assert.Equal("Firmware file not made for this device", Assert.ThrowsAny<Exception>(delegate { new FirmwareActiveReader(new MemoryStream(packed.ToArray())); }).Message);
		}

		[Fact]
		public void OnlineCheckDownloadsNewFirmwareOnce()
		{
			string served = Path.GetFullPath("served");
			string local = Path.GetFullPath("fw5");
			string delivered = Path.GetFullPath("delivered");
			// Folders left by earlier runs are removed so each check starts clean.
			foreach (string folder in new string[] { served, local, delivered })
				if (Directory.Exists(folder)) Directory.Delete(folder, true);
			MakeFirmware(served, "box", 700, 24, 10002);
			Directory.CreateDirectory(local);
			Directory.CreateDirectory(delivered);
			// shipped.rrfw exists only in the delivered folder and Init copies it. kept.rrfw
			// exists in both, and the local copy stays untouched.
			File.WriteAllText(Path.Combine(delivered, "shipped.rrfw"), "shipped");
			File.WriteAllText(Path.Combine(local, "kept.rrfw"), "kept");
			File.WriteAllText(Path.Combine(delivered, "kept.rrfw"), "shipped");
			// Points the online check at the test server started below on port 18123.
			frmMain.OpenSettingsRegistryKey().SetValue("FirmwareUrl", "http://127.0.0.1:18123/download.php");

			VersionManager manager = new VersionManager(local, delivered);
			manager.Init();
			Assert.Equal("shipped", File.ReadAllText(Path.Combine(local, "shipped.rrfw")));
			Assert.Equal("kept", File.ReadAllText(Path.Combine(local, "kept.rrfw")));

			bool finished = false;
			manager.OnlineCheckFinished += delegate { finished = true; };
			Action check = delegate
			{
				finished = false;
				manager.CheckLatestOnlineVersion();
				// DoEvents runs between polls so that window messages are processed while waiting
				// for OnlineCheckFinished.
				BoxSimulator.Until(delegate { return finished; }, 10000, delegate { Application.DoEvents(); });
			};

			Process server = StartServer(served);
			try
			{
				// First check: the offered 2.4.10002 is downloaded as a packed file under local
				// and becomes the latest version.
				check();
				Assert.Equal("2.4.10002", manager.FirmwareDownloadVersion.ToString());
				Assert.Equal(Path.Combine(local, "ActiveBox FW 2.4.10002.rrfw"), manager.FirmwareDownloadFilename);
				Assert.Equal(700, new FirmwareActiveReader(manager.FirmwareDownloadFilename).Size);
				Assert.Equal("2.4.10002", manager.FirmwareLatestVersion.ToString());
				Assert.Equal(manager.FirmwareDownloadFilename, manager.FirmwareLatestFilename);

				// Second check: the version is still reported, but no file is downloaded again.
				check();
				Assert.NotNull(manager.FirmwareDownloadVersion);
				Assert.Null(manager.FirmwareDownloadFilename);

				string[] lines = File.ReadAllLines(Path.Combine(served, "box.bin.md5"));
				// The served sum and build change, so the offer of 2.4.10003 fails its checksum
				// and no file is written.
				lines[2] = "1"; lines[4] = "10003";
				File.WriteAllLines(Path.Combine(served, "box.bin.md5"), lines);
				check();
				Assert.Null(manager.FirmwareDownloadFilename);
				Assert.False(File.Exists(Path.Combine(local, "ActiveBox FW 2.4.10003.rrfw")));
			}
			finally
			{
				server.Kill();
				server.WaitForExit(2000);
			}
			// With the server stopped, the check finishes with no download version.
			check();
			Assert.Null(manager.FirmwareDownloadVersion);
		}

		[Fact]
		public void OlderBoxShowsUpdateAvailable()
		{
			// The private default folder is read by reflection so the form finds the packed
			// firmware when it starts.
			string firmwarePath = (string)typeof(frmMain).GetField("DEFAULT_FIRMWARE_PATH", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			string path = MakeFirmware(firmwarePath, "newer", 300, 23, 1);
			new FirmwareActiveReader(path + ".bin.md5", path + ".bin").SavePacked(path + ".rrfw");
			try
			{
				using (BoxSimulator box = new BoxSimulator(46))
				using (frmMain form = FormHelper.CreateForm())
				{
					ListView readers = FormHelper.Get<ListView>(form, "lvwReaders");
					// The only row is the simulated box; this text shows the packed 2.3.1 image
					// counts as newer than the box.
					Assert.Equal("Update available!", readers.Items[0].SubItems["versioninfo"].Text);
				}
			}
			finally
			{
				// Deleted even when an assert fails, since the folder is shared.
				File.Delete(path + ".rrfw");
			}
		}

		private static Process StartServer(string folder)
		{
			string script = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(BoxSimulator).Assembly.Location), "../../../../../stubs/firmware_server.py"));
			ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("-u \"{0}\" --port 18123 --folder \"{1}\"", script, folder));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			Process server = Process.Start(info);
			// Blocks until the server prints its first line, so requests sent afterwards find it
			// started.
			server.StandardOutput.ReadLine();
			return server;
		}
	}
}
