using System;

namespace TagReaderKeyboard
{
	public class TagElement
	{
		/// <summary>
		/// Both default to null, so a missing start number or battery info is stored as null.
		/// </summary>
		public const string StandardInfo = null;
		public const string StandardStartNum = null;

		protected Reader m_Reader;
		protected string m_ID;
		protected string m_StartNumber;
		protected string m_BatteryInfo;
		protected string m_TemperatureInfo;
		protected DateTime m_DetectionTime;

		public string Key
		{
			get
			{
				// Key joins detection ticks and ID, so each reading of the same tag gets its own
				// key.
				return String.Format("{0}{1}", m_DetectionTime.Ticks, m_ID);
			}
		}
		public Reader Reader
		{
			get
			{
				return m_Reader;
			}
		}
		public string ID
		{
			get
			{
				return m_ID;
			}
		}
		public string StartNumber
		{
			get
			{
				return m_StartNumber;
			}
			set
			{
				m_StartNumber = value;
			}
		}
		public string BatteryInfo
		{
			get
			{
				return m_BatteryInfo;
			}
			set
			{
				m_BatteryInfo = value;
			}
		}
		public string TemperatureInfo
		{
			get
			{
				return m_TemperatureInfo;
			}
			set
			{
				m_TemperatureInfo = value;
			}
		}
		public DateTime DetectionTime
		{
			get
			{
				return m_DetectionTime;
			}
			set
			{
				m_DetectionTime = value;
			}
		}

		/// <summary>
		/// Is the device still in range?
		/// </summary>
		public bool IsActive { get; set; }

		/// <summary>
		/// order index in result table
		/// </summary>
		public int Index { get; set; }
		/// <summary>
		/// Last detection time is needed for highlighting as well as for tag type detection to handle sequence reading detected tags.
		/// </summary>
		public DateTime LastDetection { get; set; }
		/// <summary>
		/// For highlighting
		/// </summary>
		public bool IsInCurrent { get; set; }
		/// <summary>
		/// For highlighting
		/// </summary>
		public bool IsInAllFiles { get; set; }

		public TagElement(Reader reader, string id, string startNumber = StandardStartNum)
		{
			m_Reader = reader;
			m_ID = id;
			m_StartNumber = startNumber != null ? startNumber : StandardStartNum;
			m_BatteryInfo = StandardInfo;
			// Detection time is taken at construction; the longer constructor replaces it with the
			// time passed in.
			m_DetectionTime = DateTime.Now;
		}

		public TagElement(Reader reader, string id, string batteryInfo, string temperatureInfo, DateTime detectionTime, 
				string startNumber = StandardStartNum)
			: this(reader, id, startNumber)
		{
			m_BatteryInfo = batteryInfo != null ? batteryInfo : StandardInfo;
			m_TemperatureInfo = temperatureInfo;
			m_DetectionTime = detectionTime;
		}

		/// <summary>
		/// Return true if both objects describe the same tag reading
		/// </summary>
		public bool IsIdentical(TagElement tag)
		{
			// Two readings are the same when the IDs match and the detection times are less than
			// one second apart in either order.
			if (ID == tag.ID)
			{
				return Math.Abs(DetectionTime.Subtract(tag.DetectionTime).TotalMilliseconds) < 1000;
			}
			return false;
		}
	}

}
