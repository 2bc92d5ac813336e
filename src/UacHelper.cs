using System.Security.Principal;

namespace TagReaderKeyboard
{
	public static class UacHelper
	{
		/// <summary>
		/// True when the process runs with the rights of an administrator.
		/// </summary>
		public static bool IsProcessElevated
		{
			get
			{
				try
				{
					return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
				}
				catch
				{
					return false;
				}
			}
		}
	}
}
