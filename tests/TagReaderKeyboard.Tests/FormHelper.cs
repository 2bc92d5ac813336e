using System;
using System.Reflection;
using Microsoft.Win32;

namespace TagReaderKeyboard.Tests
{
	/// <summary>
	/// Creates the main form as Program does, on a registry prepared as Windows has it, with the
	/// online check off. Dialogs are never opened.
	/// </summary>
	public static class FormHelper
	{
		public static readonly System.Collections.Generic.List<frmMain> Forms = new System.Collections.Generic.List<frmMain>();

		public static frmMain CreateForm(bool firstRun = false)
		{
			Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();
			RegistryKey key = frmMain.OpenSettingsRegistryKey();
			foreach (string name in key.GetValueNames())
				key.DeleteValue(name);
			key.SetValue("GeneralOnlineVersionCheck", false);
			if (!firstRun)
				key.SetValue("GeneralRunAsAdmin", false);
			frmMain form = new frmMain();
			Forms.Add(form);
			return form;
		}

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		public static object Call(object target, string method, params object[] args)
		{
			try
			{
				return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}
	}

	/// <summary>
	/// Runs the finalizers of what a test's forms left (tray icons and their balloons) while the
	/// display is still there; at the runner's exit they would crash it.
	/// </summary>
	public abstract class FormTests : IDisposable
	{
		public void Dispose()
		{
			foreach (frmMain form in FormHelper.Forms)
				FormHelper.Get<System.Windows.Forms.NotifyIcon>(form, "ntiNotify").Visible = false;
			FormHelper.Forms.Clear();
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}
}
