/*
 * Tests the main form's settings. It checks how the keyboard parts, prefix and separator build the
 * typed text, and pausing the keyboard from the tray and the status bar. It also checks that saved
 * settings come back in a new form, the autostart entry, and clearing the debug log. Private
 * controls and handlers are reached through FormHelper's reflection helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TagReaderKeyboard.Tests
{
	public class SettingsTests : FormTests
	{
		/// <summary>
		/// Returns the keyboard part list after making the settings tab current.
		/// </summary>
		private static ListView KeyboardParts(frmMain form)
		{
			// Mono keeps the selection only for a list on the visible tab.
			FormHelper.Get<TabControl>(form, "tctTabs").SelectedTab = FormHelper.Get<TabPage>(form, "tpgSettings");
			return FormHelper.Get<ListView>(form, "lvwKeyboardParts");
		}

		[Fact]
		public void KeyboardPartsMakeTheTypedText()
		{
			using (frmMain form = FormHelper.CreateForm())
			{
				ListView parts = KeyboardParts(form);
				TextBox example = FormHelper.Get<TextBox>(form, "tbxKeyboardExample");
				parts.Items["StartNumber"].Checked = true;
				// Checking StartNumber adds it after the tag id, joined by the default tab.
				Assert.Equal("AAA123{TAB}100{ENTER}", example.Text);
				parts.Items["StartNumber"].Selected = true;
				// Moving it up puts the number first. Prefix index 3 and separator index 4 give a
				// leading space and a semicolon.
				FormHelper.Call(form, "tsbKeyboardPartsMove_Click", FormHelper.Get<ToolStripButton>(form, "tsbKeyboardPartsUp"), null);
				FormHelper.Get<ComboBox>(form, "cbxKeyboardPrefix").SelectedIndex = 3;
				FormHelper.Get<ComboBox>(form, "cbxKeyboardSeparator").SelectedIndex = 4;
				Assert.Equal(" 100;AAA123{ENTER}", example.Text);

				TagElement unnumbered = new TagElement(new ReaderActiveTimingBox(), "AAA1");
				// A tag without a start number keeps the prefix and separator around an empty
				// number.
				Assert.Equal(" ;AAA1{ENTER}", FormHelper.Call(form, "GenerateTagKeys", unnumbered));

				// With no part checked, the example shows the disabled text instead of keys.
				foreach (ListViewItem item in parts.Items) item.Checked = false;
				Assert.Equal("<Keyboard emulation disabled>", example.Text);
			}
		}

		[Fact]
		public void KeyboardPausesFromTrayAndStatus()
		{
			using (frmMain form = FormHelper.CreateForm())
			{
				ToolStripStatusLabel keyboard = FormHelper.Get<ToolStripStatusLabel>(form, "tslStatusKeyboard");
				// The start-delay tick turns the keyboard on. The tray item and a double-click on
				// the status label then switch it.
				FormHelper.Call(form, "tmrStartDelay_Tick", null, null);
				Assert.Equal("Keyboard active", keyboard.Text);
				FormHelper.Get<ToolStripMenuItem>(form, "tmiTrayPauseKeyboard").Checked = true;
				Assert.Equal("Keyboard inactive", keyboard.Text);
				Assert.Equal("Keyboard emulation paused.", FormHelper.Get<NotifyIcon>(form, "ntiNotify").BalloonTipText);
				FormHelper.Call(form, "tslStatusKeyboard_DoubleClick", null, null);
				Assert.Equal("Keyboard active", keyboard.Text);
			}
		}

		[Fact]
		public void SettingsComeBackAtTheNextStart()
		{
			// Read by reflection to find the Run value that autostart writes.
			string appName = (string)typeof(frmMain).GetField("REGISTRY_APP_NAME", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
			using (frmMain form = FormHelper.CreateForm())
			{
				ListView parts = KeyboardParts(form);
				parts.Items["BatteryInfo"].Checked = true;
				parts.Items["BatteryInfo"].Selected = true;
				FormHelper.Call(form, "tsbKeyboardPartsMove_Click", FormHelper.Get<ToolStripButton>(form, "tsbKeyboardPartsUp"), null);
				FormHelper.Get<ComboBox>(form, "cbxDebugLogLevel").SelectedIndex = 4;
				FormHelper.Get<CheckBox>(form, "chkTagBeep").Checked = false;
				FormHelper.Get<CheckBox>(form, "chkGeneralRunMinimized").Checked = true;
				FormHelper.Get<CheckBox>(form, "chkGeneralRunWithWindows").Checked = true;
				// Ticking autostart writes the executable path under Run at once, before any save.
				Assert.Equal(Application.ExecutablePath, run.GetValue(appName));

				FormHelper.Call(form, "SaveSettings");
			}

			// Setting Info first shows that Init reads the saved level, index 4, back as Detail.
			Dbg.LogLevel = Dbg.Level.Info;
			Dbg.Init();
			Assert.Equal(Dbg.Level.Detail, Dbg.LogLevel);
			// Made directly rather than through CreateForm, which would wipe the saved values. Run
			// minimized leaves it hidden.
			using (frmMain form = new frmMain())
			{
				FormHelper.Forms.Add(form);
				Assert.False(form.Visible);
				// The checked battery part comes back in its saved place after the id.
				Assert.Equal("AAA123{TAB}2.73 V{ENTER}", FormHelper.Get<TextBox>(form, "tbxKeyboardExample").Text);
				Assert.Equal(4, FormHelper.Get<ComboBox>(form, "cbxDebugLogLevel").SelectedIndex);
				Assert.False(FormHelper.Get<CheckBox>(form, "chkTagBeep").Checked);

				FormHelper.Get<CheckBox>(form, "chkGeneralRunWithWindows").Checked = false;
				// Unticking autostart removes the Run value at once.
				Assert.Null(run.GetValue(appName));

				// Answering No to the exit question leaves the form not closing.
				List<string> said = FormHelper.Answering(delegate { FormHelper.Call(form, "tmiTrayExit_Click", null, null); }, delegate { return DialogResult.No; });
				Assert.Equal("You are going to terminate TagReaderKeyboard.\n\nAre you sure?", said[0]);
				Assert.False((bool)FormHelper.Get<object>(form, "m_Closing"));
			}
			Dbg.LogLevel = Dbg.Level.Info;
		}

		[Fact]
		public void DebugLogShowsItsSizeAndClears()
		{
			using (frmMain form = FormHelper.CreateForm())
			{
				Label size = FormHelper.Get<Label>(form, "lblDebugLog");
				Dbg.Log(Dbg.Level.Error, null, "test entry");
				// Refreshes the size label; the expected text uses the same size formatting.
				FormHelper.Call(form, "LogFileUpdated");
				Assert.Equal("Current log: " + Utils.FileSizeToString(new FileInfo(Dbg.LogFile).Length, "0"), size.Text);
				FormHelper.Call(form, "llbDebugLogClear_LinkClicked", null, null);
				// Clearing deletes the log file itself, and the label then reads N/A.
				Assert.False(File.Exists(Dbg.LogFile));
				Assert.Equal("Current log: N/A", size.Text);
			}
		}
	}
}
