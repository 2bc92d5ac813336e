using System;
using System.Runtime.InteropServices;

namespace TagReaderKeyboard
{
	/// <summary>
	/// Asks Windows to send WM_DEVICECHANGE to a window when a USB device arrives or leaves.
	/// </summary>
	public static class UsbNotification
	{
		private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
		private const int DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 4;
		private static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

		[StructLayout(LayoutKind.Sequential)]
		private struct DevBroadcastDeviceinterface
		{
			internal int Size;
			internal int DeviceType;
			internal int Reserved;
			internal Guid ClassGuid;
			/// <summary>
			/// Only the first character slot of the variable-length device name field is declared
			/// here.
			/// </summary>
			internal short Name;
		}

		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, IntPtr notificationFilter, int flags);

		#region public static IntPtr RegisterUsbDeviceNotification(IntPtr windowHandle)
		public static IntPtr RegisterUsbDeviceNotification(IntPtr windowHandle)
		{
			DevBroadcastDeviceinterface dbi = new DevBroadcastDeviceinterface();
			dbi.DeviceType = DBT_DEVTYP_DEVICEINTERFACE;
			dbi.ClassGuid = GUID_DEVINTERFACE_USB_DEVICE;
			// Windows reads the filter through Size, so it must hold the full marshalled struct
			// size.
			dbi.Size = Marshal.SizeOf(dbi);
			IntPtr buffer = Marshal.AllocHGlobal(dbi.Size);
			try
			{
				Marshal.StructureToPtr(dbi, buffer, true);
				return RegisterDeviceNotification(windowHandle, buffer, DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);
			}
			finally
			{
				// The filter is only read during the call, so it is freed whatever the result; a
				// zero handle means registration failed.
				Marshal.FreeHGlobal(buffer);
			}
		}
		#endregion
	}
}
