namespace TagReaderKeyboard
{
	/// <summary>
	/// Supported firmware versions, both bounds inclusive; without a maximum there is no upper limit.
	/// </summary>
	public class VersionRange
	{
		protected Version m_Min;
		protected Version m_Max;

		public Version Min { get { return m_Min; } }
		public Version Max { get { return m_Max; } }

		#region public VersionRange(string min)
		public VersionRange(string min)
		{
			m_Min = new Version(min);
		}
		#endregion
		#region public VersionRange(string min, string max)
		public VersionRange(string min, string max)
			: this(min)
		{
			m_Max = new Version(max);
		}
		#endregion
	}
}
