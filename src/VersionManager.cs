/*
 * Keeps track of the newest packed firmware file in a local folder and fetches newer firmware from
 * a download service. Init copies delivered files into the firmware folder, and
 * CheckLatestOfflineVersion scans that folder's headers. CheckLatestOnlineVersion starts a chain
 * of asynchronous WebClient calls: the checksum text first, then the payload if it is needed. The
 * checksum lines are kept in m_FirmwareDownloadMd5 between the two completions. Each path through
 * the chain ends by raising OnlineCheckFinished, with NewFirmwareDownloaded raised first when a
 * file was saved.
 */
using System;
using System.Windows.Forms;
using System.IO;
using rractiveLib;
using System.Net;
using Microsoft.Win32;

namespace TagReaderKeyboard
{
	public class VersionManager
	{
		/// <summary>
		/// Newest version found offline or downloaded, with the path of its packed file; null until
		/// a check finds one.
		/// </summary>
		protected Version m_FirmwareLatestVersion;
		public Version FirmwareLatestVersion { get { return m_FirmwareLatestVersion; } }
		protected string m_FirmwareLatestFilename;
		public string FirmwareLatestFilename { get { return m_FirmwareLatestFilename; } }

		/// <summary>
		/// The version comes from the checksum text during an online check; the filename is left
		/// null when no payload is saved.
		/// </summary>
		protected Version m_FirmwareDownloadVersion;
		public Version FirmwareDownloadVersion { get { return m_FirmwareDownloadVersion; } }
		protected string m_FirmwareDownloadFilename;
		public string FirmwareDownloadFilename { get { return m_FirmwareDownloadFilename; } }

		protected string m_FirmwarePath;
		protected string m_DeliveredPath;

		protected WebClient m_WebClient;
		/// <summary>
		/// Checksum lines from the first download, reused to check the payload from the second.
		/// </summary>
		protected string[] m_FirmwareDownloadMd5;
		protected string URL_MD5 = "https://data.pelvanor.com/interface/activesystem/firmware/download.php?data=checksum";
		protected string URL_BIN = "https://data.pelvanor.com/interface/activesystem/firmware/download.php?data=payload";

		public event EventHandler OnlineCheckFinished;
		public event EventHandler NewFirmwareDownloaded;

		#region public VersionManager(string firmwarePath, string deliveredPath)
		public VersionManager(string firmwarePath, string deliveredPath)
		{
			m_FirmwarePath = firmwarePath;
			m_DeliveredPath = deliveredPath;

			// A FirmwareUrl value under the settings key, the address of download.php, takes the
			// place of the one in both URLs.
			RegistryKey key = frmMain.OpenSettingsRegistryKey(false);
			string url = (key != null) ? key.GetValue("FirmwareUrl") as string : null;
			if (!String.IsNullOrEmpty(url))
			{
				URL_MD5 = url + "?data=checksum";
				URL_BIN = url + "?data=payload";
			}

			// The handlers are wired once here, and each check reuses the same client.
			m_WebClient = new WebClient();
			m_WebClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(m_WebClient_DownloadStringCompleted);
			m_WebClient.DownloadDataCompleted += new DownloadDataCompletedEventHandler(m_WebClient_DownloadDataCompleted);
		}
		#endregion

		#region public void Init()
		public void Init()
		{
			try
			{
				// Copy does not overwrite, so files already in the firmware folder are kept;
				// errors on single files and on the folder are ignored.
				foreach (string sourceFile in Directory.GetFiles(m_DeliveredPath, "*"))
				{
					try
					{
						string targetFile = Path.Combine(m_FirmwarePath, Path.GetFileName(sourceFile));
						File.Copy(sourceFile, targetFile, false);
					}
					catch { }
				}
			}
			catch { }
		}
		#endregion
		#region public void CheckLatestOfflineVersion()
		public void CheckLatestOfflineVersion()
		{
			try
			{
				// Matches the .rrfw extension taken from DEFAULT_FILENAME and reads only each
				// file's header. Files that fail to read or belong to another device are skipped.
				foreach (string fn in Directory.GetFiles(m_FirmwarePath, "*" + Path.GetExtension(FirmwareActiveReader.DEFAULT_FILENAME)))
				{
					try
					{
						string deviceName;
						Version version;
						int fileSize;
						FirmwareActiveReader.GetVersion(File.OpenRead(fn), out deviceName, out version, out fileSize);
						if (deviceName == FirmwareActiveReader.DEVICE_NAME)
						{
							// With >=, a later file of equal version replaces an earlier one, so
							// the choice among equal versions follows enumeration order.
							if ((m_FirmwareLatestVersion == null) || (version >= m_FirmwareLatestVersion))
							{
								m_FirmwareLatestVersion = version;
								m_FirmwareLatestFilename = fn;
							}
						}
					}
					catch { }
				}
			}
			catch { }
		}
		#endregion
		#region public void CheckLatestOnlineVersion()
		public void CheckLatestOnlineVersion()
		{
			try
			{
				// Cleared first so values from an earlier check do not carry over. If the request
				// cannot start, the check finishes at once.
				m_FirmwareDownloadVersion = null;
				m_FirmwareDownloadFilename = null;
				m_WebClient.DownloadStringAsync(new Uri(this.URL_MD5));
			}
			catch
			{
				this.OnOnlineCheckFinished();
			}
		}
		#endregion

