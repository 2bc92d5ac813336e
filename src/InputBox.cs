using System;
using System.Drawing;
using System.Windows.Forms;

namespace TagReaderKeyboard
{
	/// <summary>
	/// A small modal dialog that asks for one line of text.
	/// </summary>
	public class InputBox : Form
	{
		private Label lblPrompt;
		private TextBox tbxValue;
		private Button btnOK;
		private Button btnCancel;

		#region public InputBox(string prompt, string title, string defaultValue)
		public InputBox(string prompt, string title, string defaultValue)
		{
			lblPrompt = new Label() { Text = prompt, Location = new Point(12, 12), Size = new Size(290, 20) };
			tbxValue = new TextBox() { Text = defaultValue, Location = new Point(12, 36), Size = new Size(290, 20) };
			btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(146, 66), Size = new Size(75, 23) };
			btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(227, 66), Size = new Size(75, 23) };

			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(314, 101);
			// Enter acts as OK and Escape as Cancel; each button's DialogResult closes the modal
			// dialog without a click handler.
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { lblPrompt, tbxValue, btnOK, btnCancel });
		}
		#endregion

		#region public static string ShowInputBox(IWin32Window owner, string prompt, string title, string defaultValue)
		/// <summary>
		/// Returns the text on OK and null on Cancel.
		/// </summary>
		public static string ShowInputBox(IWin32Window owner, string prompt, string title, string defaultValue)
		{
			// The text is read inside the using block, so it is taken before the dialog is
			// disposed.
			using (InputBox box = new InputBox(prompt, title, defaultValue))
			{
				// Any close other than OK, including the title bar close box, gives null, so
				// callers cannot tell Cancel from closing.
				return (box.ShowDialog(owner) == DialogResult.OK) ? box.tbxValue.Text : null;
			}
		}
		#endregion
	}
}
