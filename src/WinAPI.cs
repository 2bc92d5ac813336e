using System;
using System.Runtime.InteropServices;

namespace TagReaderKeyboard
{
	public static class WinAPI
	{
		/// <summary>
		/// Passing this handle to SendMessage delivers the message to every top-level window.
		/// </summary>
		public static readonly IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern uint RegisterWindowMessage(string lpString);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
	}
}
