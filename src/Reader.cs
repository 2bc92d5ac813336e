/*
 * Detects USB tag readers and puts each kind behind one abstract Reader interface. ListDevices
 * reads the VID/PID constants of every type in ReaderTypes through reflection. CreateReader then
 * tries those types in list order against one enumerated device and keeps the first whose Connect
 * succeeds or that marks itself as the correct device. The ReaderActive family talks over a serial
 * port with line-based text commands. Its Connect opens the port and runs Init, which asks for
 * version and config and decides firmware support; after that, settings properties push changes to
 * the device and repeated UpdateInventory calls turn received lines into TagElement entries. Many
 * device commands are skipped unless Init judged the firmware supported.
 */
using System;
using System.Collections.Generic;
using rractiveLib;

namespace TagReaderKeyboard
{
    /// <summary>
    /// Holds the state that Connect and Init fill in and exposes it through read-only virtual
    /// properties. Subclasses implement Connect, Disconnect, UpdateSettings and UpdateInventory,
    /// and may override the protected Update hooks that the settings properties call.
    /// </summary>
    public abstract class Reader
    {
        public enum FreqBand { EU, US, AUS }

        protected const uint MAX_DEVICEIDX = 31;

        protected string m_Name;
        protected string m_InternalName;
        /// <summary>
        /// Set by a subclass once the device identifies as the expected kind; CreateReader keeps a
        /// reader whose Connect failed as long as this is true.
        /// </summary>
        protected bool m_IsCorrectDevice;
        protected Version m_FwVersion;
        protected VersionRange m_SupportedFwRange;
        /// <summary>
        /// Result of comparing m_FwVersion with m_SupportedFwRange, or forced to Unsupported by
        /// SetUnsupported; ReaderActive gates most commands on it being Supported.
        /// </summary>
        protected Version.Support m_FwVersionSupport;
        protected bool m_IsUpdateSupported;
        protected bool m_IsUpdating;
        protected string m_LastError;
        /// <summary>
        /// Percentage from 0 to 100, written only by FlashFirmware here.
        /// </summary>
        protected int m_ProgressValue;
        protected string  m_Serialnumber;
        protected bool m_IsConnected;
        
        /// <summary>
        /// The enumerated USB device this reader was created for; CreateReader assigns it.
        /// </summary>
        protected USBDevice m_Device;        

        /// <summary>
        /// Tells apart several connected readers of the same type; CreateReader assigns it from
        /// FindDeviceIndex.
        /// </summary>
        protected int m_DeviceIdx;
        /// <summary>
        /// Taken from the USB device's port; when it is null, the serial Connect methods open
        /// nothing and return false.
        /// </summary>
        protected string m_PortName;

        protected FreqBand m_FrequencyBand;
        protected byte m_ReaderPower;
        protected bool m_DetectionBeep;
        protected bool m_AutoShutdown;

        protected List<TagElement> m_TagInventory;
        /// <summary>
        /// Counts consecutive UpdateInventory calls that found bytes still waiting on the port; see
        /// IsReadingData.
        /// </summary>
        protected int m_IsReadingData;

        /// <summary>
        /// Every reader starts with an empty inventory; subclass constructors run after this one
        /// and overwrite m_Name.
        /// </summary>
        public Reader()
        {
            m_Name = "Tag Reader";
            m_TagInventory = new List<TagElement>();
        }

        #region Public Properties

        public virtual string Name { get { return m_Name; } }

        public virtual string InternalName { get { return m_InternalName; } }

        public virtual bool IsCorrectDevice { get { return m_IsCorrectDevice; } }

        public virtual Version FwVersion { get { return m_FwVersion; } }

        public virtual VersionRange SupportedFwRange { get { return m_SupportedFwRange; } }

        public virtual Version.Support FwVersionSupport { get { return m_FwVersionSupport; } }

        public virtual bool IsUpdateSupported { get { return m_IsUpdateSupported; } }

        public virtual bool IsUpdating { get { return m_IsUpdating; } }

        public virtual string LastError { get { return m_LastError; } }

        public virtual int ProgressValue { get { return m_ProgressValue; } }

        public virtual string Serialnumber { get { return m_Serialnumber; } }

        public virtual bool IsConnected { get { return m_IsConnected; } }

        public virtual USBDevice Device { get { return m_Device; } set { m_Device = value; } }

        public virtual int DeviceIdx { get { return m_DeviceIdx; } set { m_DeviceIdx = value; } }

        public virtual string PortName { get { return m_PortName; } set { m_PortName = value; } }

        /// <summary>
        /// The Update hook runs only when the value really changes, after the field already holds
        /// the new value. Its result is ignored, so the property keeps the new value even if the
        /// device rejected the command; in the base class the hooks do nothing and return true.
        /// </summary>
        public FreqBand FrequencyBand { 
            get { return m_FrequencyBand; } 
            set { if (m_FrequencyBand != value) { m_FrequencyBand= value; UpdateFrequencyBand(); } } 
        }
        
        public byte ReaderPower { 
            get { return m_ReaderPower; } 
            set { if (m_ReaderPower != value) { m_ReaderPower = value; UpdateReaderPower(); } } 
        }
        
        public bool DetectionBeep {
            get { return m_DetectionBeep; }
            set { if (m_DetectionBeep != value) { m_DetectionBeep= value; UpdateDetectionBeep(); } } 
        }
        
        public bool AutoShutdown { 
            get { return m_AutoShutdown; } 
            set { if (m_AutoShutdown != value) { m_AutoShutdown = value; UpdateAutoShutdown(); } } 
        }

        public List<TagElement> TagInventory { get { return m_TagInventory; } }

        /// <summary>
        /// Becomes true once three consecutive UpdateInventory calls found data still arriving:
        /// counts 1 and 2 give false, 3 gives true, and any call that finds the port quiet resets
        /// the count to 0.
        /// </summary>
        public bool IsReadingData { get { return m_IsReadingData > 2; } }

        #endregion


        #region Public Methods

        public abstract bool Connect();
        public abstract bool Disconnect();

        /// <summary>
        /// Base defaults: Restart reports failure, while FlashFirmware and UpdateConfig do nothing
        /// and report success.
        /// </summary>
        public virtual bool Restart() { return false; }

        public virtual bool FlashFirmware(Firmware firmware) { return true; }

        public virtual bool UpdateConfig() { return true; }

        public abstract bool UpdateSettings();

        public virtual void NotifyDetection() {}

