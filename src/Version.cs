using System;

namespace TagReaderKeyboard
{
	/// <summary>
	/// Firmware version as major.minor.build; Build is -1 when the version has no build part.
	/// </summary>
	public class Version
	{
		/// <summary>
		/// Unsupported comes first, so a reader whose version was never read is not supported.
		/// </summary>
		public enum Support { Unsupported, Supported, TooOld, TooNew }

		protected int m_Major;
		protected int m_Minor;
		protected int m_Build;

		public int Major { get { return m_Major; } }
		public int Minor { get { return m_Minor; } }
		public int Build { get { return m_Build; } }

		#region public Version(int major, int minor, int build)
		public Version(int major, int minor, int build)
		{
			m_Major = major;
			m_Minor = minor;
			m_Build = build;
		}
		#endregion
		#region public Version(string version)
		/// <summary>
		/// Reads "2.2.9967" or "1.92"; a missing part is 0, a missing build -1.
		/// </summary>
		public Version(string version)
		{
			string[] parts = version.Trim().Split('.');
			m_Major = int.Parse(parts[0]);
			m_Minor = (parts.Length > 1) ? int.Parse(parts[1]) : 0;
			m_Build = (parts.Length > 2) ? int.Parse(parts[2]) : -1;
		}
		#endregion
		#region public Version(byte[] version)
		/// <summary>
		/// Takes { major, minor }, as a reader reports them.
		/// </summary>
		public Version(byte[] version)
			: this(version[0], version[1], -1)
		{
		}
		#endregion

		#region public Support IsInRange(VersionRange range)
		/// <summary>
		/// Both bounds are inclusive; a null range or a missing bound does not limit.
		/// </summary>
		public Support IsInRange(VersionRange range)
		{
			if (range == null) return Support.Supported;
			if (range.Min != null && this < range.Min) return Support.TooOld;
			if (range.Max != null && this > range.Max) return Support.TooNew;
			return Support.Supported;
		}
		#endregion

		#region public override string ToString()
		public override string ToString()
		{
			if (m_Build < 0) return String.Format("{0}.{1}", m_Major, m_Minor);
			return String.Format("{0}.{1}.{2}", m_Major, m_Minor, m_Build);
		}
		#endregion

		#region Operators
		/// <summary>
		/// A null version is lower than any other; a missing build counts as lower than build 0.
		/// </summary>
		protected static int Compare(Version v1, Version v2)
		{
			if (v1 == null) return (v2 == null) ? 0 : -1;
			if (v2 == null) return 1;
			if (v1.m_Major != v2.m_Major) return v1.m_Major.CompareTo(v2.m_Major);
			if (v1.m_Minor != v2.m_Minor) return v1.m_Minor.CompareTo(v2.m_Minor);
			return v1.m_Build.CompareTo(v2.m_Build);
		}

		public static bool operator <(Version v1, Version v2) { return Compare(v1, v2) < 0; }
		public static bool operator >(Version v1, Version v2) { return Compare(v1, v2) > 0; }
		public static bool operator <=(Version v1, Version v2) { return Compare(v1, v2) <= 0; }
		public static bool operator >=(Version v1, Version v2) { return Compare(v1, v2) >= 0; }
		#endregion
	}
}
