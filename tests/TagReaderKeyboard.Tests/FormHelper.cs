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

		/// <summary>
		/// Answers each modal dialog that opens while the action runs, and returns their texts
		/// (a message box's message, else the window's title).
		/// </summary>
		public static System.Collections.Generic.List<string> Answering(Action action, Func<System.Windows.Forms.Form, System.Windows.Forms.DialogResult> answer = null)
		{
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form dialog in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
				{
					if (!dialog.Modal || !dialog.Visible) continue;
					FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					texts.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
					dialog.DialogResult = (answer != null) ? answer(dialog) : System.Windows.Forms.DialogResult.OK;
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return texts;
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