        public abstract bool UpdateInventory();
        #endregion


        #region Internal Methods

        /// <summary>
        /// Clears the last error and marks the device as not yet recognised; subclasses call this
        /// first and set m_IsCorrectDevice themselves once the device identifies.
        /// </summary>
        protected virtual bool Init()
        {
            SetError();   
            m_IsCorrectDevice = false;
            return true;
        }

        protected virtual bool  UpdateFrequencyBand() { return true; }
        
        protected virtual bool UpdateReaderPower() { return true; }
        
        protected virtual bool  UpdateDetectionBeep() { return true; }

        protected virtual bool  UpdateAutoShutdown() { return true; }

        /// <summary>
        /// Needs a non-null m_FwVersion; ReaderActiveBinary leaves the version null and calls
        /// SetUnsupported instead.
        /// </summary>
        protected virtual void  UpdateVersionSupport() { m_FwVersionSupport = m_FwVersion.IsInRange(m_SupportedFwRange); }

        /// <summary>
        /// Always returns false, so callers can leave with "return SetError(...)". A null message
        /// clears LastError and logs nothing.
        /// </summary>
        protected virtual bool SetError(string error = null) { m_LastError = error; if (error != null) Dbg.Log(Dbg.Level.Error, this, error); return false; }

        /// <summary>
        /// Returns true, so Init can end through it and still count as a successful connection
        /// while the firmware is marked Unsupported. Without a message, LastError is left
        /// unchanged.
        /// </summary>
        protected virtual bool SetUnsupported(string error = null) { if (error != null) SetError(error); m_FwVersionSupport = Version.Support.Unsupported; return true; }

        #endregion

        public virtual bool CheckDevice() { return true; }

        public override string ToString() { return m_Name; }


        /// <summary>
        /// Order matters: CreateReader walks this list from first to last and stops at the first
        /// type that accepts the device. Every type listed must declare public static VID, PID and
        /// NEEDS_COMPORT fields, which are read by reflection.
        /// </summary>
        public static System.Type[] ReaderTypes = new System.Type[] { typeof(ReaderRD200), typeof(ReaderActiveBlocked), typeof(ReaderActiveManagementBox), typeof(ReaderActiveTimingBox), typeof(ReaderActiveBoot), typeof(ReaderActiveUnsupported), typeof(ReaderActiveBinary), typeof(ReaderHTWR01) };

        /// <summary>
        /// Builds parallel VID and PID arrays with one entry per reader type and passes them to
        /// USBDevice.Enumerate. Several types share the same pair, so the arrays can hold repeats.
        /// </summary>
        public static List<USBDevice> ListDevices()
        {
            uint[] vIDs = new uint[ReaderTypes.Length];
            uint[] pIDs = new uint[ReaderTypes.Length];

            for (int i = 0; i < ReaderTypes.Length; i++)
            {
                Type type = ReaderTypes[i];
                // GetField also finds const fields because they are public static, and
                // GetValue(null) reads them without an instance. A type without the field makes
                // GetField return null, and this line then throws.
                vIDs[i] = (uint)type.GetField("VID").GetValue(null);
                pIDs[i] = (uint)type.GetField("PID").GetValue(null);
            }

            return USBDevice.Enumerate(vIDs, pIDs);
        }