		#region public string GenerateFilename(Version version)
		public string GenerateFilename(Version version)
		{
			return FirmwareActiveReader.DEFAULT_FILENAME.Replace("%VERSION%", version.ToString());
		}
		#endregion

		#region protected void OnOnlineCheckFinished()
		protected void OnOnlineCheckFinished()
		{
			if (this.OnlineCheckFinished != null)
			{
				this.OnlineCheckFinished(this, new EventArgs());
			}
		}
		#endregion
		#region protected void m_WebClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		protected void m_WebClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			try
			{
				// Each failure is turned into an exception so that the catch raises
				// OnlineCheckFinished.
				if (e.Cancelled || (e.Error != null) || string.IsNullOrEmpty(e.Result)) { throw new Exception(); }

				m_FirmwareDownloadMd5 = e.Result.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

				//Get online firmware version
				string dName, dNameNow;
				Version v = null;
				int fsize, fsizeNow = 0;
				// Throws, and so ends the check, if the text has fewer than five lines or its
				// numbers do not parse.
				FirmwareActiveReader.GetVersion(m_FirmwareDownloadMd5, out dName, out m_FirmwareDownloadVersion, out fsize);

				//Get offline firmware version
				string filename = Path.Combine(m_FirmwarePath, this.GenerateFilename(m_FirmwareDownloadVersion));
				try
				{
					if (File.Exists(filename))
					{
						FirmwareActiveReader.GetVersion(File.OpenRead(filename), out dNameNow, out v, out fsizeNow);
					}
				}
				catch { }

				//Download latest firmware
				if (fsize != fsizeNow)
				{
					m_WebClient.DownloadDataAsync(new Uri(this.URL_BIN));
				}
				else
				{
					this.OnOnlineCheckFinished();
				}
			}
			catch
			{
				this.OnOnlineCheckFinished();
			}
		}
		#endregion
		#region protected void m_WebClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
		protected void m_WebClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
		{
			try
			{
				if (e.Cancelled || (e.Error != null) || (e.Result == null)) { throw new Exception(); }

				m_FirmwareDownloadFilename = Path.Combine(m_FirmwarePath, this.GenerateFilename(m_FirmwareDownloadVersion));
				// The constructor checks size, simple sum and MD5 against the saved lines and
				// throws on a mismatch, so a bad payload is never saved.
				FirmwareActiveReader fw = new FirmwareActiveReader(m_FirmwareDownloadMd5, e.Result);
				fw.SavePacked(m_FirmwareDownloadFilename);

				// Strictly greater here, so downloading a version already known leaves the latest
				// filename unchanged.
				if ((m_FirmwareLatestVersion == null) || (m_FirmwareDownloadVersion > m_FirmwareLatestVersion))
				{
					m_FirmwareLatestVersion = m_FirmwareDownloadVersion;
					m_FirmwareLatestFilename = m_FirmwareDownloadFilename;
				}

				if (this.NewFirmwareDownloaded != null)
				{
					this.NewFirmwareDownloaded(this, new EventArgs());
				}

				this.OnOnlineCheckFinished();
			}
			catch
			{
				// Nothing was saved, so no file is reported as downloaded.
				m_FirmwareDownloadFilename = null;
				this.OnOnlineCheckFinished();
			}
		}
		#endregion
	}
}
