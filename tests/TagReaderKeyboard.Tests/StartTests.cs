/*
 * Checks a newly created main form: settings tab selected, waiting status, default keyboard
 * example and version label, each control found by name through FormHelper.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TagReaderKeyboard.Tests
{
	public class StartTests : FormTests
	{
		[Fact]
		public void FirstStartShowsSettingsAndWaitsForReader()
		{
			// Unlike the tag list tests, the form is created with true.
			using (frmMain form = FormHelper.CreateForm(true))
			{
				Assert.Same(FormHelper.Get<TabPage>(form, "tpgSettings"), FormHelper.Get<TabControl>(form, "tctTabs").SelectedTab);
				Assert.Equal("Waiting for a tag reader device to connect...", FormHelper.Get<ToolStripStatusLabel>(form, "tslStatus").Text);
				Assert.Equal("AAA123{ENTER}", FormHelper.Get<TextBox>(form, "tbxKeyboardExample").Text);
				Assert.StartsWith("Version ", FormHelper.Get<Label>(form, "lblVersion").Text);
			}
		}
	}
}