        /// <summary>
        /// For each matching type a new instance is created and connected. A type whose Connect
        /// fails and that did not mark itself correct is skipped, and an exception during probing
        /// is logged before the next type is tried. Returns null if no type accepts the device. On
        /// success the reader is appended to existingReaders and, unless leaveConnected is true,
        /// disconnected before it is returned.
        /// </summary>
        public static Reader CreateReader(USBDevice device, List<Reader> existingReaders, bool leaveConnected, bool autoReset = true)
        {
            Dbg.Log(Dbg.Level.Info, null, "Enumerating device " + device.Name + " @ " + device.DeviceID);
            for (int i = 0; i < ReaderTypes.Length; i++)
            {
                Type type = ReaderTypes[i];
                uint vid = (uint)type.GetField("VID").GetValue(null);
                uint pid = (uint)type.GetField("PID").GetValue(null);
                bool comport = (bool)type.GetField("NEEDS_COMPORT").GetValue(null);

                // The XOR matches when a type that needs a COM port meets a device that has one,
                // or a type that needs none meets a device without one. Every ReaderActive type
                // here needs a port.
                if (device.VID == vid && device.PID == pid && comport ^ (device.Port == null))
                {
                    try
                    {
                        Dbg.Log(Dbg.Level.Info, null, "Attempting connection as " + type.Name);
                        Reader reader = (Reader)Activator.CreateInstance(type);
                        reader.Device = device;
                        // Computed before the new reader is added, so it only avoids indices
                        // already held by readers of the same type.
                        reader.DeviceIdx = FindDeviceIndex(type, existingReaders);
                        reader.PortName = device.Port;

                        // Connect can fail while IsCorrectDevice is true, as with
                        // ReaderActiveBlocked, whose Connect always returns false. Such a reader
                        // is still registered, so the device appears along with its error.
                        if (reader.Connect() || reader.IsCorrectDevice)
                        {
                            existingReaders.Add(reader);

                            if (autoReset && reader is ReaderActiveBinary)
                            {
                                ReaderActiveBinary binaryReader = reader as ReaderActiveBinary;
                                // A binary-mode box is restarted only when it holds no unread
                                // passings. After that it is probed again with autoReset off, so
                                // the recursion ends. The reader found then takes the place of the
                                // one from the first attempt in existingReaders; the first one
                                // stays, and is returned, only when that probe finds nothing.
                                if (binaryReader.UnreadPassings == 0)
                                {
                                    if (binaryReader.Restart())
                                    {
                                        existingReaders.Remove(reader);
                                        // The inner call passes leaveConnected as true; the outer
                                        // leaveConnected check below then applies to whichever
                                        // reader is returned.
                                        Reader restarted = CreateReader(device, existingReaders, true, false);
                                        if (restarted != null)
                                            reader = restarted;
                                        else
                                            existingReaders.Add(reader);
                                    }
                                }
                            }

                            if (!leaveConnected)
                                reader.Disconnect();

                            return reader;
                        }
                    }
                    catch (Exception ex)
                    {
                        Dbg.Log(Dbg.Level.Warning, null, "Error connecting device", ex);
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Returns the smallest non-negative index that no existing reader of exactly readerType
        /// uses; subclasses count as other types. Example: indices 0, 1 and 3 in use give 2, and an
        /// empty list gives 0.
        /// </summary>
        public static int FindDeviceIndex(Type readerType, List<Reader> existingReaders)
        {
            int devIdx = 0;
            List<Reader> sameReaderList = existingReaders.FindAll(delegate (Reader e) { return (e.GetType() == readerType); });
            while (sameReaderList.Exists(delegate(Reader e) { return e.DeviceIdx == devIdx; }))
                devIdx++;

            return devIdx;
        }
    }



    #region ActiveBlockedPortReader
#pragma warning disable 0414 //"field is assigned but its value is never used"
    /// <summary>
    /// Claims a serial port that cannot be opened. Connect always returns false, but when opening
    /// throws, Init marks the device correct and unsupported with an "already in use" error, so
    /// CreateReader registers it. When the port does open, it is closed again and IsCorrectDevice
    /// stays false, letting the next type in ReaderTypes try the device.
    /// </summary>
    public class ReaderActiveBlocked : ReaderActive
    {
        // only used for reflection
        public const bool NEEDS_COMPORT = true;
        public const uint VID = 0x0403;
        public const uint PID = 0x6001;

        public ReaderActiveBlocked()
        {
            m_Name = "Serial Port";
            m_IsUpdateSupported = false;
        }

        public override bool Connect()
        {
            if (m_PortName == null)
                return false;
            try
            {
                m_Port.PortName = m_PortName;
                m_Port.Open();
                m_Port.Close();
                // Opening succeeded, so the port is free and this type does not apply.
                return false;
            }
            catch
            {
                Init();
                return false;
            }
        }

        public override bool Disconnect()
        {
            return false;
        }

        /// <summary>
        /// Returns true while the port still cannot be opened, and false once it opens and closes
        /// without error.
        /// </summary>
        public override bool CheckDevice()
        {
            try
            {
                m_Port.Open();
                m_Port.Close();
                return false;
            }
            catch
            {
                return true;
            }
        }

        public override bool UpdateSettings()
        { 
            return false; 
        }

        public override bool UpdateInventory()
        {
            return false;
        }

        /// <summary>
        /// Replaces ReaderActive.Init entirely and sends no commands, since the port is not open
        /// when this runs.
        /// </summary>
        protected override bool Init()
        {
            m_IsCorrectDevice = true;
            SetUnsupported(string.Format("{0} already in use by another application", m_PortName));
            return true;
        }

    }
#pragma warning restore 0414 
    #endregion

    #region ActiveBinaryReader

#pragma warning disable 0414 //"field is assigned but its value is never used"
    /// <summary>
    /// Talks to the box through RRActiveConnector rather than the inherited serial port. The
    /// firmware version stays null and support is always Unsupported; UpdateSettings and
    /// UpdateInventory do nothing and report success.
    /// </summary>
    public class ReaderActiveBinary : ReaderActive
{
        // only used for reflection
        public const bool NEEDS_COMPORT = true;
        public const uint VID = 0x0403;
        public const uint PID = 0x6001;


        protected RRActiveConnector m_Connector;
        /// <summary>
        /// Port number taken from m_PortName by Utils.ExtractInt in Connect; Restart reuses it, so
        /// it depends on an earlier Connect having set it.
        /// </summary>
        protected int m_PortNum;

        /// <summary>
        /// Read from the connector; CreateReader restarts the box only when this is 0.
        /// </summary>
        public int UnreadPassings { get { return m_Connector.UnreadPassings; } }

        public override bool IsConnected { get { return m_Connector.IsConnected(); } }

        public ReaderActiveBinary()
        {
            m_Name = "Active Box (Timing Mode)";
            m_Connector = new RRActiveConnector();
            m_IsUpdateSupported = false;
        }

        public override bool Connect()
        {
            try
            {
                if (!m_Connector.IsConnected() && m_PortName != null)
                {
                    try
                    {
                        // Failures while taking the port number or connecting are swallowed; the
                        // IsConnected check that follows decides the outcome.
                        Utils.ExtractInt(m_PortName, out m_PortNum);
                        m_Connector.Connect((byte)m_PortNum);
                    }
                    catch
                    { }

                    if (m_Connector.IsConnected())
                    {
                        // Init here always returns true, but an exception while reading the
                        // connector's properties reaches the outer catch, which records the error
                        // and disconnects.
                        if (!Init())
                            m_Connector.Disconnect();
                    }
                }

                return m_Connector.IsConnected();
            }
            catch (Exception ex)
            {
                SetError("Error connecting to serial port: " + ex.Message);
                Disconnect();
                return false;
            }
        }


        public override bool Disconnect()
        {
            try
            {
                if (m_Connector.IsConnected())
                    m_Connector.Disconnect();
                // Reports success from the connector's Connected property; an exception counts as
                // disconnected.
                return !m_Connector.Connected;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Connects with the stored port number only if not already connected, asks the decoder to
        /// restart, and always disconnects afterwards. On success it waits 1500 ms before returning
        /// true, giving the box time before CreateReader probes it again.
        /// </summary>
        public override bool Restart()
        {
            try
            {
                if (!m_Connector.IsConnected() && !m_Connector.Connect((byte)m_PortNum))
                    return false;

                bool success = m_Connector.RestartDecoder();
                m_Connector.Disconnect();

                if (!success)
                    return false;
            }
            catch (Exception ex)
            {
                SetError("Error resetting device: " + ex.Message);
                return false;
            }

            System.Threading.Thread.Sleep(1500);
            return true;
        }

        public override bool UpdateSettings()
        {
            return true;
        }

        public override bool UpdateInventory()
        {
            return true;
        }

        /// <summary>
        /// Fills the identity from the connector: hardware version, decoder ID as serial number,
        /// and box type as internal name. It ends with SetUnsupported, which sets Unsupported
        /// directly because UpdateVersionSupport would need a non-null m_FwVersion.
        /// </summary>
        protected override bool Init()
        {
            SetError();
            m_IsCorrectDevice = true;

            m_FwVersion = null;
            m_HardwareVersion = m_Connector.DecoderHardwareVersion;
            m_Serialnumber = m_Connector.DecoderID;
            m_InternalName = m_Connector.BoxType.ToString();
            Dbg.Log(Dbg.Level.Info, this, "Connected to " + m_InternalName);
            SetUnsupported();
            return true;
        }
    }

#pragma warning restore 0414
    #endregion

    #region ActiveUnsupportedReader
#pragma warning disable 0414 //"field is assigned but its value is never used"

    /// <summary>
    /// Accepts any box whose version reply matches the pattern, because a null
    /// m_AllowedVersionNames skips the name check in ReaderActive.Init. It always reports
    /// Unsupported, so commands gated on support are never sent. It sits after the named box types
    /// in ReaderTypes.
    /// </summary>
    public class ReaderActiveUnsupported : ReaderActive
    {
        // only used for reflection
        public const bool NEEDS_COMPORT = true;
        public const uint VID = 0x0403;
        public const uint PID = 0x6001;

        public ReaderActiveUnsupported() 
        { 
            m_Name = "Active Box"; 
            m_AllowedVersionNames = null; 
        }

        protected override bool Init()
        {
	        bool result = base.Init();
            // The display name becomes the name the box reported; if Init stopped before reading
            // it, m_InternalName keeps its previous value, null for a new instance.
            m_Name = m_InternalName;
            return result;
        }

        public override bool UpdateSettings() { return true; }

        protected override void UpdateVersionSupport() { m_FwVersionSupport = Version.Support.Unsupported; }
    }

#pragma warning restore 0414
    #endregion

    #region ActiveManagementBoxReader
#pragma warning disable 0414 //"field is assigned but its value is never used"

    /// <summary>
    /// Accepts boxes that report "ManagementBox" or "CTExtension" in the version reply.
    /// </summary>
    public class ReaderActiveManagementBox : ReaderActive
    {
        // only used for reflection
        public const bool NEEDS_COMPORT = true;
        public const uint VID = 0x0403;
        public const uint PID = 0x6001;
        /// <summary>
        /// Makes UpdateInventory send DUMPPASSINGSBUFFER only on its first run for this instance.
        /// </summary>
        public bool m_PassingsDumped;

        public ReaderActiveManagementBox()
            : base()
        {
            m_Name = "Management Box";
            m_AllowedVersionNames = new string[] { "ManagementBox", "CTExtension" };
            m_PassingsDumped = false;
        }

        /// <summary>
        /// The dump command is sent without waiting for a reply, so its output is parsed as
        /// ordinary lines by base.UpdateInventory on this call or later ones.
        /// </summary>
        public override bool UpdateInventory()
        {
            if (!m_Port.IsOpen || m_FwVersionSupport != Version.Support.Supported)
                return false;

            if (!m_PassingsDumped)
            {
                m_PassingsDumped = true;
                SendCommand("DUMPPASSINGSBUFFER", false, true);
            }

            return base.UpdateInventory();
        }

        /// <summary>
        /// Sends DUMPPASSINGS=1 without waiting; returns false only when the port is closed or the
        /// firmware is unsupported.
        /// </summary>
        public override bool UpdateSettings()
        {
            if (!m_Port.IsOpen || m_FwVersionSupport != Version.Support.Supported)
                return false;

            SendCommand("DUMPPASSINGS=1", false, true);
            return true;
        }

        protected override bool Init()
        {
            bool result = base.Init();

            // Relabels boxes whose reported name starts with "CT" in any case, such as
            // "CTExtension".
            if (m_InternalName != null && m_InternalName.StartsWith("CT", StringComparison.OrdinalIgnoreCase))
                m_Name = "CT Management Box";

            return result;
        }
    }
#pragma warning restore 0414
    #endregion

    #region ActiveBootLoaderReader
#pragma warning disable 0414
    /// <summary>
    /// Talks to the box's boot firmware. The version is read with SNIFF and parsed by a
    /// semicolon-separated pattern, only the name "active_extension" is accepted, and support is
    /// always Unsupported. FlashFirmware skips its RESET step for this type.
    /// </summary>
    public class ReaderActiveBoot : ReaderActive
    {
        public const bool NEEDS_COMPORT = true;
        public const uint VID = 0x0403;
        public const uint PID = 0x6001;

        public ReaderActiveBoot()
        {
            m_Name = "Active Box Bootloader";
            m_AllowedVersionNames = new string[] { "active_extension" };
            m_CmdGetVersion = "SNIFF";
            // The svn group matches nothing, so it is always empty and the svn part of the version
            // becomes 0. Example: "active_extension;x;21;20;y" gives name active_extension, fw 21
            // and hw 20.
            m_VersionRex = new System.Text.RegularExpressions.Regex(@"^(?<name>\S+);(\w+);(?<fw>\d+);(?<hw>\d+);(\w+)(?<svn>)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        protected override bool Init()
        {
            // Waits 1500 ms after the port opens before the base class starts sending commands.
            System.Threading.Thread.Sleep(1500);
            return base.Init();
        }

        public override bool UpdateSettings() { return true; }

        protected override void UpdateVersionSupport() { m_FwVersionSupport = Version.Support.Unsupported; }
    }

#pragma warning restore 0414 
    #endregion

    #region ActiveTimingBoxReader
#pragma warning disable 0414 //"field is assigned but its value is never used"

    public class ReaderActiveTimingBox : ReaderActive
    {
        // only used for reflection
        public const bool NEEDS_COMPORT = true;
        public const uint VID = 0x0403;
        public const uint PID = 0x6001;

        public ReaderActiveTimingBox()
        {
            m_Name = "USB Timing Box";
            // Accepts only boxes that report "USBTimingBox".
            m_AllowedVersionNames = new string[] { "USBTimingBox" };
        }

        /// <summary>
        /// Sends SCAN without waiting; returns false when the port is closed or the firmware is
        /// unsupported.
        /// </summary>
        public override bool UpdateSettings()
        {
            if (!m_Port.IsOpen || m_FwVersionSupport != Version.Support.Supported)
                return false;

            SendCommand("SCAN", false, true);
            return true;
        }

        /// <summary>
        /// Unlike the ReaderActive hooks, this one does not check firmware support. It returns true
        /// whenever SendCommand did not fail, because a command sent without waiting returns "" on
        /// success.
        /// </summary>
        protected override bool UpdateAutoShutdown()
        {
            return SendCommand(string.Format("AUTOSHUTDOWN={0}", m_AutoShutdown ? 1 : 0), false, true) != null;
        }
    }

#pragma warning restore 0414
    #endregion

    #region ActiveReader

    /// <summary>
    /// Shared serial implementation for the text-protocol boxes. Commands are written as lines
    /// ending in "\n", and replies are read as single lines within the read timeout. Init decides
    /// identity and support from the version and config replies. Subclasses mostly change the
    /// accepted names, the version command and pattern, and which settings commands they send.
    /// </summary>
    public abstract class ReaderActive : Reader
    {
        protected const int RECEIVE_TIMEOUT = 500;
        protected const int TRANSMIT_TIMEOUT = 500;

        /// <summary>
        /// Names accepted from the version reply, compared ignoring case; null accepts any name.
        /// </summary>
        protected string[] m_AllowedVersionNames;

        protected int m_HardwareVersion;
        protected int m_SvnVersion;
        protected DateTime m_DeviceTime;

        /// <summary>
        /// Init replaces this with "GETCONFIG" or "HELP" depending on the firmware version;
        /// UpdateConfig sends it later.
        /// </summary>
        protected string m_CmdGetConfig = "GETCONFIG";
        protected string m_CmdGetVersion = "GETVERSION";
        /// <summary>
        /// Example reply: "fw=22 hw=21 ManagementBox svn-build-version= 9967" gives fw 22, hw 21,
        /// name ManagementBox and svn 9967. The svn part is optional.
        /// </summary>
        protected System.Text.RegularExpressions.Regex m_VersionRex = new System.Text.RegularExpressions.Regex(@"^fw=(?<fw>\d+) hw=(?<hw>\d+) (?<name>\S+)(?: svn-build-version= ?(?<svn>\d+))?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        /// <summary>
        /// Of these groups, ParseConfig reads only sn and power.
        /// </summary>
        protected System.Text.RegularExpressions.Regex m_ConfigRex = new System.Text.RegularExpressions.Regex(@"^config decoderid=(?<sn>\S+) (?<name>\w+) in (?<mode>\S+) power=(?<power>\d+)% channel=(?<channel>\d+) loopid=(?<loopid>\d+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        protected System.Text.RegularExpressions.Regex m_BeepRex = new System.Text.RegularExpressions.Regex(@"\(Beep\) (?<beep>\w+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        protected System.Text.RegularExpressions.Regex m_TimestampRex = new System.Text.RegularExpressions.Regex(@"^ts=(?<ts>\d+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        /// <summary>
        /// Example line: "pass id=ABC #5 512 3~ -60db 25c 3v1 L1" gives id ABC, timelag 512, temp
        /// 25 and volts 3v1.
        /// </summary>
        protected System.Text.RegularExpressions.Regex m_PassingRex = new System.Text.RegularExpressions.Regex(@"^pass id=(?<id>\S+) #(?<counter>\d+) (?<timelag>\d+) (?<detections>\d+)~ (?<rssi>-?\w+)db (?<temp>-?\d+)c (?<volts>\w+) (?<loop>\w+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

        protected System.IO.Ports.SerialPort m_Port;
        /// <summary>
        /// Received text not yet parsed, including an unfinished last line kept between
        /// UpdateInventory calls; Init resets it to "".
        /// </summary>
        protected string m_ReceiveBuffer;


        /// <summary>
        /// Settings are 19200 baud, 8 data bits, no parity, one stop bit and no handshake.
        /// FlashFirmware raises both timeouts to 2000 ms and FinishUpdate restores them.
        /// </summary>
        public ReaderActive()
        {
            m_IsUpdateSupported = true;
            // Bounds used by UpdateVersionSupport; how the ends are treated is up to
            // VersionRange.IsInRange.
            m_SupportedFwRange = new VersionRange("2.2.0", "2.9.0");

            m_Port = new System.IO.Ports.SerialPort();
            m_Port.BaudRate = 19200;
            m_Port.DataBits = 8;
            m_Port.StopBits = System.IO.Ports.StopBits.One;
            m_Port.Parity = System.IO.Ports.Parity.None;
            m_Port.Handshake = System.IO.Ports.Handshake.None;
            m_Port.ReadTimeout = RECEIVE_TIMEOUT;
            m_Port.WriteTimeout = TRANSMIT_TIMEOUT;
            m_Port.ReadBufferSize = 8192;
            m_Port.NewLine = "\n";
        }

        public override bool IsConnected { get { return m_Port.IsOpen; } }

        #region Public Methods

        /// <summary>
        /// Errors while opening are swallowed and leave the port closed, so Connect returns false.
        /// Once the port is open, Init's result decides whether it stays open. Init can set
        /// IsCorrectDevice before it fails, which is why CreateReader checks both.
        /// </summary>
        public override bool Connect()
        {
            try
            {
                if (!m_Port.IsOpen && m_PortName != null)
                {
                    try
                    {
                        m_Port.PortName = m_PortName;
                        m_Port.Open();
                    }
                    catch
                    { }

                    if (m_Port.IsOpen)
                    {
                        if (!Init())
                            m_Port.Close();
                    }
                }

                return m_Port.IsOpen;
            }
            catch (Exception ex)
            {
                SetError("Error connecting to serial port: " + ex.Message);
                Disconnect();
                return false;
            }
        }

        /// <summary>
        /// An exception while closing counts as disconnected.
        /// </summary>
        public override bool Disconnect()
        {
            try
            {
                if (m_Port.IsOpen)
                    m_Port.Close();

                return !m_Port.IsOpen;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Needs an open port; it succeeds only if the reply line starts with "restarting",
        /// ignoring case.
        /// </summary>
        public override bool Restart()
        {
            try
            {
                if (!m_Port.IsOpen)
                    return false;

                string result = SendCommand("RESET", true, true);
                return (result != null && result.StartsWith("restarting", StringComparison.OrdinalIgnoreCase));
            }
            catch
            {}
            return false;
        }

        /// <summary>
        /// Expects the reader to be disconnected, because it opens the port itself. It resets into
        /// the boot loader unless this is a ReaderActiveBoot, announces size and checksum with
        /// LOAD, sends the image in device-sized pages, then resets and waits for AUTOBOOT. Every
        /// exit goes through FinishUpdate. m_HardwareVersion is set by Init, so a reader that was
        /// never connected still has 0 and is rejected.
        /// </summary>
        public override bool FlashFirmware(Firmware firmware)
        {
            m_IsUpdating = true;
            m_ProgressValue = 0;

            try
            {
                Dbg.Log(Dbg.Level.Info, this, "Starting firmware update");

                // port must not be open
                if (m_Port.IsOpen)
                    return FinishUpdate("Device must not be connected");

                // check supported device
                if (m_HardwareVersion < 20)
                    return FinishUpdate("Hardware version not supported");
                
                // open port with longer timeout
                m_Port.ReadTimeout = 2000;
                m_Port.WriteTimeout = 2000;
                m_Port.Open();
                m_Port.DiscardInBuffer();
                m_Port.DiscardOutBuffer();

                // if regular firmware, reset to boot firmware
                if (!(this is ReaderActiveBoot))
                {
                    m_Port.WriteLine("RESET");
                    Dbg.Log(Dbg.Level.Detail, this, "RESET");
                    // The first line after RESET is only logged; the second must be exactly
                    // "rractive", ignoring case.
                    string answer = m_Port.ReadLine();
                    Dbg.Log(Dbg.Level.Detail, this, answer);
                    answer = m_Port.ReadLine();
                    Dbg.Log(Dbg.Level.Detail, this, answer);
                    if (answer == null || answer.ToLower() != "rractive")
                        return FinishUpdate("Cannot not reset device");

                    // allow time for device to reset
                    System.Threading.Thread.Sleep(200);
                }

                // load command
                Dbg.Log(Dbg.Level.Info, this, "Start sending firmware");
                // Example: Size 1000 and Checksum 42 are sent as "LOAD=001000,00042".
                m_Port.WriteLine(string.Format("LOAD={0:d6},{1:d5}", firmware.Size, firmware.Checksum));
                byte bufferSizeHi = (byte)m_Port.ReadByte();
                byte bufferSizeLo = (byte)m_Port.ReadByte();
                // The boot loader replies with the page size as two raw bytes, high byte first:
                // 0x01 then 0x00 gives 256. A size of 0 makes the page count below divide by zero;
                // the catch turns that exception into the update error.
                int bufferSize = (bufferSizeHi << 8) + bufferSizeLo;
                if (bufferSize > 1024)
                    return FinishUpdate("Could not enter boot loader");

                // Rounded up, so a remainder gets a page of its own. With Size 1000 and
                // bufferSize 256 this gives 4 pages of 256, 256, 256 and 232 bytes; Size 1024
                // gives exactly 4 full pages.
                int pages = (firmware.Size + bufferSize - 1) / bufferSize;

                int start = 0;
                for (int page = 0; page < pages; page++)
                {
                    byte status = 0;

                    int StartPage = start;
                    // Each page is sent up to five times. Status 0 asks for a resend, any other
                    // value ends the retries, and only 1 counts as accepted.
                    for (int send = 0; send < 5; send++)
                    {
                        // The check byte starts at 0xAA, is XORed with every byte of the page, and
                        // is sent right after the page data.
                        byte xor = 0xAA;

                        start = StartPage;
                        for (int i = 0; i < bufferSize; i++)
                        {
                            xor ^= firmware.Data[start];
                            // The last page stops at the end of the image, so start - StartPage is
                            // that page's real length.
                            if (++start >= firmware.Size)
                                break;
                        }
                        
                        m_Port.Write(firmware.Data, StartPage, start - StartPage);
                        m_Port.Write(new byte[] { xor }, 0, 1);
                        status = (byte)m_Port.ReadByte();
                        if (status != 0)
                            break;
                    }

                    if (status != 1)
                        return FinishUpdate(string.Format("Error writing page {0} of {1}", page + 1, pages));

                    // With 4 pages this gives 0, 25, 50 and 75; it never reaches 100 here.
                    // DoEvents lets Windows Forms handle pending UI messages during the transfer.
                    m_ProgressValue = 100 * page / pages;
                    System.Windows.Forms.Application.DoEvents();
                }
                Dbg.Log(Dbg.Level.Info, this, "Firmware sent");

                // After the last page the device must answer with the byte 2.
                if (m_Port.ReadByte() != 2)
                    return FinishUpdate("Error writing firmware to device");

                // extra command only necessary for writing boot firmware
                m_Port.WriteLine("DEBUG312");

                // reset to new boot firmware and check if it boots
                // all responses can be ignored because the firmware might not boot, wait and flush port buffer
                System.Threading.Thread.Sleep(1500);
                // Anything that arrived during the 1500 ms pause is read and dropped, so the RESET
                // replies below start clean.
                string reply = m_Port.ReadExisting();
        
                m_Port.WriteLine("RESET");
                Dbg.Log(Dbg.Level.Detail, this, "RESET");
                reply = m_Port.ReadLine();   
                Dbg.Log(Dbg.Level.Detail, this, reply);
                reply = m_Port.ReadLine();
                Dbg.Log(Dbg.Level.Detail, this, reply);
                // Only the prefix "rractive" is needed here, unlike the exact match before
                // loading.
                if (!reply.StartsWith("rractive", StringComparison.OrdinalIgnoreCase))
                    return FinishUpdate("Cannot finalize firmware");
    
                System.Threading.Thread.Sleep(1500);
                reply = m_Port.ReadLine();
                Dbg.Log(Dbg.Level.Detail, this, reply);
                if (!reply.StartsWith("AUTOBOOT", StringComparison.OrdinalIgnoreCase))
                    return FinishUpdate("Device does not boot");

                // FinishUpdate always returns false, so success returns true separately; passing
                // null clears LastError.
                FinishUpdate(null);
                return true;
            }
            catch (Exception ex)
            {
                return FinishUpdate(ex.Message);
            }
        }

        /// <summary>
        /// Common exit for FlashFirmware. It logs a non-null message, clears IsUpdating, stores the
        /// message as LastError, closes the port and restores the 500 ms timeouts, ignoring any
        /// exception while doing so.
        /// </summary>
        protected bool FinishUpdate(string message)
        {
            if (message != null)
                Dbg.Log(Dbg.Level.Error, this, message);

            m_IsUpdating = false;
            m_LastError = message;

            try
            {
                if (m_Port.IsOpen)
                    m_Port.Close();

                m_Port.ReadTimeout = RECEIVE_TIMEOUT;
                m_Port.WriteTimeout = TRANSMIT_TIMEOUT;
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Meant to be called repeatedly. It clears the inventory first, so the inventory holds
        /// only detections parsed in this call. While bytes are still arriving, the text is
        /// appended and nothing is parsed; parsing happens on the first call that finds the port
        /// quiet. Returns false when the port is closed, the firmware is unsupported or
        /// communication fails.
        /// </summary>
        public override bool UpdateInventory()
        {
            m_TagInventory.Clear();

            try
            {
                if (!m_Port.IsOpen || m_FwVersionSupport != Version.Support.Supported)
                    return false;

                if (m_Port.BytesToRead != 0)
                {
                    m_IsReadingData++;
                    m_ReceiveBuffer += m_Port.ReadExisting();
                    return true;
                }

                m_IsReadingData = 0;

                // Nothing buffered, so the inventory stays empty.
                if (m_ReceiveBuffer == "")
                    return true;

                // split by lines, only the last one might be incomplete, move it back to rx buffer
                string[] lines = m_ReceiveBuffer.Split(new string[] {m_Port.NewLine}, StringSplitOptions.RemoveEmptyEntries);
                int count = lines.Length;
                // Example: "pass ...\nts=1" splits into two lines; with no trailing "\n", the
                // second goes back into the buffer and count drops to 1, so only the complete line
                // is parsed. Empty entries are dropped, so "\n\n" gives no lines.
                if (m_ReceiveBuffer.EndsWith(m_Port.NewLine))
                {
                    m_ReceiveBuffer = "";
                }
                else
                {
                    m_ReceiveBuffer = lines[--count];
                }

                // process rest of commands
                for (int i = 0; i < count; i++)
                {
                    string message = lines[i];
                        
                    try
                    {
                        System.Text.RegularExpressions.Match m = m_PassingRex.Match(message);
                        if (m.Success)
                        {
                            // Group 1 is the id group: the pattern has no unnamed groups, and .NET
                            // numbers named groups in order of appearance after any unnamed ones.
                            string id = m.Groups[1].Value;
                            DateTime time = DateTime.Now;
                            uint timestamp = 0;
                            // Once Init has learned the device time, a detection is dated as that
                            // time plus the converted timelag; otherwise it gets the PC time of
                            // parsing.
                            if (uint.TryParse(m.Groups["timelag"].Value, out timestamp))
                            {
                                if (m_DeviceTime != DateTime.MinValue)
                                    time = m_DeviceTime.AddMilliseconds(TimestampToMilliseconds(timestamp));
                            }
                            // Example: volts "3v1" becomes "3.1 V" and temp "-5" becomes "-5 °C".
                            string battery = m.Groups["volts"].Value.Replace('v', '.') + " V";
                            string temp = m.Groups["temp"].Value + " °C";

                            m_TagInventory.Add(new TagElement(this, id, battery, temp, time, null));
                            Dbg.Log(Dbg.Level.Detail, this, "New detection received: " + message);
                        }
                        else
                        {
                            Dbg.Log(Dbg.Level.Detail, this, "Received message: " + message);
                            // Other lines, such as the config reply requested by UpdateConfig, can
                            // update the serial number and power through ParseConfig.
                            ParseConfig(message);
                        }
                    }
                    catch
                    {
                        // A line that throws is logged and skipped, and the remaining lines are
                        // still parsed.
                        Dbg.Log(Dbg.Level.Warning, this, "Invalid detection received: " + message);
                    }
                }

                // in case the order of the tags inverted due to timestamps being inaccurate, sort them
                m_TagInventory.Sort(delegate(TagElement e1, TagElement e2) { return e1.DetectionTime.CompareTo(e2.DetectionTime); });

                return true;
            }
            catch (Exception ex)
            {
                SetError("Device communication error: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends the config command without waiting; UpdateInventory parses the reply when it
        /// arrives.
        /// </summary>
        public override bool UpdateConfig()
        {
            if (!m_Port.IsOpen || m_FwVersionSupport != Version.Support.Supported)
                return false;

            SendCommand(m_CmdGetConfig, false, false);
            return true;
        }

        #endregion
        #region Internal Methods

        /// <summary>
        /// Returns true to keep the port open and false to make Connect close it. It sets
        /// m_IsCorrectDevice as soon as the name is accepted, before the version numbers are
        /// parsed, so later failures still leave the device claimed. Early exits return whatever
        /// Dbg.Log returns.
        /// </summary>
        protected override bool Init()
        {
            base.Init();

            m_Port.DiscardInBuffer();
            m_Port.DiscardOutBuffer();
            // Stale input and output are discarded and the receive buffer starts empty, so
            // leftover data is not taken as a reply or a passing.
            m_ReceiveBuffer = "";

            // check command validity; fix up if needed
            if ((SendCommand(m_CmdGetVersion, true, false) ?? "").StartsWith("COMMANDNOTEXISTING;", StringComparison.OrdinalIgnoreCase))
            {
                // uses an NAK already, first byte of "DEBUG;" got lost somewhere
                // so in case there's a buffer error before, add a redundant first byte, and send a regular one
                SendCommand("DEBUG;", true, true);
                SendCommand("DEBUG", true, true);
            }

            // get firmware version
            SetError();
            // The SetError just before clears any error left by the probing above, so LastError
            // shows only failures from here on.
            string answer = SendCommand(m_CmdGetVersion, true, true);
            if (answer == null)
                return Dbg.Log(Dbg.Level.Detail, this, "No reply for " + m_CmdGetVersion);

            System.Text.RegularExpressions.Match m = m_VersionRex.Match(answer);
            if (!m.Success)
                return Dbg.Log(Dbg.Level.Detail, this, "Invalid reply for " + m_CmdGetVersion);
            m_InternalName = m.Groups["name"].Value;
            
            // With a list present, the reported name must equal one of its entries, ignoring case.
            if (m_AllowedVersionNames != null && !Array.Exists(m_AllowedVersionNames, delegate(string e) { return e.Equals(m_InternalName, StringComparison.OrdinalIgnoreCase); }))
                return Dbg.Log(Dbg.Level.Detail, this, "Device name not suitable: " + m_InternalName);
            m_IsCorrectDevice = true;

            string fwString = m.Groups["fw"].Value;
            string hwString = m.Groups["hw"].Value;
            string svnString = m.Groups["svn"].Value;

            int fw, hw;
            if (!int.TryParse(fwString, out fw) || !int.TryParse(hwString, out hw) )
                return Dbg.Log(Dbg.Level.Warning, this, "Could not parse version: " + fwString + " / " + hwString);

            // svn version not available in all devices
            int svn = 0;
            int.TryParse(svnString, out svn);
            // Example: fw 22 with svn 9967 gives Version(2, 2, 9967), and fw 31 without svn gives
            // Version(3, 1, 0); the last digit of fw is the minor part.
            m_FwVersion = new Version(fw / 10, fw % 10, svn);
            m_HardwareVersion = hw;
            UpdateVersionSupport();
            
            m_Serialnumber = null;
            // Defaults that the config and beep replies below may overwrite; 128 of 255 is about
            // 50 percent. Because the fields are set directly, the property setters and their
            // device commands do not run.
            m_ReaderPower = 128;
            m_DetectionBeep = true;
            m_DeviceTime = DateTime.MinValue;
            Dbg.Log(Dbg.Level.Info, this, "Connected to " + m_InternalName + " V" + m_FwVersion.ToString());

            // if not supported, do not even try the extra commands (they're usually not supported)
            if (m_FwVersionSupport == Version.Support.Supported)
            {
                // Firmware from 2.2.9967 on gets GETCONFIG; older firmware gets HELP, and that
                // reply is also passed to ParseConfig.
                m_CmdGetConfig = (m_FwVersion >= new Version("2.2.9967")) ? "GETCONFIG" : "HELP";
                string output = SendCommand(m_CmdGetConfig, true, true);
                // A missing reply keeps the port open but marks the firmware Unsupported, because
                // SetUnsupported returns true.
                if (output == null)
                    return SetUnsupported("No reply for " + m_CmdGetConfig);
                
                // different devices may not support identical commands
                // so not all commands necessarily have to be supported by a device supported
                if (!ParseConfig(output))
                    Dbg.Log(Dbg.Level.Warning, this, "Config unknwon: " + output);

                // in newer firmware
                if (m_FwVersion >= new Version("2.2.9967"))
                {
                    // get detection beep setting
                    SendCommand("TOGGLEBEEP", true, true);
                    // Only the reply to the second of the two TOGGLEBEEP commands is parsed;
                    // "enabled" in it, in any case, means the beep is on.
                    string answer2 = SendCommand("TOGGLEBEEP", true, true);
                    if (answer2 == null)
                        return SetUnsupported("No reply for TOGGLEBEEP");

                    m = m_BeepRex.Match(answer2);
                    if (m.Success)
                        m_DetectionBeep = (m.Groups["beep"].Value.ToLower() == "enabled");
                    else
                        return Dbg.Log(Dbg.Level.Warning, this, "Invalid reply for TOGGLEBEEP: " + answer2);

                    // get device time
                    DateTime post = DateTime.Now;
                    string answer3 = SendCommand("GETTIMESTAMP", true, true);
                    if (answer3 == null)
                        return SetUnsupported("No reply for GETTIMESTAMP");

                    uint timestamp = 0;
                    m = m_TimestampRex.Match(answer3);
                    if (m.Success && uint.TryParse(m.Groups["ts"].Value, out timestamp))
                    {
                        // The PC time is taken before sending, and the device counter in
                        // milliseconds is subtracted, giving the PC time when the counter was
                        // zero. Example: ts=2560 is 10000 ms, so m_DeviceTime lies 10 s before
                        // post.
                        m_DeviceTime = post.AddMilliseconds(-TimestampToMilliseconds(timestamp));
                    }
                    else
                        return Dbg.Log(Dbg.Level.Warning, this, "Invalid reply for GETTIMESTAMP: " + answer3);
                }
            }
            else
            {
                Dbg.Log(Dbg.Level.Warning, this, "Unsupported firmware version: V" + m_FwVersion.ToString());
            }
            return true;
        }

        /// <summary>
        /// Maps power from 0–255 to a two-digit percentage: 128 gives 50.2, rounded to "POWER=50";
        /// 255 gives 100, capped to "POWER=99"; 0 gives "POWER=00". Returns true once the command
        /// was written.
        /// </summary>
        protected override bool UpdateReaderPower()
        {
            if (!m_Port.IsOpen || m_FwVersionSupport != Version.Support.Supported)
                return false;

            double percentage = Math.Round(m_ReaderPower / 255.0 * 100.0, 0);
            if (percentage >= 100.0)
                percentage = 99.0;
            return SendCommand(string.Format("POWER={0:00}", Convert.ToByte(percentage)), false, true) != null;
        }

        protected override bool UpdateDetectionBeep()
        {
            if (!m_Port.IsOpen || m_FwVersionSupport != Version.Support.Supported)
                return false;

            return SendCommand(string.Format("BEEP={0}", (m_DetectionBeep ? 1 : 0)), false, true) != null;
        }

        /// <summary>
        /// Returns whether config matched. On a match the serial number becomes "A" plus sn, e.g.
        /// "A1234", and power maps back to 0–255 with integer math: 50 gives 127 and 100 gives 255.
        /// A percentage above 100 makes Convert.ToByte throw OverflowException to the caller.
        /// </summary>
        protected bool ParseConfig(string config)
        {
            System.Text.RegularExpressions.Match m = m_ConfigRex.Match(config);
            if (m.Success)
            {
                m_Serialnumber = string.Format("A{0}", m.Groups["sn"].Value);
                int power;
                if (Int32.TryParse(m.Groups["power"].Value, out power))
                    m_ReaderPower = Convert.ToByte( power * 255 / 100);
            }

            return m.Success;
        }

        /// <summary>
        /// Returns null when the port is closed or the write or read throws, which also sets
        /// LastError. Returns "" when no reply is awaited, and otherwise the next line without its
        /// "\n". A reply that misses the read timeout throws, so it also gives null.
        /// </summary>
        protected string SendCommand(string command, bool waitForReply = true, bool doLog = true)
        {
            if (!m_Port.IsOpen)
                return null;

            try
            {
                if (doLog)
                    Dbg.Log(Dbg.Level.Detail, this, "Sending: " + command);
                // The input buffer is discarded before the write, so a stale or unrelated line
                // that arrived earlier is never taken as this command's reply, and no part of the
                // reply is lost.
                if (waitForReply)
                    m_Port.DiscardInBuffer();
                m_Port.WriteLine(command);
                if (waitForReply)
                {
                    string ret = m_Port.ReadLine();
                    if (doLog)
                        Dbg.Log(Dbg.Level.Detail, this, "   ... received: " + ret);
                    return ret;
                }
                return "";
            }
            catch (Exception ex)
            {
                SetError("Device communication error: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Treats the device counter as 256 ticks per second: 384 gives 1500 ms and 2560 gives
        /// 10000 ms.
        /// </summary>
        protected double TimestampToMilliseconds(uint timestamp)
        {
            return timestamp / 256.0 * 1000.0;
        }
        #endregion
    }
    #endregion

}
