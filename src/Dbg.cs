using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TagReaderKeyboard
{
	/// <summary>
	/// Debug log: one line a message, written to a file in the program's data folder.
	/// </summary>
	public static class Dbg
	{
		/// <summary>
		/// The log-level combo leaves out 1: index 0 is Disabled, index n is level n + 1.
		/// </summary>
		public enum Level
		{
			Disabled = 0,
			Error = 2,
			Warning = 3,
			Info = 4,
			Detail = 5
		}

		private static object m_Lock = new object();

		public static Level LogLevel = Level.Info;

		public static string LogFile = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine(Application.CompanyName, Application.ProductName)), Application.ProductName + ".log");

		public static long LogSize
		{
			get
			{
				return File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
			}
		}

		#region public static void Init()
		/// <summary>
		/// Reads back the log level that frmMain.SaveSettings stores.
		/// </summary>
		public static void Init()
		{
			try
			{
				RegistryKey key = frmMain.OpenSettingsRegistryKey(false);
				if (key != null)
				{
					LogLevel = (Level)Convert.ToInt32(key.GetValue("LogLevel", (int)LogLevel));
				}
				Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
			}
			catch { }
		}
		#endregion

		#region public static bool Log(Level level, object sender, string message)
		public static bool Log(Level level, object sender, string message)
		{
			return Log(level, sender, message, null);
		}
		#endregion
		#region public static bool Log(Level level, object sender, string message, Exception exception)
		/// <summary>
		/// Always returns false, so a failing caller can return its result directly.
		/// </summary>
		public static bool Log(Level level, object sender, string message, Exception exception)
		{
			if (level == Level.Disabled || LogLevel == Level.Disabled || level > LogLevel)
				return false;

			string line = String.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}\t{3}", DateTime.Now, level, (sender != null) ? sender.ToString() : "", message);
			if (exception != null)
				line += " (" + exception.GetType().Name + ": " + exception.Message + ")";
			try
			{
				lock (m_Lock)
				{
					File.AppendAllText(LogFile, line + Environment.NewLine);
				}
			}
			catch { }
			return false;
		}
		#endregion
	}
}
