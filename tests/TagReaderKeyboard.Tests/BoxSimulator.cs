/*
 * Runs the Python box script as a child process for one port number. Every line it prints is
 * collected on a background callback. Tests can send it input lines and poll until some text shows
 * up. The constructor blocks until the script reports it is listening on the port. Dispose kills
 * the process, then removes what the kill leaves behind: the port's line in devices.txt and the
 * file named after the port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace TagReaderKeyboard.Tests
{
	/// <summary>
	/// Runs stubs/activebox.py in the current folder and collects what it prints.
	/// </summary>
	public class BoxSimulator : IDisposable
	{
		private readonly Process m_Process;
		/// <summary>
		/// Locked on itself, because the output callback and the test's reads run on different
		/// threads.
		/// </summary>
		private readonly List<string> m_Output = new List<string>();

		public readonly string Port;

		public BoxSimulator(int port, string options = "")
		{
			Port = "COM" + port;
			// The script path is relative to the test assembly's folder, five levels up, so it
			// depends on the build output layout.
			string script = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(BoxSimulator).Assembly.Location), "../../../../../stubs/activebox.py"));
			// -u turns off Python's output buffering so each line arrives as soon as it is
			// printed. Options go in unquoted, so one string can carry several flags.
			ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("-u \"{0}\" --port {1} {2}", script, port, options));
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			m_Process = Process.Start(info);
			// A null Data marks the end of the stream and is skipped.
			m_Process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { if (e.Data != null) lock (m_Output) m_Output.Add(e.Data); };
			m_Process.BeginOutputReadLine();
			WaitFor(" on " + Port);
		}

		public void Pass(string line)
		{
			m_Process.StandardInput.WriteLine(line);
			m_Process.StandardInput.Flush();
		}

		public bool Printed(string text)
		{
			// Matches any line printed so far, anywhere in the line; output is never cleared, so
			// an early line still matches later.
			lock (m_Output) return m_Output.Exists(delegate(string l) { return l.Contains(text); });
		}

		public void WaitFor(string text, int timeout = 5000)
		{
			Until(delegate { return Printed(text); }, timeout);
		}

		public USBDevice Device
		{
			// Looks the port up anew on each call; null when it is not listed.
			get { return Reader.ListDevices().Find(delegate(USBDevice d) { return d.Port == Port; }); }
		}

		/// <summary>
		/// The condition is tested before the deadline on each round, so a condition already true
		/// returns at once even with timeout 0. step runs between 50 ms sleeps.
		/// </summary>
		public static void Until(Func<bool> condition, int timeout = 5000, Action step = null)
		{
			DateTime end = DateTime.Now.AddMilliseconds(timeout);
			while (!condition())
			{
				if (DateTime.Now > end) throw new TimeoutException("Condition not met");
				if (step != null) step();
				Thread.Sleep(50);
			}
		}

		public void Dispose()
		{
			try
			{
				// Errors here, such as an already exited process, are swallowed so the file
				// cleanup below still runs.
				m_Process.Kill();
				m_Process.WaitForExit(2000);
			}
			catch { }
			// SIGKILL leaves the link and the device line behind
			if (File.Exists("devices.txt"))
				File.WriteAllLines("devices.txt", Array.FindAll(File.ReadAllLines("devices.txt"), delegate(string l) { return !l.EndsWith("(" + Port + ")"); }));
			File.Delete(Port);
		}
	}
}
