// Stand-in for System.Management (WMI), which Mono does not implement. It answers only the query
// that USBDevice makes, the PnP devices, from the file devices.txt in the current folder: one
// device a line, "DeviceID<TAB>Name". No file, no devices. Its objects hold nothing to release, so
// Dispose does nothing.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	public class ManagementObject : IDisposable
	{
		private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		internal ManagementObject(string deviceID, string name)
		{
			m_Properties["DeviceID"] = deviceID;
			m_Properties["Name"] = name;
		}

		public object GetPropertyValue(string propertyName)
		{
			object value;
			if (!m_Properties.TryGetValue(propertyName, out value))
				throw new ManagementException("Not found");
			return value;
		}

		public void Dispose() { }
	}

	public class ManagementException : Exception
	{
		public ManagementException(string message) : base(message) { }
	}

	public class ManagementObjectCollection : IEnumerable, IDisposable
	{
		private readonly List<ManagementObject> m_Objects;

		internal ManagementObjectCollection(List<ManagementObject> objects)
		{
			m_Objects = objects;
		}

		public int Count { get { return m_Objects.Count; } }

		public IEnumerator GetEnumerator()
		{
			return m_Objects.GetEnumerator();
		}

		public void Dispose() { }
	}

	public class ManagementObjectSearcher : IDisposable
	{
		public const string DEVICE_LIST = "devices.txt";

		private readonly string m_Query;

		public ManagementObjectSearcher(string scope, string queryString)
		{
			m_Query = queryString;
		}

		public ManagementObjectCollection Get()
		{
			if (m_Query.IndexOf("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase) < 0)
				throw new ManagementException("Invalid class");

			List<ManagementObject> devices = new List<ManagementObject>();
			if (File.Exists(DEVICE_LIST))
			{
				foreach (string line in File.ReadAllLines(DEVICE_LIST))
				{
					string[] parts = line.Split('\t');
					if (parts.Length >= 2 && parts[0].Trim().Length > 0)
						devices.Add(new ManagementObject(parts[0].Trim(), parts[1].Trim()));
				}
			}
			return new ManagementObjectCollection(devices);
		}

		public void Dispose() { }
	}
}
