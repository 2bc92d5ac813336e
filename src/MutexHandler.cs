using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace TagReaderKeyboard
{
	/// <summary>
	/// Holds a machine-wide named mutex so that only one copy of the program runs. Dispose releases
	/// it only if this instance owns it, and closes its handle.
	/// </summary>
	public class MutexHandler : IDisposable
	{
		protected Mutex m_Mutex;
		protected bool m_HasHandle;

		#region public MutexHandler(int waitTimeout = 500)
		public MutexHandler(int waitTimeout = 500)
		{
			// The name comes from the assembly's GuidAttribute. The Global\ prefix makes it
			// visible across sessions, and the Everyone rule lets any user open it.
			string appGuid = ((GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), false).GetValue(0)).Value.ToString();
			string mutexId = string.Format("Global\\{{{0}}}", appGuid);
			bool createdNew;
			MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
			MutexSecurity mSec = new MutexSecurity();
			mSec.AddAccessRule(rule);
			m_Mutex = new Mutex(false, mutexId, out createdNew, mSec);
			try
			{
				// Throws TimeoutException if another copy still holds the mutex after waitTimeout
				// ms.
				m_HasHandle = m_Mutex.WaitOne(waitTimeout, false);
				if (m_HasHandle == false)
				{
					m_Mutex.Close();
					throw new TimeoutException("Timeout waiting for exclusive access");
				}
			}
			catch (AbandonedMutexException)
			{
				m_HasHandle = true;
			}
		}
		#endregion
		#region public void Dispose()
		public void Dispose()
		{
			if (m_HasHandle)
			{
				m_Mutex.ReleaseMutex();
			}
			m_Mutex.Close();
		}
		#endregion
	}
}
