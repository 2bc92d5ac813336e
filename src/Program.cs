using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TagReaderKeyboard
{
	static class Program
	{
		/// <summary>
		/// Only one copy runs: a second start brings the running one to the front and ends.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Dbg.Init();

			MutexHandler mutex;
			try
			{
				mutex = new MutexHandler();
			}
			catch (TimeoutException)
			{
				frmMain.ActivateRunningApplication();
				return;
			}

			// The copy started as administrator must be able to take the mutex.
			if (RunAsAdmin() && !UacHelper.IsProcessElevated)
			{
				mutex.Dispose();
				try
				{
					ProcessStartInfo info = new ProcessStartInfo(Application.ExecutablePath);
					info.UseShellExecute = true;
					info.Verb = "runas";
					Process.Start(info);
				}
				catch (Exception ex)
				{
					Dbg.Log(Dbg.Level.Error, null, "Could not start as administrator", ex);
				}
				return;
			}

			try
			{
				Application.Run(new frmMain());
			}
			finally
			{
				mutex.Dispose();
			}
		}

		private static bool RunAsAdmin()
		{
			try
			{
				RegistryKey key = frmMain.OpenSettingsRegistryKey(false);
				return key != null && Convert.ToBoolean(key.GetValue("GeneralRunAsAdmin", false));
			}
			catch
			{
				return false;
			}
		}
	}
}
