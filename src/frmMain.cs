/*
 * Runs the main window of a tray tool that polls connected tag readers, tracks the tags they
 * report, keeps a detection history and an inventory compared against imported tag lists, and can
 * type selected tag fields into the focused application through SendKeys. Timers drive the flow:
 * tmrRead polls readers through UpdateTags, tmrAutoConnect rechecks hardware and reconnects,
 * tmrWriteReaderSettings and tmrReadReaderSettings debounce writes and refresh reader
 * configuration, and tmrStartDelay ends the startup phase. Shared state includes m_Readers, whose
 * order UpdateReaderStatus expects to match the rows of lvwReaders, plus m_ConnectedReaders,
 * m_ActiveTags, m_TagHistory, m_TagInventory and m_InventoryFiles. While m_FlashingReader is set,
 * polling, connecting, tab switching and closing are blocked. Settings persist under the current
 * user's registry through OpenSettingsRegistryKey, and LoadSettings holds m_LockUpdate so the many
 * change handlers it triggers do no work until it finishes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Collections.Generic;
using rractiveLib;
using System.Text.RegularExpressions;
using System.Threading;
using TagReaderKeyboard.Properties;
using System.Reflection;
using Microsoft.Win32;

namespace TagReaderKeyboard
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// These are only initial capacities for the lists and the dictionary. They are not limits,
        /// and every collection grows past them as tags arrive.
        /// </summary>
        const int DEFAULTCAP_HISTORY = 255;
        const int DEFAULTCAP_INVENTORY = 255;
        const int DEFAULTCAP_TAGS = 32;
        /// <summary>
        /// Filter for the tag file dialogs. The save and log code writes ";"-separated text when
        /// the chosen extension is .csv and tab-separated text for anything else.
        /// </summary>
        const string TAGFILE_FILTER = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
        const string FIRMWAREFILE_FILTER = "Fimware Files (*.rrfw; *.bin)|*.rrfw;*.bin";
        /// <summary>
        /// Both names come from the assembly's company and product attributes. They form the
        /// registry path Software\&lt;company&gt;\&lt;product&gt;, and the product name is also the
        /// value name used in the Run key for autostart.
        /// </summary>
        static string REGISTRY_COMPANY_NAME = Application.CompanyName;
        static string REGISTRY_APP_NAME = Application.ProductName;

        /// <summary>
        /// Relative chip-file and log-file paths typed into the settings are resolved against this
        /// folder, not against the current working directory.
        /// </summary>
        static string APPLICATION_PATH = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Per-user data folder under the roaming application data, for example
        /// ...\AppData\Roaming\&lt;company&gt;\&lt;product&gt;. The constructor creates it together
        /// with its Firmware subfolder.
        /// </summary>
        static string DATA_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine(Application.CompanyName, Application.ProductName));
        /// <summary>
        /// Firmware folder shipped next to the executable. It is passed to VersionManager together
        /// with the per-user folder on the next line.
        /// </summary>
        static string DELIVERED_FIRMWARE_PATH = Path.Combine(APPLICATION_PATH, "Firmware");
        static string DEFAULT_FIRMWARE_PATH = Path.Combine(DATA_PATH, "Firmware");
        static string DEFAULT_FILE_PATH = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// Text registered as a window message. A second instance broadcasts it through
        /// ActivateRunningApplication, and WndProc answers it by showing this form.
        /// </summary>
        static string MESSAGE_ACTIVATE = String.Concat("__ACTIVATE:", Application.ProductName);

        /// <summary>
        /// Standard Win32 device-change message and the two event codes for device arrival and
        /// removal. WndProc reacts to these by starting tmrHardwareChanged.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// Milliseconds a tag stays active after its last detection before UpdateTags drops it from
        /// m_ActiveTags. LoadSettings overwrites it from the DetectionActiveTime registry value,
        /// whose default is also 2000.
        /// </summary>
        private int m_TagActiveTime = 2000;
        /// <summary>
        /// Sample tag used twice. The constructor reads its properties by reflection to fill the
        /// Example column of the keyboard parts list, and KeyboardSettingsUpdated feeds it to
        /// GenerateTagKeys to build the preview text.
        /// </summary>
        private TagElement m_ExampleTag = new TagElement(new ReaderActiveManagementBox(), "AAA123", "2.73 V", "22 °C", DateTime.Now, "100");

        /// <summary>
        /// Device list from the last full enumeration. CheckHardware compares its count with a
        /// fresh list to decide whether a rescan is needed.
        /// </summary>
        private List<USBDevice> m_AvailableDevices;
        /// <summary>
        /// Every known reader, connected or not. UpdateReaderStatus finds a reader's row by its
        /// index here, so items are added and removed in step with lvwReaders.
        /// </summary>
        private List<Reader> m_Readers;
        /// <summary>
        /// Readers that UpdateTags polls. It is always a subset of m_Readers and is maintained only
        /// by ConnectReader and DisconnectReader.
        /// </summary>
        private List<Reader> m_ConnectedReaders;
        /// <summary>
        /// Reader of the selected lvwReaders row, or null. The connect, flash and reset buttons and
        /// the details panel all act on it.
        /// </summary>
        private Reader m_SelectedReader = null;
        /// <summary>
        /// Reader whose firmware is being written, or null. While it is set, polling, auto-connect,
        /// hardware rescans, tab changes and closing are suppressed.
        /// </summary>
        private Reader m_FlashingReader;

        /// <summary>
        /// TagElement property names to type, in the user's chosen order. An empty list makes
        /// IsKeyboardActive false and GenerateTagKeys return null.
        /// </summary>
        private List<String> m_KeyboardDataElements;

        /// <summary>
        /// Maps tag ID to start number. It is filled from the chip file and from manual
        /// assignments, and UpdateTagStartNum reads and writes it.
        /// </summary>
        private Dictionary<String, String> m_TagNumbers;

        /// <summary>
        /// Tags currently seen by a reader. Entries expire after m_TagActiveTime ms without
        /// detection.
        /// </summary>
        private List<TagElement> m_ActiveTags;
        /// <summary>
        /// Every detection, newest first. The same tag can appear more than once, which is why its
        /// rows are keyed by TagElement.Key rather than by ID.
        /// </summary>
        private List<TagElement> m_TagHistory;
        /// <summary>
        /// Session tags and tags from loaded files, one entry per ID. Rows in lvwTagInventory are
        /// keyed by tag ID.
        /// </summary>
        private List<TagElement> m_TagInventory;
        /// <summary>
        /// Tags detected during this session, that is, the tags whose IsInCurrent flag is set.
        /// </summary>
        private List<TagElement> m_CurrentInventory;
        // Set here, since Mono raises ColumnWidthChanged already inside InitializeComponent.
        private List<List<TagElement>> m_InventoryFiles = new List<List<TagElement>>();
        /// <summary>
        /// Rising sequence number given to each new detection. Unsorted lists order by Index
        /// descending, so the newest detection comes first, while file-loaded tags get negative
        /// indices and sort last.
        /// </summary>
        private int m_TagIndex = 0;
        /// <summary>
        /// Number of distinct IDs in the history, shown in the history toolbar count.
        /// </summary>
        private int m_TagHistoryUniqueCount = 0;

        private VersionManager m_VersionManager;

        /// <summary>
        /// Read from the GeneralIntVers registry value. It only controls whether the Pack Firmware
        /// button is visible.
        /// </summary>
        private bool m_InternalVers = false;

        /// <summary>
        /// True when the registry has no GeneralRunAsAdmin value, meaning settings were never
        /// saved. The constructor then opens the Settings tab first.
        /// </summary>
        private bool m_FirstRun = true;
        /// <summary>
        /// Set once Exit has committed to closing, so that the FormClosing raised by
        /// Application.Exit passes straight through.
        /// </summary>
        private bool m_Closing = false;
        /// <summary>
        /// While set, ChipFileUpdated and KeyboardSettingsUpdated return at once. This stops
        /// control changes made in code from triggering file reloads or rebuilds midway.
        /// </summary>
        private bool m_LockUpdate = false;
        /// <summary>
        /// Checked by UpdateReaderSettings. It is held while lvwReaders_SelectedIndexChanged copies
        /// a reader's values into the settings controls, including across its Application.DoEvents
        /// call.
        /// </summary>
        private bool m_LockReaderUpdate = false;
        /// <summary>
        /// True for the first 2000 ms, until tmrStartDelay fires. During that time IsKeyboardActive
        /// is false and connection popups are suppressed.
        /// </summary>
        private bool m_Startup = true;

        /// <summary>
        /// Time of the last popup marked important. Status suppresses every popup for 2000 ms after
        /// it.
        /// </summary>
        private DateTime m_LastImportantMessage = DateTime.MinValue;
        /// <summary>
        /// Gate for SetVisibleCore. The form cannot become visible until ShowForm sets this, which
        /// is how the application starts hidden in the tray.
        /// </summary>
        private bool m_AllowShowForm = false;

        private uint m_MessageActivate;
        /// <summary>
        /// Cell markers in the inventory's Current column and per-file columns: present or absent.
        /// </summary>
        private const string STR_YES = "X";
        private const string STR_NO = "--";


        /// <summary>
        /// The order of steps matters here. Collections and the keyboard parts list must exist
        /// before LoadSettings fills them, settings must be loaded before the list and status
        /// refreshes, and hardware enumeration and timers start last, once the window handle
        /// exists.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            // Unhandled exceptions on the UI thread are reported through ErrorMessage instead of
            // ending the process.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            // RegisterWindowMessage returns the same id for the same string in every process.
            // WndProc can therefore recognise the broadcast sent by ActivateRunningApplication
            // from another instance.
            m_MessageActivate = WinAPI.RegisterWindowMessage(MESSAGE_ACTIVATE);

            m_Readers = new List<Reader>();
            m_ConnectedReaders = new List<Reader>();
            m_TagNumbers = new Dictionary<string, string>(DEFAULTCAP_TAGS);
            m_ActiveTags = new List<TagElement>(DEFAULTCAP_TAGS);
            m_TagHistory = new List<TagElement>(DEFAULTCAP_HISTORY);
            m_TagInventory = new List<TagElement>(DEFAULTCAP_INVENTORY);
            m_CurrentInventory = new List<TagElement>(DEFAULTCAP_INVENTORY);
            m_InventoryFiles = new List<List<TagElement>>();

            m_VersionManager = new VersionManager(DEFAULT_FIRMWARE_PATH, DELIVERED_FIRMWARE_PATH);
            m_VersionManager.NewFirmwareDownloaded += new EventHandler(VersionManager_NewFirmwareDownloaded);
            m_VersionManager.OnlineCheckFinished += new EventHandler(VersionManager_OnlineCheckFinished);

            Icon = Properties.Resources.rrkbd_icon;
            ntiNotify.Icon = Properties.Resources.rrkbd_inactive;

            // Directory.CreateDirectory does nothing when a folder already exists, and any other
            // failure is ignored here, so startup continues without the data folders.
            try
            {
                Directory.CreateDirectory(DATA_PATH);
                Directory.CreateDirectory(DEFAULT_FIRMWARE_PATH);
            }
            catch { }

            var version = Application.ProductVersion.Split('.');
            lblVersion.Text = String.Format("Version {0}.{1}.{2}", version[0], version[1], version[2]);

            // Builds one keyboard part per history column except the position column. Each part's
            // Name is the column Tag, which is a TagElement property name, and its Tag is its
            // order index 0..4. Only Tag ID starts checked. Every column Tag must name a public
            // TagElement property, or GetProperty returns null and the example lookup throws.
            int keyIndex = 0;
            foreach (ColumnHeader column in lvwTagHistory.Columns)
            {
                if (column == chdTagHistoryPos) continue;
                var propertyName = (string)column.Tag;
                var item = new ListViewItem("") { Name = propertyName, Tag = keyIndex++, Checked = column == chdTagHistoryTag };
                item.SubItems.Add(column.Text);
                item.SubItems.Add(typeof(TagElement).GetProperty(propertyName).GetValue(m_ExampleTag, null).ToString());
                lvwKeyboardParts.Items.Add(item);
            }

            // Sorting by the integer order index in each item's Tag lets LoadSettings and the move
            // buttons reorder parts just by changing Tags and calling Sort.
            lvwKeyboardParts.ListViewItemSorter = new KeyboardPartsComparer();
            m_KeyboardDataElements = new List<string>(lvwKeyboardParts.Items.Count);

            // Loading settings can change part order and checks. KeyboardSettingsUpdated, called
            // at its end, then turns those into m_KeyboardDataElements.
            LoadSettings();
            if (m_FirstRun) tctTabs.SelectedTab = tpgSettings;

            TagListsUpdated();
            ResetTagInventory();
            // Called with null arguments only to set the initial device-panel state. With no
            // reader selected, the details group box is hidden and Connect is disabled.
            lvwReaders_SelectedIndexChanged(null, null);

            // When starting minimized, only a balloon appears and the form stays hidden because
            // m_AllowShowForm is still false.
            if (chkGeneralRunMinimized.Checked)
                PopupMessage("Application started.");
            else
                ShowForm();

            // Update
            m_VersionManager.Init();
            // The online check runs only when the user allows it. The local firmware check runs on
            // every start.
            if (chkGeneralOnlineCheck.Checked) m_VersionManager.CheckLatestOnlineVersion();
            m_VersionManager.CheckLatestOfflineVersion();

            // Device connection
            Status("Enumerating devices...", StatusType.Waiting);
            // First full device enumeration (checkExisting is false). m_Startup is still true, so
            // it shows no "Hardware change detected" popup.
            CheckHardware();

            // The window handle is passed to UsbNotification before the timers start. Hardware
            // changes are then handled through WndProc and tmrHardwareChanged.
            UsbNotification.RegisterUsbDeviceNotification(this.Handle);
            tmrAutoConnect.Start();
            tmrRead.Start();
            tmrReadReaderSettings.Start();
            tmrStartDelay.Start();
        }

        /// <summary>
        /// Shows every unhandled UI-thread exception as a modal error, with the exception text
        /// appended by ErrorMessage.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ErrorMessage("An unhandled error occoured. You should restart the application if possible.\n\nPlease report this to support@pelvanor.com. Thanks!", e.Exception);
        }

        /// <summary>
        /// The link is disabled only by llbGeneralOnlineCheck_LinkClicked. Message boxes therefore
        /// appear only for a check the user started, while the automatic check at startup just
        /// refreshes reader rows. A null download version means the server could not be reached,
        /// and a null download file name means nothing new was fetched.
        /// </summary>
        void VersionManager_OnlineCheckFinished(object sender, EventArgs e)
        {
            if (!llbGeneralOnlineCheck.Enabled)
            {
                Cursor = Cursors.Default;
                llbGeneralOnlineCheck.Enabled = true;
                
                if (m_VersionManager.FirmwareDownloadVersion == null)
                {
                    ErrorMessage("Error connecting to sellaro servers. Please check your internet connection.", null);
                }
                else if (m_VersionManager.FirmwareDownloadFilename == null)
                {
                    MessageBox.Show("No new sellaro ActiveBox firmware is available online."+(m_VersionManager.FirmwareLatestFilename != null ? "\n\nYou have already the latest firmware file locally available:\n   "+Path.GetFileName(m_VersionManager.FirmwareLatestFilename) : ""), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format("A new firmware file was downloaded:\n     {0}", Path.GetFileName(m_VersionManager.FirmwareDownloadFilename)), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            // Reader rows are refreshed in both cases, so "Update available!" reflects the latest
            // firmware version that VersionManager now knows.
            foreach (var reader in m_Readers)
                UpdateReaderStatus(reader);
        }

        void VersionManager_NewFirmwareDownloaded(object sender, EventArgs e)
        {
            // Only a balloon is shown, so the user is told about a new firmware even while the
            // window is hidden in the tray.
            PopupMessage(String.Concat("A new ActiveBox firmware V", m_VersionManager.FirmwareDownloadVersion, " is available and was downloaded to your harddisk.\n\nPlease connect your hardware and perform a firmware update in the Devices tab."));
        }

        /// <summary>
        /// Appends the exception message when there is one, logs the full text at error level, and
        /// shows a modal box owned by this form.
        /// </summary>
        private void ErrorMessage(string message, Exception e)
        {
            if (e != null) message += "\n\n" + e.Message;
            Dbg.Log(Dbg.Level.Error, null, message, e);
            MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Opens HKCU\Software with write access and walks into the company and product subkeys,
        /// creating each one. CreateSubKey opens an existing key, so repeated calls are harmless.
        /// With create false, it returns null as soon as either subkey is missing, without creating
        /// anything.
        /// </summary>
        public static RegistryKey OpenSettingsRegistryKey(bool create = true)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software", true);
            if (!create && key.OpenSubKey(REGISTRY_COMPANY_NAME) == null) return null;
            key.CreateSubKey(REGISTRY_COMPANY_NAME); key = key.OpenSubKey(REGISTRY_COMPANY_NAME, true);
            if (!create && key.OpenSubKey(REGISTRY_APP_NAME) == null) return null;
            key.CreateSubKey(REGISTRY_APP_NAME); key = key.OpenSubKey(REGISTRY_APP_NAME, true);
            return key;
        }

        private void PopupMessage(string message)
        {
            // The balloon is removed by tmrHideTip rather than by the timeout argument. Restarting
            // that timer below gives each new message the full 3000 ms.
            ntiNotify.BalloonTipText = message;
            ntiNotify.ShowBalloonTip(0);
            tmrHideTip.Stop(); tmrHideTip.Start();
        }

        /// <summary>
        /// Updates the status text and icon, and returns whether the text changed. A popup appears
        /// only when the text changed, one was requested, and more than 2000 ms have passed since
        /// the last important popup. For example, after "Disconnected from ..." (important), a
        /// "Connected to ..." popup 1 s later is skipped, although the status bar still shows it.
        /// </summary>
        private bool Status(string message, StatusType type, bool popupMessage = false, bool importantMessage = false)
        {
            bool statusChanged = message != tslStatus.Text;
            tslStatus.Text = message;
            if (type == StatusType.Waiting) tslStatus.Image = Resources.hourglass;
            else if (type == StatusType.Connected) tslStatus.Image = Resources.connect;
            else if (type == StatusType.Error) tslStatus.Image = Resources.error;
            else tslStatus.Image = null;
            // Paints the strip at once. Status is often called just before blocking work such as
            // connecting or scanning, when normal painting would wait.
            stsStatus.Update();

            if (statusChanged && popupMessage)
            {
                if (DateTime.Now.Subtract(m_LastImportantMessage).TotalMilliseconds > 2000)
                {
                    Dbg.Log(type == StatusType.Error ? Dbg.Level.Error : Dbg.Level.Info, null, message);
                    if (importantMessage) m_LastImportantMessage = DateTime.Now;
                    PopupMessage(message);
                }
            }

            return statusChanged;
        }

        #region Settings
        /// <summary>
        /// Writes every setting into the product registry key. SetValue stores bools and decimals
        /// as strings and ints as DWORDs, and LoadSettings reads them back with Convert.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                RegistryKey key = OpenSettingsRegistryKey();
                key.SetValue("GeneralAutostart", chkGeneralRunWithWindows.Checked);
                key.SetValue("GeneralRunMinimized", chkGeneralRunMinimized.Checked);
                key.SetValue("GeneralRunAsAdmin", chkGeneralRunAsAdmin.Checked);
                key.SetValue("GeneralOnlineVersionCheck", chkGeneralOnlineCheck.Checked);
                key.SetValue("DeviceAutoShutdown", chkGeneralAutoShutdown.Checked);

                key.SetValue("KeyboardEnabled", chkKeyboardActive.Checked);
                key.SetValue("KeyboardPrefix", cbxKeyboardPrefix.SelectedIndex);
                key.SetValue("KeyboardSeparator", cbxKeyboardSeparator.SelectedIndex);
                key.SetValue("KeyboardPostfix", cbxKeyboardPostfix.SelectedIndex);
                // Each part is stored as "order:checked" under KeyboardParts plus its property
                // name. For example, KeyboardPartsID could hold "1:True".
                foreach (ListViewItem item in lvwKeyboardParts.Items)
                {
                    key.SetValue("KeyboardParts" + item.Name, String.Format("{0}:{1}", item.Tag, item.Checked));
                }

                key.SetValue("DetectionBeep", chkTagBeep.Checked);
                key.SetValue("DetectionStartnum", chkTagChipFile.Checked);
                key.SetValue("DetectionStartnumFile", tbxTagChipFile.Text);
                key.SetValue("DetectionLog", chkTagLogFile.Checked);
                key.SetValue("DetectionLogFile", tbxTagLogFile.Text);
                key.SetValue("DetectionLowBatVoltage", nudTagLowBatVoltage.Value);
                key.SetValue("DetectionInterval", tmrRead.Interval);
                key.SetValue("DetectionActiveTime", m_TagActiveTime);

                key.SetValue("LogLevel", (int)Dbg.LogLevel);
                // The last folder used by the tag file dialogs. osfdTagFile_FileOk keeps it
                // current.
                key.SetValue("PathTagFile", sfdTagFile.InitialDirectory);
            }
            catch (Exception e)
            {
                ErrorMessage("Could not save application settings to registry.", e);
            }
        }

        /// <summary>
        /// Sets defaults first, so the combos hold valid indices even if the registry read fails
        /// partway. m_LockUpdate is held across all control changes, and ChipFileUpdated,
        /// LogFileUpdated and KeyboardSettingsUpdated each run once afterwards with the final
        /// values.
        /// </summary>
        private void LoadSettings()
        {
            m_LockUpdate = true;
            try
            {
                cbxKeyboardPrefix.SelectedIndex = 0;
                cbxKeyboardPostfix.SelectedIndex = 1;
                cbxReaderRegion.SelectedIndex = 0;

                RegistryKey key = OpenSettingsRegistryKey();
                // Settings count as never saved when the GeneralRunAsAdmin value is absent, since
                // SaveSettings always writes it.
                m_FirstRun = key.GetValue("GeneralRunAsAdmin", null) == null;
                // Reports the actual elevation of the running process, not the saved "Run as
                // administrator" choice.
                lblAdmin.Text = String.Format("TagReaderKeyboard is currently{0} running as administrator.", UacHelper.IsProcessElevated ? "" : " not");

                m_InternalVers = Convert.ToBoolean(key.GetValue("GeneralIntVers", false));
                tsbDevicePackFirmware.Visible = m_InternalVers;

                chkGeneralRunWithWindows.Checked = Convert.ToBoolean(key.GetValue("GeneralAutostart", false));
                chkGeneralRunMinimized.Checked = Convert.ToBoolean(key.GetValue("GeneralRunMinimized", false));
                chkGeneralRunAsAdmin.Checked = Convert.ToBoolean(key.GetValue("GeneralRunAsAdmin", false));
                chkGeneralOnlineCheck.Checked = Convert.ToBoolean(key.GetValue("GeneralOnlineVersionCheck", true));
                chkGeneralAutoShutdown.Checked = Convert.ToBoolean(key.GetValue("DeviceAutoShutdown", true));

                chkKeyboardActive.Checked = Convert.ToBoolean(key.GetValue("KeyboardEnabled", true));
                // The indices follow PREPOSTFIX_KEYS. The defaults are prefix <None> (0),
                // separator Tab (2) and postfix Return (1).
                cbxKeyboardPrefix.SelectedIndex = Convert.ToByte(key.GetValue("KeyboardPrefix", 0));
                cbxKeyboardSeparator.SelectedIndex = Convert.ToByte(key.GetValue("KeyboardSeparator", 2));
                cbxKeyboardPostfix.SelectedIndex = Convert.ToByte(key.GetValue("KeyboardPostfix", 1));
                // Tracks which order slots are taken, so every part ends up with a unique order
                // index. An out-of-range stored index becomes 0, and a taken one moves to the
                // first free slot. For example, stored orders 0, 0, 2 become 0, 1, 2, and the Sort
                // that closes this loop puts the list in that order.
                var setIndices = new List<bool>(new bool[lvwKeyboardParts.Items.Count]);
                foreach (ListViewItem item in lvwKeyboardParts.Items)
                {
                    // A missing value reads as "", which splits into no parts. The item then keeps
                    // the order and check state it got in the constructor.
                    var parts = Convert.ToString(key.GetValue("KeyboardParts" + item.Name, "")).Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length >= 2)
                    {
                        int tag = 0; int.TryParse(parts[0], out tag);
                        if (tag < 0 || tag >= setIndices.Count) tag = 0;
                        if (setIndices[tag]) tag = setIndices.FindIndex(delegate(bool e) { return !e; });
                        setIndices[tag] = true;
                        item.Tag = tag;
                        item.Checked = Convert.ToBoolean(parts[1]);
                    }
                } lvwKeyboardParts.Sort();

                chkTagBeep.Checked = Convert.ToBoolean(key.GetValue("DetectionBeep", true));
                chkTagChipFile.Checked = Convert.ToBoolean(key.GetValue("DetectionStartnum", false));
                tbxTagChipFile.Text = Convert.ToString(key.GetValue("DetectionStartnumFile", ""));
                chkTagLogFile.Checked = Convert.ToBoolean(key.GetValue("DetectionLog", false));
                tbxTagLogFile.Text = Convert.ToString(key.GetValue("DetectionLogFile", ""));
                nudTagLowBatVoltage.Value = Convert.ToDecimal(key.GetValue("DetectionLowBatVoltage", 2.4));
                // Reader polling interval in milliseconds. The default of 100 ms means UpdateTags
                // runs about ten times a second.
                tmrRead.Interval = Convert.ToInt32(key.GetValue("DetectionInterval", 100));
                m_TagActiveTime = Convert.ToInt32(key.GetValue("DetectionActiveTime", 2000));
                // The save and open tag dialogs share one remembered folder, which defaults to the
                // user's Documents folder.
                sfdTagFile.InitialDirectory = Convert.ToString(key.GetValue("PathTagFile", DEFAULT_FILE_PATH));
                ofdTagFile.InitialDirectory = Convert.ToString(key.GetValue("PathTagFile", DEFAULT_FILE_PATH));

                // The combo index and the log level differ by one, except that index 0 stands for
                // Disabled. For example, the level value 4 shows as index 3, "Default".
                // cbxDebugLogLevel_SelectedIndexChanged applies the reverse mapping.
                cbxDebugLogLevel.SelectedIndex = (Dbg.LogLevel == Dbg.Level.Disabled ? 0 : ((int)Dbg.LogLevel) - 1);

                // These handlers are called directly because CheckedChanged fires only when a
                // value actually changes. The calls sync the auto-connect icon, the Run key entry,
                // the enabled states, and the read-only state and status of both file boxes with
                // what was loaded.
                tsbReaderAutoConnect_CheckedChanged(null, null);
                chkRunWithWindows_CheckedChanged(null, null);
                chkKeyboardActive_CheckedChanged(null, null);
                tbxTag_TextChanged(tbxTagLogFile, null); tbxTag_TextChanged(tbxTagChipFile, null);
                chkTag_CheckedChanged(chkTagLogFile, null); chkTag_CheckedChanged(chkTagChipFile, null);
            }
            catch (Exception e)
            {
                ErrorMessage("Error loading application settings from registry.", e);
            }
            // With the lock released, the chip file is read once, the debug log label is
            // refreshed, and the keyboard part order and preview are rebuilt from the loaded
            // controls.
            m_LockUpdate = false;
            ChipFileUpdated();
            LogFileUpdated();
            KeyboardSettingsUpdated();
        }
        #endregion

        #region General
        /// <summary>
        /// Timers stop first so that no poll or settings tick touches a reader while it is being
        /// closed. The while loop is used because DisconnectReader removes each reader from
        /// m_ConnectedReaders, which rules out a foreach.
        /// </summary>
        private void PrepareExit()
        {
            tmrRead.Stop();
            tmrAutoConnect.Stop();
            tmrReadReaderSettings.Stop();
            tmrWriteReaderSettings.Stop();

            while (m_ConnectedReaders.Count > 0)
            {
                DisconnectReader(m_ConnectedReaders[0]);
            }
        }

        /// <summary>
        /// Only a user close, such as the title-bar X, asks for confirmation. Other reasons, such
        /// as Windows shutdown or the Application.Exit called from Exit itself, pass ask false. The
        /// close is cancelled whenever Exit refuses, for example during flashing.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSettings();
            e.Cancel = !Exit(e.CloseReason == CloseReason.UserClosing);
        }

            #region Tray Menu
        /// <summary>
        /// Minimizing hides the window into the tray instead of the taskbar. Settings are saved at
        /// that point too.
        /// </summary>
        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                SaveSettings();
                Hide();
                PopupMessage("Minimized to system tray.");
            }
            tctTabs.Refresh();
        }

        /// <summary>
        /// The timer is stopped for the duration of the work because UpdateTags calls
        /// Application.DoEvents while typing. That could otherwise run another tick in the middle
        /// of this one. During flashing, only the update progress is shown and readers are not
        /// polled.
        /// </summary>
        private void tmrRead_Tick(object sender, EventArgs e)
        {
            tmrRead.Stop();

            if (m_FlashingReader == null)
            {
                UpdateTags();
            }
            else
            {
                pgbDeviceUpdate.Value = m_FlashingReader.ProgressValue;
                lblDeviceUpdate.Text = String.Format("{0}%", m_FlashingReader.ProgressValue);
            }

            // Runs on every tick, so the debug log size label stays current.
            LogFileUpdated();
            tmrRead.Start();
        }

        /// <summary>
        /// One-shot timer, started by WndProc on each device arrival or removal. Several messages
        /// that arrive before it ticks lead to a single full rescan, and no rescan happens while
        /// firmware is being written.
        /// </summary>
        private void tmrHardwareChanged_Tick(object sender, EventArgs e)
        {
            tmrHardwareChanged.Stop();
            if (m_FlashingReader == null) CheckHardware();
        }
        #endregion

        #region Tray Icon

        /// <summary>
        /// Runs every 2000 ms. CheckHardware(true) checks only the readers already known and does
        /// not enumerate all devices. AutoConnect then connects any supported reader that is not
        /// connected, and the timer restarts only after this work ends.
        /// </summary>
        private void tmrAutoConnect_Tick(object sender, EventArgs e)
        {
            tmrAutoConnect.Stop();
            CheckHardware(true);
            AutoConnect();
            UpdateStatus();
            tmrAutoConnect.Start();
        }

        /// <summary>
        /// Disconnecting by hand also turns auto-connect off, since the next auto-connect tick
        /// would otherwise reconnect at once. Connecting turns auto-connect on only when this
        /// connection makes every reader connected. For example, with 3 readers and 2 already
        /// connected, 2 &gt;= 3 - 1 holds.
        /// </summary>
        private void tsbDeviceConnect_Click(object sender, EventArgs e)
        {
            if (m_SelectedReader == null || m_FlashingReader != null) return;
            if (m_SelectedReader.IsConnected)
            {
                tsbReaderAutoConnect.Checked = false;
                DisconnectReader(m_SelectedReader);
            }
            else
            {
                Cursor = Cursors.WaitCursor;
                Status("Connecting to device...", StatusType.Waiting);
                tsbReaderAutoConnect.Checked = m_ConnectedReaders.Count >= m_Readers.Count - 1;
                ConnectReader(m_SelectedReader);
                Cursor = Cursors.Default;
            }
        }

        private void ntiNotify_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowForm();
        }

        /// <summary>
        /// Hiding and showing the notify icon again dismisses any balloon still on screen.
        /// </summary>
        private void tmrHideTip_Tick(object sender, EventArgs e)
        {
            tmrHideTip.Stop();
            ntiNotify.Visible = false;
            ntiNotify.Visible = true;
        }

        private void tmiTrayOptions_Click(object sender, EventArgs e)
        {
            ShowForm();
        }

        /// <summary>
        /// Also raised when tslStatusKeyboard_DoubleClick toggles the menu item. UpdateStatus then
        /// refreshes the keyboard indicator and tray icon, which depend on IsKeyboardActive.
        /// </summary>
        private void tmiTrayPauseKeyboard_CheckedChanged(object sender, EventArgs e)
        {
            PopupMessage("Keyboard emulation "+(tmiTrayPauseKeyboard.Checked ? "paused" : "resumed")+".");
            UpdateStatus();
        }

        private void tmiTrayExit_Click(object sender, EventArgs e)
        {
            Exit(true);
        }
        #endregion

        /// <summary>
        /// The flag must be set before Show, because Show goes through SetVisibleCore, which would
        /// otherwise force the form to stay hidden.
        /// </summary>
        private void ShowForm()
        {
            m_AllowShowForm = true;
            Show();
            WindowState = FormWindowState.Normal;
            this.Activate();
        }

        /// <summary>
        /// Until ShowForm sets m_AllowShowForm, every request to make the form visible is turned
        /// into false, so the window stays hidden in the tray.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(m_AllowShowForm ? value : false);
        }

        /// <summary>
        /// Base processing runs first. Device arrival and removal only start tmrHardwareChanged,
        /// and the scan happens on its tick. The activation message shows the form and returns 1,
        /// which is what ActivateRunningApplication checks for.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_DEVICECHANGE)
            {
                int eventType = (int)m.WParam;
                if (eventType == DBT_DEVICEARRIVAL || eventType == DBT_DEVICEREMOVECOMPLETE)
                {
                    tmrHardwareChanged.Start();
                    return;
                }
            }
            else if (m.Msg == m_MessageActivate)
            {
                ShowForm();
                m.Result = (IntPtr)1;
            }
        }

        /// <summary>
        /// Static, so it can be called before this instance's form exists. It broadcasts the
        /// registered activation message and reports true when the reply equals the 1 that WndProc
        /// returns.
        /// </summary>
        public static bool ActivateRunningApplication()
        {
            uint message = WinAPI.RegisterWindowMessage(MESSAGE_ACTIVATE);
            return WinAPI.SendMessage(WinAPI.HWND_BROADCAST, message, IntPtr.Zero, IntPtr.Zero) == (IntPtr)1;
        }

        /// <summary>
        /// With ask false, as for shutdown or programmatic closes, the confirmation question is
        /// skipped. While flashing, closing is always refused. Once m_Closing is set, later
        /// calls, such as the FormClosing triggered by Application.Exit, pass through without
        /// asking again.
        /// </summary>
        private bool Exit(bool ask)
        {
            if (m_Closing) return true;
            if (m_FlashingReader != null) return false;

            if (ask && MessageBox.Show(this, "You are going to terminate TagReaderKeyboard.\n\nAre you sure?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;

            // The flag is set before SaveSettings, PrepareExit and Application.Exit. The
            // FormClosing raised by Application.Exit re-enters Exit and must return true without
            // asking again.
            m_Closing = true;
            SaveSettings();
            PrepareExit();
            Application.Exit();
            return true;
        }
        #endregion

        #region Options
        /// <summary>
        /// Enables or disables the keyboard options and the tray pause item. The checkbox is hidden
        /// in the form layout, so its state normally comes only from the KeyboardEnabled registry
        /// value.
        /// </summary>
        private void chkKeyboardActive_CheckedChanged(object sender, EventArgs e)
        {
            bool active = chkKeyboardActive.Checked;
            tmiTrayPauseKeyboard.Enabled = active;
            cbxKeyboardPrefix.Enabled = active;
            cbxKeyboardPostfix.Enabled = active;
            cbxKeyboardSeparator.Enabled = active;
            UpdateStatus();
        }

        /// <summary>
        /// Writes or removes a value named after the product under HKCU Run, pointing at the
        /// current executable. DeleteValue throws when the value is missing, so it is called only
        /// if the value exists.
        /// </summary>
        private void chkRunWithWindows_CheckedChanged(object sender, EventArgs e)
        {
            string startKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(startKey, true);
                if (chkGeneralRunWithWindows.Checked) key.SetValue(REGISTRY_APP_NAME, Application.ExecutablePath);
                else if (key.GetValue(REGISTRY_APP_NAME) != null) key.DeleteValue(REGISTRY_APP_NAME);
            }
            catch (Exception ex)
            {
                ErrorMessage("Could not set autostart of application in registry.", ex);
            }
        }

        private void pbxLogo_Click(object sender, EventArgs e)
        {
            // Opens the fixed URL through the shell, so it appears in the user's default browser.
            System.Diagnostics.Process.Start("http://www.pelvanor.com");
        }
        #endregion

        #region Reader
        private void tsbReaderAutoConnect_CheckedChanged(object sender, EventArgs e)
        {
            // The image keys "True" and "False" in imlCheckbox match bool.ToString(), so the icon
            // follows the checked state.
            tsbReaderAutoConnect.Image = imlCheckbox.Images[tsbReaderAutoConnect.Checked.ToString()];
        }

        private void cbxReaderRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes are not sent straight to the reader. ReaderSettingsUpdated delays them
            // through the write timer.
            ReaderSettingsUpdated();
        }

        private void tbrReaderRange_ValueChanged(object sender, EventArgs e)
        {
            // The track bar uses its default 0..10 range. UpdateReaderSettings scales that value
            // to a 0..255 power byte.
            lblReaderRangeValue.Text = Convert.ToString(tbrReaderRange.Value);
            ReaderSettingsUpdated();
        }

        private void chkReaderBeep_CheckedChanged(object sender, EventArgs e)
        {
            ReaderSettingsUpdated();
        }
        #endregion

        #region Tags
        /// <summary>
        /// Serves both Browse buttons. The detection log uses a save dialog because its file may
        /// not exist yet, while the chip file uses an open dialog. A relative path in the box is
        /// resolved against APPLICATION_PATH, and an empty box starts in Documents with a default
        /// file name.
        /// </summary>
        private void btnTagBrowse_Click(object sender, EventArgs e)
        {
            CheckBox chk;
            TextBox tbx;
            FileDialog dlg;
            string file;
            if (sender == btnTagLogFileBrowse)
            {
                chk = chkTagLogFile; tbx = tbxTagLogFile; dlg = sfdLogFile;
                file = "TagReaderLog.txt";
            }
            else
            {
                chk = chkTagChipFile; tbx = tbxTagChipFile; dlg = ofdTagFile;
                file = "Chipfile.txt";
            }

            dlg.Filter = TAGFILE_FILTER;
            // Path.Combine returns the second argument unchanged when it is rooted, so absolute
            // paths typed by the user are kept.
            string fp = Path.GetFullPath(tbx.Text != "" ? Path.Combine(APPLICATION_PATH, tbx.Text) : Path.Combine(DEFAULT_FILE_PATH, file));
            dlg.InitialDirectory = Path.GetDirectoryName(fp);
            dlg.FileName = Path.GetFileName(fp);
            if (dlg.ShowDialog() != DialogResult.OK) return;
            fp = dlg.FileName;
            var appDir = APPLICATION_PATH+"\\";
            // Paths inside the application folder are stored relative to it, and a relative path
            // is read relative to it again, whatever the current folder is.
            if (fp.StartsWith(appDir)) fp = fp.Remove(0, appDir.Length);
            // The text is set before Checked because tbxTag_TextChanged enables the checkbox only
            // for non-empty text. A checked box on a disabled control would be reset.
            tbx.Text = fp;
            // The lock stops chkTag_CheckedChanged from reading the chip file at this point. The
            // file is read once below, and only for the chip file; the log file is only written to
            // on later detections.
            m_LockUpdate = true;
            chk.Checked = true;
            m_LockUpdate = false;
            if (sender == btnTagChipFileBrowse) ChipFileUpdated();
        }

        /// <summary>
        /// A checked file option makes its path box read-only and grey, so the path cannot be
        /// edited while it is in use. Toggling the chip file reloads the start numbers, and
        /// unchecking it empties the map because ChipFileUpdated reads the file only when it is
        /// checked.
        /// </summary>
        private void chkTag_CheckedChanged(object sender, EventArgs e)
        {
            var tbx = sender == chkTagLogFile ? tbxTagLogFile : tbxTagChipFile;
            tbx.ReadOnly = (sender as CheckBox).Checked;
            tbx.BackColor = tbx.ReadOnly ? SystemColors.ButtonFace : SystemColors.Window;
            if (sender == chkTagChipFile) ChipFileUpdated();
        }

        /// <summary>
        /// Any edit resets the status line. An empty or blank path disables the matching checkbox
        /// and unchecks it, which in turn fires chkTag_CheckedChanged.
        /// </summary>
        private void tbxTag_TextChanged(object sender, EventArgs e)
        {
            CheckBox chk;
            Label lbl;
            if (sender == tbxTagLogFile)
            {
                chk = chkTagLogFile;
                lbl = lblTagLogFile;
            }
            else
            {
                chk = chkTagChipFile;
                lbl = lblTagChipFile;
            }
            lbl.Text = "Status: N/A";
            chk.Enabled = (sender as TextBox).Text.Trim() != "";
            if (!chk.Enabled) chk.Checked = false;
        }

        /// <summary>
        /// Clears only the detection history and its unique count. Active tags and the inventory
        /// are left as they are.
        /// </summary>
        private void tsbTagHistoryClear_Click(object sender, EventArgs e)
        {
            m_TagHistoryUniqueCount = 0;
            m_TagHistory.Clear();
            lvwTagHistory.Items.Clear();
            TagListsUpdated();
        }

        /// <summary>
        /// Shared by the history Save button, the inventory Save button and the inventory context
        /// menu Save item. The default file name is the list name followed by today's date in
        /// yyyy-MM-dd form.
        /// </summary>
        private void tsbTagSave_Click(object sender, EventArgs e)
        {
            sfdTagFile.Filter = TAGFILE_FILTER;
            sfdTagFile.FileName = String.Format("{0} {1:yyyy-MM-dd}", sender == tsbTagHistorySave ? "Detection History" : "Tag Inventory", DateTime.Now);
            if (sfdTagFile.ShowDialog() != DialogResult.OK) return;
            string fp = sfdTagFile.FileName;
            string ext = Path.GetExtension(fp).ToLower();
            string sep = "\t";
            if (ext == ".csv") sep = ";";
            try
            {
                // History export takes all columns after the position column, with a header row.
                // Inventory export takes only Tag ID, Start Num and Battery (columns 1..3),
                // without a header, and only selected rows when started from the context menu. An
                // inventory export can therefore be read back as a chip file.
                if (sender == tsbTagHistorySave)
                    File.WriteAllText(fp, ListViewToString(lvwTagHistory, sep, 1));
                else
                    File.WriteAllText(fp, ListViewToString(lvwTagInventory, sep, 1, 3, false, sender == tmiTagInventorySaveItem));
            }
            catch (Exception ex)
            {
                ErrorMessage("Error writing file.", ex);
            }

            try
            {
                // If the saved file is the active chip file, start numbers are reloaded from it at
                // once. Any error in the path comparison is ignored.
                if (chkTagChipFile.Checked && Equals(fp, Path.GetFullPath(Path.Combine(APPLICATION_PATH, tbxTagChipFile.Text))))
                    ChipFileUpdated();
            }
            catch { }
        }

        /// <summary>
        /// ResetTagInventory first removes file columns, header rows and tags that came only from
        /// files. Clearing the lists and rows then removes the remaining session tags too.
        /// </summary>
        private void tsbTagInventoryClear_Click(object sender, EventArgs e)
        {
            lvwTagInventory.BeginUpdate();
            ResetTagInventory();
            m_TagInventory.Clear(); m_CurrentInventory.Clear();
            lvwTagInventory.Items.Clear();
            lvwTagInventory.EndUpdate();
            TagListsUpdated();
        }

        /// <summary>
        /// Merges one imported tag list into the inventory as a new column. Tags found in both
        /// lists are marked in that column. Tags only in the imported list are appended, and tags
        /// only in the inventory are marked absent. The list passed in is consumed: matched tags
        /// are removed from it, so what remains afterwards are the new tags.
        /// </summary>
        private void LoadTags(List<TagElement> fileTags, string sourceName, bool overrideStartNums = false)
        {
            var newInventory = new List<TagElement>(DEFAULTCAP_INVENTORY);
            List<TagElement> fileMissing = null;
            int fileOffset;

            try
            {
                Cursor = Cursors.WaitCursor;
                lvwTagInventory.BeginUpdate();
                // The column key is the file's index in m_InventoryFiles, for example "0" for the
                // first list. Header subitems and per-row file cells are named with the same key.
                lvwTagInventory.Columns.Add(Convert.ToString(m_InventoryFiles.Count), sourceName, 80, HorizontalAlignment.Center, -1);
                int onlyCurrentTags = m_CurrentInventory.Count;
                ListViewItem headerItem, headerItem2;
                // The first import adds two bold header rows. "$$header_total" holds counts per
                // column, and "$$header_missing" holds how many inventory tags each column lacks.
                // Their fifth cell is named "iscurrent", matching the Current column.
                if (m_InventoryFiles.Count == 0)
                {
                    headerItem = new ListViewItem() { Name = "$$header_total", BackColor = SystemColors.ButtonFace, Font = new Font(lvwTagInventory.Font, FontStyle.Bold) };
                    headerItem.SubItems.Add("Total tags"); headerItem.SubItems.Add(""); headerItem.SubItems.Add(""); headerItem.SubItems.Add(Convert.ToString(onlyCurrentTags)).Name = "iscurrent";
                    lvwTagInventory.Items.Insert(0, headerItem);
                    headerItem2 = new ListViewItem() { Name = "$$header_missing", BackColor = SystemColors.ButtonFace, Font = new Font(lvwTagInventory.Font, FontStyle.Bold) };
                    headerItem2.SubItems.Add("Missing tags"); headerItem2.SubItems.Add(""); headerItem2.SubItems.Add(""); headerItem2.SubItems.Add("").Name = "iscurrent";
                    lvwTagInventory.Items.Insert(1, headerItem2);
                    for (int i = 0; i < m_InventoryFiles.Count; i++)
                    {
                        var name = Convert.ToString(i);
                        headerItem.SubItems.Add(Convert.ToString(m_InventoryFiles[i].Count)).Name = name;
                        headerItem2.SubItems.Add("").Name = name;
                    }
                }
                else
                {
                    headerItem = lvwTagInventory.Items["$$header_total"];
                    headerItem2 = lvwTagInventory.Items["$$header_missing"];
                }
                m_InventoryFiles.Add(newInventory);

                foreach (var tag in m_TagInventory)
                {
                    // Match by ID. A matched tag is removed from fileTags so that only unmatched
                    // tags remain for the loop after this one.
                    var fileTag = fileTags.Find(delegate(TagElement t) { return t.ID == tag.ID; });
                    if (fileTag != null)
                    {
                        // IsInAllFiles becomes true only on the first import. On later imports a
                        // matched tag keeps its previous value, so the flag ends up meaning
                        // "present in every imported list".
                        if (m_InventoryFiles.Count == 1) tag.IsInAllFiles = true;
                        // Used by the generator import. A generated start number replaces the
                        // tag's existing one, while an empty generated number leaves it alone.
                        if (overrideStartNums && !String.IsNullOrEmpty(fileTag.StartNumber)) tag.StartNumber = fileTag.StartNumber;
                        fileTags.Remove(fileTag); newInventory.Add(tag);
                        // Each existing row gets exactly one new cell here, either a yes or a no
                        // marker, which keeps every row aligned with the new column.
                        UpdateTagInventoryItem(tag, true, true);
                    }
                    else
                    {
                        tag.IsInAllFiles = false;
                        UpdateTagInventoryItem(tag, true, false);
                    }
                }

                fileMissing = fileTags;
                // Tags that exist only in the imported list are appended at the end of the
                // inventory.
                foreach (var newTag in fileMissing)
                {
                    m_TagInventory.Add(newTag); newInventory.Add(newTag);
                    newTag.IsInAllFiles = m_InventoryFiles.Count == 1;
                    // The negative index sorts these after every detected tag in the default
                    // order, in load order. For example, with 3 tags already in the inventory, two
                    // new ones get -4 and -5, and -4 comes first.
                    newTag.Index = -m_TagInventory.Count;
                    // A tag without a start number in the imported list takes one from the chip
                    // file map, if the map has its ID.
                    if (String.IsNullOrEmpty(newTag.StartNumber)) UpdateTagStartNum(newTag);
                    AddTagInventoryItem(newTag, -1, true);
                }

                // Save info for footer
                fileOffset = m_TagInventory.Count;
                // For example, with 10 detected tags and an 8-tag list that matches 6 of them, the
                // inventory grows to 12. The missing row's Current cell shows 12 - 10 = 2, and the
                // new file column shows 8 in the total row and 12 - 8 = 4 in the missing row.
                var onlyInFileCount = fileOffset - onlyCurrentTags;

                // Update footer
                headerItem2.SubItems["iscurrent"].Text = Convert.ToString(onlyInFileCount);
                var fileKey = Convert.ToString(m_InventoryFiles.Count-1);
                headerItem.SubItems.Add(Convert.ToString(newInventory.Count)).Name = fileKey;
                headerItem2.SubItems.Add("").Name = fileKey;
                // Every file's missing count is recomputed, because appending tags increases how
                // many tags each earlier list lacks.
                for (int i = 0; i < m_InventoryFiles.Count; i++)
                {
                    headerItem2.SubItems[Convert.ToString(i)].Text = Convert.ToString(fileOffset - m_InventoryFiles[i].Count);
                }

                tsbTagInventoryClearFileItems.Visible = true;
                chdTagInventoryCurrent.Width = 80;
                lvwTagInventory.EndUpdate();
                TagListsUpdated();
                Cursor = Cursors.Default;
            }
            finally
            {
                lvwTagInventory.EndUpdate();
                TagListsUpdated();
                Cursor = Cursors.Default;
            }

            // Summary of the merge. In the example above it reports 8 loaded tags, 2 loaded tags
            // not in the list, and 4 list tags missing from the loaded tags.
            MessageBox.Show(this, String.Format("Loaded {1} tags from {0}.\n\n{2} loaded tags were missing in list\n{3} list tags were missing in loaded tags", sourceName, newInventory.Count, fileMissing.Count, fileOffset - newInventory.Count), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        /// <summary>
        /// Reads the chosen file, lets ImportTags detect its columns, and merges the result. A file
        /// with no recognizable tags produces a warning and changes nothing. Read, parse and merge
        /// errors are all reported through ErrorMessage.
        /// </summary>
        private void tsbTagInventoryLoadFile_Click(object sender, EventArgs e)
        {
            ofdTagFile.Filter = TAGFILE_FILTER;
            ofdTagFile.FileName = "";
            if (ofdTagFile.ShowDialog() == DialogResult.OK)
            {
                string fp = ofdTagFile.FileName;
                string file = Path.GetFileName(fp);
                try
                {
                    string[] lines = File.ReadAllLines(fp);
                    Cursor = Cursors.WaitCursor;
                    List<TagElement> fileTags = ImportTags(lines);
                    if (fileTags.Count == 0)
                    {
                        Cursor = Cursors.Default;
                        MessageBox.Show(this, "The selected file contains no valid tag items.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    LoadTags(fileTags, file);
                }
                catch (Exception ex)
                {
                    ErrorMessage("Error reading file.", ex);
                }
            }
        }

        /// <summary>
        /// One-shot, 2000 ms after construction. It ends the startup phase, so keyboard output
        /// becomes possible and connection messages begin to pop up.
        /// </summary>
        private void tmrStartDelay_Tick(object sender, EventArgs e)
        {
            tmrStartDelay.Stop();
            m_Startup = false;
            UpdateStatus();
        }

        /// <summary>
        /// Runs in two modes. With checkExisting, only known readers are asked CheckDevice, and
        /// failing ones are rebuilt from their device. Otherwise all devices are enumerated, but
        /// the reader set changes only when forceReader is given or the device count differs from
        /// the last enumeration. Readers whose device vanished are disconnected and removed, and
        /// new devices become readers that connect at once if possible. forceReader drops and
        /// rebuilds that one reader even when its device is still present.
        /// </summary>
        private void CheckHardware(bool checkExisting = false, Reader forceReader = null)
        {
            List<Reader> existingReaders = new List<Reader>();
            if (checkExisting)
            {
                foreach (var reader in m_Readers) if (!reader.CheckDevice()) existingReaders.Add(reader);
            }

            // The wait cursor and scan message appear only for a full enumeration or when a known
            // reader failed its check, not on every quiet auto-connect tick.
            if (!checkExisting || existingReaders.Count > 0)
            {
                Cursor = Cursors.WaitCursor;
                if (!m_Startup) Status("Hardware change detected. Scanning devices...", StatusType.Waiting, true);
            }

            List<Reader> foundReaders = new List<Reader>();
            List<Reader> deviceMissingReaders = new List<Reader>();
            var matchingReaders = new List<Reader>(m_Readers);
            if (checkExisting)
            {
                foreach (var oldReader in existingReaders)
                {
                    deviceMissingReaders.Add(oldReader);
                    // The rebuilt reader connects if the old one was connected or auto-connect is
                    // on. The old reader is listed as missing so that its row and entry are
                    // removed below.
                    var newReader = Reader.CreateReader(oldReader.Device, matchingReaders, oldReader.IsConnected || tsbReaderAutoConnect.Checked, true);
                    if (newReader != null) foundReaders.Add(newReader);
                }
            }
            else
            {
                var devices = Reader.ListDevices();
                if (forceReader != null || m_AvailableDevices == null || m_AvailableDevices.Count != devices.Count)
                {
                    m_AvailableDevices = devices;
                    // Find already used devices that are now missing
                    foreach (var reader in m_Readers)
                    {
                        // A known reader counts as missing when no enumerated device has its
                        // DeviceID.
                        if (!devices.Exists(delegate(USBDevice e) { return e.DeviceID == reader.Device.DeviceID; }))
                            deviceMissingReaders.Add(reader);
                    }
                    if (forceReader != null)
                    {
                        if (!deviceMissingReaders.Contains(forceReader)) deviceMissingReaders.Add(forceReader);
                        // Removing the forced reader from m_Readers makes the device loop below
                        // treat its device as new, so a fresh reader is created for it.
                        m_Readers.Remove(forceReader);
                    }
                    foreach (var device in devices)
                    {
                        if (!m_Readers.Exists(delegate(Reader e) { return e.Device.DeviceID == device.DeviceID; }))
                        {
                            var reader = Reader.CreateReader(device, matchingReaders, tsbReaderAutoConnect.Checked, true);
                            if (reader != null) foundReaders.Add(reader);
                        }
                    }
                }
            }

            // Removal runs before new rows are added. A rebuilt reader's row uses the same
            // DeviceID key as its old row, and RemoveByKey must hit only the old one.
            foreach (var reader in deviceMissingReaders)
            {
                DisconnectReader(reader);
                m_Readers.Remove(reader);
                lvwReaders.Items.RemoveByKey(reader.Device.DeviceID);
            }
        
            if (foundReaders.Count > 0)
            {
                // When the list was empty before, the first row is selected after the additions,
                // so the details panel shows that device.
                bool selectFirstAfterAdd = lvwReaders.Items.Count == 0;
                foreach (var reader in foundReaders)
                {
                    m_Readers.Add(reader);
                    // Row layout: position, port, name, then cells named "version", "versioninfo"
                    // and "status", which UpdateReaderStatus fills by name.
                    var item = new ListViewItem();
                    item.Name = reader.Device.DeviceID;
                    item.Tag = reader;
                    item.SubItems.Add(reader.PortName);
                    item.SubItems.Add(reader.Name);
                    item.SubItems.Add("").Name = "version";
                    item.SubItems.Add("").Name = "versioninfo";
                    item.SubItems.Add("Disconnected").Name = "status";
                    lvwReaders.Items.Add(item);

                    // A reader that comes out of creation already connected is adopted only if its
                    // firmware is supported; otherwise it is disconnected.
                    if (reader.IsConnected)
                    {
                        if (reader.FwVersionSupport == Version.Support.Supported)
                            ConnectReader(reader);
                        else reader.Disconnect();
                    }
                    UpdateReaderStatus(reader);
                }
                AutoConnect();
                try { if (selectFirstAfterAdd && lvwReaders.Items.Count > 0) lvwReaders.Items[0].Selected = true; }
                catch { }
            }

            UpdateStatus();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Public entry point. It does nothing while auto-connect is off or during flashing. An
        /// index loop is used instead of foreach because a failed ConnectReader calls
        /// CheckHardware, which can add to or remove from m_Readers during the loop.
        /// </summary>
        public void AutoConnect()
        {
            if (!tsbReaderAutoConnect.Checked || m_Readers.Count == 0 || m_FlashingReader != null) return;
            int i = 0;
            while (i < m_Readers.Count)
            {
                var reader = m_Readers[i++];
                if (!reader.IsConnected && reader.FwVersionSupport == Version.Support.Supported)
                {
                    Status("Trying to connect...", StatusType.Waiting);
                    ConnectReader(reader);
                }
            }
        }

        /// <summary>
        /// Returns true for a reader that is already connected. A failed connect refreshes its row
        /// and forces CheckHardware to rebuild that reader. After a successful connect, the current
        /// auto-shutdown choice and settings are pushed, and the reader is disconnected again if
        /// its firmware turns out to be unsupported.
        /// </summary>
        private bool ConnectReader(Reader reader)
        {
            if (m_ConnectedReaders.Contains(reader)) return true;
            if (!reader.Connect())
            {
                UpdateReaderStatus(reader);
                CheckHardware(false, reader);
                return false;
            }
            reader.AutoShutdown = chkGeneralAutoShutdown.Checked;
            reader.UpdateSettings();
            if (reader.FwVersionSupport != Version.Support.Supported)
            {
                DisconnectReader(reader);
                return false;
            }
            m_ConnectedReaders.Add(reader);
            UpdateReaderStatus(reader);
            // A popup is shown only after startup and outside flashing, where connections are made
            // in bulk.
            Status(String.Format("Connected to {0} ({1}).", reader.Name, reader.PortName), StatusType.Connected, !m_Startup && m_FlashingReader == null);
            return true;
        }

        /// <summary>
        /// Works whether or not the reader is in m_ConnectedReaders. The status is marked
        /// important, so popups stay suppressed for 2000 ms after a disconnect.
        /// </summary>
        private void DisconnectReader(Reader reader)
        {
            reader.Disconnect();
            m_ConnectedReaders.Remove(reader);
            UpdateReaderStatus(reader);
            Status(String.Format("Disconnected from {0} ({1}).", reader.Name, reader.PortName), StatusType.Ready, !m_Startup && m_FlashingReader == null, true);
        }

        /// <summary>
        /// Called on every read tick. Errors such as a missing or locked log file are ignored, and
        /// the label simply keeps its previous text.
        /// </summary>
        private void LogFileUpdated()
        {
            try
            {
                var fileExist = File.Exists(Dbg.LogFile);
                llbDebugLogOpen.Visible = fileExist;
                llbDebugLogClear.Visible = fileExist;
                if (fileExist) lblDebugLog.Text = "Current log: " + Utils.FileSizeToString(Dbg.LogSize, "0");
                else lblDebugLog.Text = "Current log: N/A";
            }
            catch { }
        }

        /// <summary>
        /// Writes the settings controls to the selected reader. The region combo index is cast
        /// directly to Reader.FreqBand, so the combo items must stay in the enum's order. Range
        /// 0..10 is scaled to 0..255 by integer division; for example, 5 gives 5 * 255 / 10 = 127.
        /// </summary>
        private void UpdateReaderSettings()
        {
            if (m_SelectedReader == null || m_LockReaderUpdate || !m_SelectedReader.IsConnected) return;
            m_SelectedReader.FrequencyBand = (Reader.FreqBand)cbxReaderRegion.SelectedIndex;
            m_SelectedReader.ReaderPower = Convert.ToByte(tbrReaderRange.Value * 255 / 10);
            m_SelectedReader.DetectionBeep = chkReaderBeep.Checked;
        }

        /// <summary>
        /// Refreshes one reader's row. The row is found through the reader's index in m_Readers,
        /// which works only while both lists stay in the same order. The row colour has a priority:
        /// flashing (yellow), error (coral), connected (green), otherwise disconnected. Unsupported
        /// firmware and available updates then override it and bring the Devices tab forward.
        /// </summary>
        private void UpdateReaderStatus(Reader reader)
        {
            int index = m_Readers.IndexOf(reader);
            if (index == -1 || index >= lvwReaders.Items.Count) return; // This should not happen...
            // A reader that reports itself disconnected but is still in the connected list is
            // removed through DisconnectReader. Its nested UpdateReaderStatus call then finds the
            // list already updated, so the calls do not recurse further.
            if (!reader.IsConnected && m_ConnectedReaders.Contains(reader)) DisconnectReader(reader);
            var item = lvwReaders.Items[index];
            // Image indices follow imlReaderStatus: 0 disconnected, 1 connected, 2 error.
            if (reader == m_FlashingReader) { item.ImageIndex = 2; item.BackColor = Color.LightYellow; item.SubItems["status"].Text = "Updating..."; }
            else if (reader.LastError != null) { item.ImageIndex = 2; item.BackColor = Color.LightCoral; item.SubItems["status"].Text = "Error" + (reader.IsConnected ? " (connected)" : ""); }
            else if (reader.IsConnected) { item.ImageIndex = 1; item.BackColor = Color.LightGreen; item.SubItems["status"].Text = "Connected"; }
            else { item.ImageIndex = 0; item.BackColor = SystemColors.Window; item.SubItems["status"].Text = "Disconnected"; }
            item.SubItems["version"].Text = reader.FwVersion != null ? String.Format("V{0}", reader.FwVersion) : "";
            if (reader.FwVersionSupport != Version.Support.Supported) {
                item.ImageIndex = 2; item.BackColor = Color.LightCoral;
                if (reader.FwVersionSupport == Version.Support.TooOld)
                    item.SubItems["versioninfo"].Text = "Unsupported (outdated)";
                else if (reader.FwVersionSupport == Version.Support.TooNew)
                    item.SubItems["versioninfo"].Text = "Unsupported (too recent)";
                else
                    item.SubItems["versioninfo"].Text = "Unsupported";
                tctTabs.SelectedTab = tpgDevices;
            } else {
                // Only the active timing and management box types are compared with the newest
                // firmware VersionManager knows about. A null FirmwareLatestVersion means no
                // update hint is shown.
                if ((reader is ReaderActiveTimingBox || reader is ReaderActiveManagementBox) && m_VersionManager.FirmwareLatestVersion != null && reader.FwVersion < m_VersionManager.FirmwareLatestVersion) {
                    item.BackColor = Color.LightYellow; item.SubItems["versioninfo"].Text = "Update available!"; tctTabs.SelectedTab = tpgDevices;  
                } else
                    item.SubItems["versioninfo"].Text = "Supported";
            }
            // When the refreshed row is selected, the details panel is rebuilt so it matches the
            // new state.
            if (item.Selected) lvwReaders_SelectedIndexChanged(null, null);

            UpdateTrayIcon();
        }

        /// <summary>
        /// Sets the keyboard indicator, then one status line chosen by priority: flashing first;
        /// then, with nothing connected, a reader error, an unsupported reader, waiting for
        /// auto-connect, or Ready; then, with readers connected, data transfer, the count of active
        /// tags, or a connection summary. For example, two active tags give "2 tags detected.".
        /// </summary>
        private void UpdateStatus()
        {
            tslStatusKeyboard.Text = "Keyboard "+(IsKeyboardActive ? "active" : "inactive");
            tslStatusKeyboard.Image = IsKeyboardActive ? Resources.keyboard_active : Resources.keyboard_inactive;

            Reader readerWithError = m_Readers.Find(delegate(Reader e) { return e.LastError != null; });
            Reader unsupportedReader = m_Readers.Find(delegate(Reader e) { return e.FwVersionSupport != Version.Support.Supported; });

            if (m_FlashingReader != null)
            {
                Status(String.Format("Updating firmware of {0} ({1})...", m_FlashingReader.Name, m_FlashingReader.PortName), StatusType.Waiting);
            }
            else if (m_ConnectedReaders.Count == 0)
            {
                if (readerWithError != null)
                {
                    Status(String.Format("Device with error: {0}", readerWithError.Name), StatusType.Error, true, true);
                }
                else if (unsupportedReader != null)
                {
                    Status(String.Format("Unsupported device found: {0}", unsupportedReader.Name), StatusType.Error, true, true);
                }
                else if (tsbReaderAutoConnect.Checked)
                {
                    Status("Waiting for a tag reader device to connect...", StatusType.Waiting, true);
                }
                else
                {
                    Status("Ready.", StatusType.Ready);
                }
            }
            else
            {
                Reader r = m_ConnectedReaders.Find(delegate(Reader e) { return e.IsReadingData; });
                if (r != null)
                {
                    Status(String.Format("Receiving data from {0} ({1})...", r.Name, r.PortName), StatusType.Waiting, true);
                }
                else if (m_ActiveTags.Count > 0)
                {
                    Status(String.Format("{0} tag{1} detected.", m_ActiveTags.Count, m_ActiveTags.Count > 1 ? "s" : ""), StatusType.Ready);
                }
                else
                {
                    string msg = "";
                    bool error = readerWithError != null || unsupportedReader != null;
                    if (readerWithError != null) msg = "Device with error. ";
                    else if (unsupportedReader != null) msg = "Unsupported devices. ";
                    if (m_ConnectedReaders.Count == 1) msg += String.Format("Connected to {0} ({1}).", m_ConnectedReaders[0].Name, m_ConnectedReaders[0].PortName);
                    else msg += String.Format("Connected to {0} tag readers.", m_ConnectedReaders.Count);
                    // The summary pops up during startup or when there is an error, and it is
                    // marked important only for errors.
                    Status(msg, error ? StatusType.Error : StatusType.Connected, m_Startup || error, error);
                }
            }

            UpdateTrayIcon();
        }

        /// <summary>
        /// The inactive icon is used when nothing is connected or keyboard output is off. The
        /// typing icon is used while tags are active and keystrokes may actually be sent; otherwise
        /// the normal icon is shown.
        /// </summary>
        private void UpdateTrayIcon()
        {
            Icon icon;
            if (m_ConnectedReaders.Count == 0 || !IsKeyboardActive) icon = Resources.rrkbd_inactive;
            else if (m_ActiveTags.Count > 0 && IsSendTagAllowed()) icon = Resources.rrkbd_typing;
            else icon = Resources.rrkbd_icon;
            ntiNotify.Icon = icon;
        }

        /// <summary>
        /// Keyboard output needs at least one selected part, the end of the startup phase, no
        /// flashing, the enable option, and no pause from the tray menu.
        /// </summary>
        protected bool IsKeyboardActive { get { return m_KeyboardDataElements.Count > 0 && !m_Startup && m_FlashingReader == null && chkKeyboardActive.Checked && !tmiTrayPauseKeyboard.Checked; } }
        #region Lists

        /// <summary>
        /// Indexed in the same order as the prefix, separator and postfix combo items:
        /// &lt;None&gt;, Return, Tab, Space, Semicolon, Comma. {ENTER} and {TAB} are SendKeys key
        /// codes, and the others are typed literally.
        /// </summary>
        private static string[] PREPOSTFIX_KEYS = new string[] { "", "{ENTER}", "{TAB}", " ", ";", "," };

        /// <summary>
        /// Rebuilds the ID-to-start-number map from the chip file and reapplies it to every history
        /// and inventory row, which also recolours rows for the current low-battery threshold. The
        /// map is cleared first, so numbers assigned through the inventory menu and numbers taken
        /// from imported lists disappear unless the chip file also has them. Read errors leave the
        /// map empty and show an error status.
        /// </summary>
        private void ChipFileUpdated()
        {
            if (m_LockUpdate) return;
            string error = "";
            m_TagNumbers.Clear();
            Cursor = Cursors.WaitCursor;
            List<TagElement> chipfileTags = null;
            try
            {
                if (chkTagChipFile.Checked)
                {
                    string[] lines = System.IO.File.ReadAllLines(System.IO.Path.GetFullPath(System.IO.Path.Combine(APPLICATION_PATH, tbxTagChipFile.Text)));
                    chipfileTags = ImportTags(lines);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            try
            {
                if (chipfileTags != null)
                {
                    foreach (var tag in chipfileTags)
                    {
                        // The first line for an ID wins. Tags without a start number are left out
                        // of the map.
                        if (tag.StartNumber != null && !m_TagNumbers.ContainsKey(tag.ID))
                            m_TagNumbers.Add(tag.ID, tag.StartNumber);
                    }
                }

                lvwTagHistory.BeginUpdate();
                foreach (var tag in m_TagHistory)
                {
                    UpdateTagStartNum(tag);
                    UpdateTagHistoryItem(tag);
                }
                lvwTagHistory.Sort();
                lvwTagHistory.EndUpdate();

                lvwTagInventory.BeginUpdate();
                foreach (var tag in m_TagInventory)
                {
                    UpdateTagStartNum(tag);
                    UpdateTagInventoryItem(tag, false);
                }
                lvwTagInventory.Sort();
                lvwTagInventory.EndUpdate();
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            Cursor = Cursors.Default;
            if (chkTagChipFile.Checked)
                lblTagChipFile.Text = "Status: " + (error == "" ? String.Format("{0} allocations active", m_TagNumbers.Count) : "Error reading chip file!");
            else
                lblTagChipFile.Text = "Status: N/A";
        }
        #endregion

        #region Ticks
        /// <summary>
        /// Given a number, it stores that number in the map for the tag's ID and assigns it.
        /// Without one, it assigns the mapped number, or null when the ID is not mapped, and then
        /// returns false. The return value is therefore true whenever the tag ends up with a
        /// number.
        /// </summary>
        private bool UpdateTagStartNum(TagElement tag, string startNum = null)
        {
            bool newNumber = true;
            if (startNum != null)
                m_TagNumbers[tag.ID] = startNum;
            else
                if (m_TagNumbers.ContainsKey(tag.ID))
                    startNum = m_TagNumbers[tag.ID];
                else
                { startNum = null; newNumber = false; }
            tag.StartNumber = startNum;

            return newNumber;
        }

        /// <summary>
        /// Polls each connected reader and updates the active tags. It finds newly seen tags, puts
        /// them at the top of the history and the inventory, logs them, beeps, and types them out.
        /// The method also runs with no reader connected as long as tags are still active, so those
        /// tags still expire.
        /// </summary>
        private void UpdateTags()
        {
            if (m_ConnectedReaders.Count == 0 && m_ActiveTags.Count == 0) return;

            var detectedTags = new List<TagElement>(DEFAULTCAP_TAGS);
            for (int i = 0; i < m_ConnectedReaders.Count; i++)
            {
                var reader = m_ConnectedReaders[i];
                if (reader.FwVersionSupport != Version.Support.Supported) continue;
                // A false return means the reader failed. Its row is refreshed, which can
                // disconnect it if it reports itself disconnected.
                if (reader.UpdateInventory())
                {
                    foreach (var tag in reader.TagInventory)
                    {
                        detectedTags.Add(tag);
                        // m_ActiveTags keeps the first TagElement object seen for each ID. Later
                        // detections are matched to it by ID only.
                        if (!m_ActiveTags.Exists(delegate(TagElement e) { return e.ID == tag.ID; }))
                            m_ActiveTags.Add(tag);
                    }
                }
                else
                { // Error
                    UpdateReaderStatus(reader);
                }
            }

            // Check for removed tags
            var newTags = new List<TagElement>(DEFAULTCAP_TAGS);
            var removedTags = new List<TagElement>(DEFAULTCAP_TAGS);
            var activeReaders = new List<Reader>();
            foreach (var activeTag in m_ActiveTags)
            {
                if (detectedTags.Exists(delegate(TagElement e) { return e.ID == activeTag.ID; }))
                {
                    activeTag.LastDetection = DateTime.Now;
                    // A tag just added above still has IsActive false, so it counts as new this
                    // round. Its reader is collected so that NotifyDetection runs once per reader
                    // rather than once per tag.
                    if (!activeTag.IsActive)
                    {
                        newTags.Add(activeTag);
                        if (!activeReaders.Contains(activeTag.Reader)) activeReaders.Add(activeTag.Reader);
                    }
                }
                else if (DateTime.Now.Subtract(activeTag.LastDetection).TotalMilliseconds > m_TagActiveTime)
                {
                    removedTags.Add(activeTag);
                    continue;
                }
            }

            // Update detection history
            foreach (var tag in removedTags)
            {
                tag.IsActive = false;
                m_ActiveTags.Remove(tag);
                if (m_TagHistory.Contains(tag)) UpdateTagHistoryItem(tag);
                if (m_TagInventory.Contains(tag)) UpdateTagInventoryItem(tag, false);
            }

            // Report new tags
            if (newTags.Count > 0)
            {
                foreach (var reader in activeReaders)
                    reader.NotifyDetection();
                lvwTagHistory.BeginUpdate();
                foreach (var newTag in newTags)
                {
                    var tag = newTag;

                    // Move already existing tag to top
                    var existingTag = m_TagHistory.Find(delegate(TagElement e) { return e.IsIdentical(tag); });
                    if (existingTag != null)
                    {
                        existingTag.LastDetection = tag.LastDetection;
                        existingTag.BatteryInfo = tag.BatteryInfo;
                        m_TagHistory.Remove(existingTag);
                        lvwTagHistory.Items.RemoveByKey(existingTag.Key);
                        tag = existingTag;
                    }

                    // The rising index puts this detection first in the default sort order.
                    tag.Index = m_TagIndex++;
                    tag.IsActive = true;
                    UpdateTagStartNum(tag);

                    // Add to lists
                    if (!m_TagHistory.Exists(delegate(TagElement e) { return e.ID == tag.ID; }))
                        m_TagHistoryUniqueCount++;
                    m_TagHistory.Insert(0, tag);
                    AddTagHistoryItem(tag, 0);

                    // Add to inventory
                    var invTag = m_TagInventory.Find(delegate(TagElement e) { return e.ID == tag.ID; });
                    // An inventory entry with this ID is replaced by the detected tag and moves to
                    // the top. The tag keeps that entry's IsInAllFiles, so its file-match
                    // colouring is preserved.
                    if (invTag != null)
                    { // Move existing tag to top
                        tag.IsInAllFiles = invTag.IsInAllFiles;
                        m_TagInventory.Remove(invTag);
                        m_CurrentInventory.Remove(invTag);
                        lvwTagInventory.Items.RemoveByKey(invTag.ID);
                    }
                    else
                    { // Add new tag
                        tag.IsInAllFiles = false;
                    }
                    tag.IsInCurrent = true;
                    m_CurrentInventory.Add(tag);
                    m_TagInventory.Insert(0, tag);
                    AddTagInventoryItem(tag, 0);

                    LogTag(tag);
                }
                lvwTagHistory.EndUpdate();
                TagListsUpdated();
                UpdateStatus();
                // The system beep sounds when this application has focus or when keystrokes will
                // be sent, but not while typing is blocked by Explorer having focus.
                if (chkTagBeep.Checked && (Utils.IsApplicationFocused() || IsSendTagAllowed()))
                    SystemSounds.Beep.Play();

                // Send keyboard data
                if (IsKeyboardActive)
                {
                    if (IsSendTagAllowed())
                    {
                        for (int i = 0; i < newTags.Count; i++)
                        {
                            Status(String.Format("Sending tag {0}/{1} via keyboard...", i + 1, newTags.Count), StatusType.Waiting);
                            // Lets the status text paint and the UI respond between tags.
                            // IsSendTagAllowed is checked again for each tag, so sending stops if
                            // focus moves to this application or to Explorer, or if the tag's
                            // reader disconnects.
                            Application.DoEvents();
                            if (!IsSendTagAllowed(newTags[i])) { Status("Aborted sending tags via keyboard!", StatusType.Ready, true, true); break; }
                            SendTag(newTags[i]);
                        }
                    }
                    else if (!Utils.IsApplicationFocused())
                    {
                        Status(String.Format("{0} new tags received but not sent via keyboard.", newTags.Count), StatusType.Ready, true, true);
                    }
                }
            }
            UpdateStatus();
        }
        #endregion

        #region Tags
        /// <summary>
        /// Keystrokes are never sent into this application's own window or into Explorer. When a
        /// tag is given, its reader must also still be connected; a tag without a reader is
        /// allowed.
        /// </summary>
        protected bool IsSendTagAllowed(TagElement tag = null) { return IsKeyboardActive && !Utils.IsApplicationFocused() && !Utils.IsExplorerFocused() && (tag == null || tag.Reader == null || tag.Reader.IsConnected); }

        /// <summary>
        /// Reads each selected TagElement property by name, in order, and joins the values with the
        /// separator between the prefix and postfix. A null value becomes an empty part. For
        /// example, with parts ID and StartNumber, no prefix, separator Tab and postfix Return, the
        /// example tag gives "AAA123{TAB}100{ENTER}". Any failure returns null.
        /// </summary>
        private string GenerateTagKeys(TagElement tag)
        {
            if (m_KeyboardDataElements.Count == 0) return null;
            try
            {
                string prefix = PREPOSTFIX_KEYS[cbxKeyboardPrefix.SelectedIndex];
                string postfix = PREPOSTFIX_KEYS[cbxKeyboardPostfix.SelectedIndex];
                string separator = PREPOSTFIX_KEYS[cbxKeyboardSeparator.SelectedIndex];
                var type = typeof(TagElement);
                var parts = new string[m_KeyboardDataElements.Count];
                for (int j = 0; j < parts.Length; j++) { var value = type.GetProperty(m_KeyboardDataElements[j]).GetValue(tag, null); if (value != null) parts[j] = value.ToString(); }
                return prefix + String.Join(separator, parts) + postfix;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Tags without an ID are skipped. SendWait blocks until the target application has
        /// processed the keys.
        /// </summary>
        private void SendTag(TagElement tag)
        {
            if (tag.ID == null) return;
            var keys = GenerateTagKeys(tag);
            if (keys != null) SendKeys.SendWait(keys);
        }

        /// <summary>
        /// Appends one line per new detection to the log file, resolving a relative path against
        /// APPLICATION_PATH. A missing file is created with a title line and a column header line.
        /// Each entry is written with a leading line break, so the file never ends with one. A
        /// write error only updates the status label.
        /// </summary>
        private void LogTag(TagElement tag)
        {
            if (chkTagLogFile.Checked)
            {
                string file = Path.Combine(APPLICATION_PATH, tbxTagLogFile.Text);
                string ext = Path.GetExtension(file).ToLower();
                string separator = "\t";
                if (ext == ".csv") separator = ";";
                try
                {
                    if (!File.Exists(file)) File.WriteAllText(file, "sellaro TagReaderKeyboard Log" + Environment.NewLine + GenerateTagLine(null, separator));

                    File.AppendAllText(file, Environment.NewLine + GenerateTagLine(tag, separator));
                    lblTagLogFile.Text = "Status: Last log at " + DateTime.Now;
                }
                catch
                {
                    lblTagLogFile.Text = "Status: Could not write to file!";
                }
            }
        }

        private void KeyboardSettingsUpdated()
        {
            if (m_LockUpdate) return;
            try
            {
                // Fills a list of nulls as long as the part count, puts each checked part's name
                // at its order index, and drops the nulls. For example, with 5 parts where ID
                // (order 1) and BatteryInfo (order 3) are checked, [null, ID, null, BatteryInfo,
                // null] becomes [ID, BatteryInfo].
                m_KeyboardDataElements.Clear(); m_KeyboardDataElements.AddRange(new string[lvwKeyboardParts.Items.Count]);
                foreach (ListViewItem item in lvwKeyboardParts.CheckedItems)
                    m_KeyboardDataElements[(int)item.Tag] = item.Name;
                m_KeyboardDataElements.RemoveAll(delegate(string e) { return e == null; });
            }
            catch { }

            var example = GenerateTagKeys(m_ExampleTag);
            tbxKeyboardExample.Text = example != null ? example : "<Keyboard emulation disabled>";
            UpdateStatus();
        }

        /// <summary>
        /// Debounces reader setting changes. Stopping the read timer keeps the periodic config
        /// refresh from overwriting the controls before the write. The write happens on the next
        /// tick of tmrWriteReaderSettings (500 ms), which then restarts the read timer.
        /// </summary>
        private void ReaderSettingsUpdated()
        {
            tmrReadReaderSettings.Stop();
            tmrWriteReaderSettings.Start();
        }

        #region TagList ItemHandling
        /// <summary>
        /// Row layout matches the history columns: position, time, ID, start number, battery,
        /// reader name. The named cells let UpdateTagHistoryItem find its fields by name.
        /// </summary>
        private void AddTagHistoryItem(TagElement tag, int index = 0)
        {
            var item = new ListViewItem();
            item.Name = tag.Key;
            item.Tag = tag;
            item.SubItems.Add(tag.DetectionTime.ToString());
            item.SubItems.Add(tag.ID);
            item.SubItems.Add("").Name = "startnumber";
            item.SubItems.Add("").Name = "battery";
            item.SubItems.Add(tag.Reader.Name);
            UpdateTagHistoryItem(tag, item);
            lvwTagHistory.Items.Insert(index, item);
        }

        /// <summary>
        /// Looks up the row by tag key when none is passed, and does nothing when there is no such
        /// row. The battery text is read as a number, and values at or below the threshold count as
        /// low; for example, "2.38 V" with a threshold of 2.40 shows "LOW (2.38 V)". Low battery
        /// (orange) takes priority over active (green).
        /// </summary>
        private void UpdateTagHistoryItem(TagElement tag, ListViewItem item = null)
        {
            if (item == null) item = lvwTagHistory.Items[tag.Key];
            if (item == null) return;

            bool isLow = false;
            decimal voltage;
            if (Utils.ExtractDecimal(tag.BatteryInfo, out voltage))
                isLow = voltage <= nudTagLowBatVoltage.Value;

            if (isLow) item.BackColor = Color.Orange;
            else if (tag.IsActive) item.BackColor = Color.LightGreen;
            else item.BackColor = SystemColors.Window;

            item.SubItems["startnumber"].Text = tag.StartNumber;
            item.SubItems["battery"].Text = String.Format(isLow ? "LOW ({0})" : "{0}", tag.BatteryInfo);
        }

        /// <summary>
        /// An index of -1 appends the row. An index of 0 becomes 2 once files are loaded, so new
        /// rows stay below the two header rows. The row gets a no marker for each earlier file
        /// column. When the row comes from an import, UpdateTagInventoryItem appends the new file's
        /// cell as a yes.
        /// </summary>
        private void AddTagInventoryItem(TagElement tag, int index = -1, bool addFromFile = false)
        {
            if (index == -1) index = lvwTagInventory.Items.Count;
            else if (index == 0 && m_InventoryFiles.Count > 0) index = 2;
            var item = new ListViewItem();
            item.Name = tag.ID;
            item.Tag = tag;
            item.SubItems.Add(tag.ID);
            item.SubItems.Add("").Name = "startnumber";
            item.SubItems.Add("").Name = "battery";
            item.SubItems.Add("").Name = "iscurrent";
            int fileCount = m_InventoryFiles.Count;
            if (addFromFile) fileCount--;
            for (int i = 0; i < fileCount; i++) item.SubItems.Add(STR_NO).Name = Convert.ToString(i);
            UpdateTagInventoryItem(tag, addFromFile, addFromFile, item);
            lvwTagInventory.Items.Insert(index, item);
        }

        /// <summary>
        /// Refreshes the start number, Current marker, battery text and colour of an inventory row.
        /// With addFileInventory, it also appends one cell for the newest file column, so callers
        /// must request that exactly once per row per import. Colours: orange for low battery,
        /// green for active; detected tags are blue when in every list, otherwise plain; undetected
        /// tags are khaki when in every list, otherwise coral.
        /// </summary>
        private void UpdateTagInventoryItem(TagElement tag, bool addFileInventory = false, bool isInFileInventory = false, ListViewItem item = null)
        {
            if (item == null) item = lvwTagInventory.Items[tag.ID];
            if (item == null) return;

            bool isLow = false;
            decimal voltage;
            if (Utils.ExtractDecimal(tag.BatteryInfo, out voltage))
                isLow = voltage <= nudTagLowBatVoltage.Value;

            item.SubItems["startnumber"].Text = tag.StartNumber;
            item.SubItems["iscurrent"].Text = tag.IsInCurrent ? STR_YES : STR_NO;
            if (addFileInventory) item.SubItems.Add(isInFileInventory ? STR_YES : STR_NO).Name = Convert.ToString(m_InventoryFiles.Count - 1);
            if (isLow) item.BackColor = Color.Orange;
            else if (tag.IsActive) item.BackColor = Color.LightGreen;
            else if (tag.IsInCurrent) item.BackColor = tag.IsInAllFiles ? Color.LightBlue : SystemColors.Window;
            else item.BackColor = tag.IsInAllFiles ? Color.Khaki : Color.LightCoral;
            item.SubItems["battery"].Text = String.Format(isLow ? "LOW ({0})" : "{0}", tag.BatteryInfo);
        }


        /// <summary>
        /// Drops everything that came from imported lists: header rows, file columns (keys "0",
        /// "1", ...), the file lists, and tags never detected in this session. Detected tags stay
        /// but lose IsInAllFiles. The loop runs backwards so RemoveAt does not skip entries.
        /// </summary>
        private void ResetTagInventory()
        {
            tsbTagInventoryClearFileItems.Visible = false;

            lvwTagInventory.BeginUpdate();
            lvwTagInventory.Items.RemoveByKey("$$header_total");
            lvwTagInventory.Items.RemoveByKey("$$header_missing");
            for (int i = 0; i < m_InventoryFiles.Count; i++) lvwTagInventory.Columns.RemoveByKey(Convert.ToString(i));

            m_InventoryFiles.Clear();
            for (int i = m_TagInventory.Count - 1; i >= 0; i--)
            {
                TagElement tag = m_TagInventory[i];
                if (tag.IsInCurrent)
                {
                    tag.IsInAllFiles = false;
                    UpdateTagInventoryItem(tag, false);
                }
                else
                {
                    lvwTagInventory.Items.RemoveByKey(tag.ID);
                    m_TagInventory.RemoveAt(i);
                }
            }

            // Hides the Current column again. lvwTagInventory_ColumnWidthChanged keeps it at 0
            // until a list is imported.
            chdTagInventoryCurrent.Width = 0;
            lvwTagInventory.EndUpdate();
            TagListsUpdated();
        }
        #endregion


        /// <summary>
        /// Guesses which columns of a tab, semicolon or comma separated text hold the tag ID, start
        /// number and voltage, then extracts one tag per line. The first pass scans every cell to
        /// settle the column indexes, and the second pass reads the lines using them. For example,
        /// "1;ABC12;2.9 V" sets the number column to 0, the ID column to 1 and the voltage column
        /// to 2, and yields tag ABC12 with number 1 and battery "2.9 V".
        /// </summary>
        private List<TagElement> ImportTags(string[] data)
        {
            char[] separators = new char[] { '\t', ';', ',' };
            Regex regexDigits = new Regex("^\\d+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // A full ID is 1 to 15 non-whitespace characters. A short ID is 1 to 10 characters
            // from upper-case letters, digits, "-", "_" and "/"; it is case-sensitive because no
            // IgnoreCase is given.
            Regex regexTagID = new Regex("^[\\S]{1,15}$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Regex regexTagShortID = new Regex("^[A-Z0-9\\-_/]{1,10}$", RegexOptions.Compiled);
            Regex regexVoltage = new Regex("^\\d+[.]\\d+ ?V?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            List<string> lines = new List<string>(data);
            // Blank lines are removed first, so line indices in the second pass count only
            // non-blank lines.
            lines.RemoveAll(delegate(string e) { return e.Trim().Length == 0; });
            var parsedTags = new List<TagElement>(lines.Count);
            if (lines.Count == 0) return parsedTags;
            int tagIndex = -1; string tagID = "";
            bool tagIsShort = false;
            int numberIndex = -1; string number = "";
            int voltageIndex = -1; string voltage = "";

            for (int i = 0; i < lines.Count; i++)
            {
                // All three separators split at once. Quoted fields are not handled, so a comma
                // inside a cell also splits it.
                string[] parts = lines[i].Trim().Split(separators);
                for (int j = 0; j < parts.Length; j++)
                {
                    string part = parts[j].Trim();
                    // Save tag number
                    if (number.Length == 0)
                    {
                        // The first all-digit cell outside the ID column claims the number column.
                        // An empty cell also claims it, but only while no number column is known.
                        if (j != tagIndex && (regexDigits.IsMatch(part) || (part.Length == 0 && numberIndex == -1)))
                        { numberIndex = j; number = part; }
                    }
                    else if (part.Length > 0 && j == numberIndex && !regexDigits.IsMatch(part)) // Tag number must be followed by numbers
                    {
                        // A non-numeric value in the number column means the columns were mixed up
                        // when the ID column holds digits and this value is a valid ID. In that
                        // case the two columns swap; otherwise the number column is given up.
                        if (regexDigits.IsMatch(tagID) && regexTagID.IsMatch(part))
                        { // Swap
                            numberIndex = tagIndex; number = tagID;
                            tagIndex = j; tagID = part; tagIsShort = regexTagShortID.IsMatch(part);
                        }
                        else { numberIndex = -1; number = ""; }
                    }

                    // Save tag ID
                    if ((tagIndex == -1 || !tagIsShort) && j != numberIndex)
                    {
                        if (regexTagShortID.IsMatch(part))
                        { tagIndex = j; tagID = part; tagIsShort = true; }
                        else if (tagIndex == -1 && regexTagID.IsMatch(part))
                        { tagIndex = j; tagID = part; tagIsShort = false; }
                    }
                    else if (part.Length > 0 && j == tagIndex && !regexTagID.IsMatch(part))
                    {
                        tagIndex = -1; tagID = "";
                    }

                    // Save voltage
                    if (voltageIndex == numberIndex)
                    {
                        voltageIndex = -1; voltage = "";
                    }
                    if (j != tagIndex && voltage.Length == 0)
                    {
                        // Voltages look like "2.73", "2.73V" or "2.73 V" (case-insensitive). As
                        // with the number, an empty cell only claims the column when none is known
                        // yet, and never the number column.
                        if (regexVoltage.IsMatch(part) || (part.Length == 0 && voltageIndex == -1 && j != numberIndex))
                        {
                            voltageIndex = j; voltage = part;
                        }
                    }
                    else if (part.Length > 0 && j == voltageIndex && !regexVoltage.IsMatch(part))
                    {
                        voltageIndex = -1; voltage = "";
                    }
                }
            }

            // Extract tag lines
            if (tagIndex == -1) return parsedTags;
            for (int i = 0; i < lines.Count; i++)
            {
                string[] parts = lines[i].Trim().Split(separators);
                if (tagIndex >= parts.Length) continue;
                string tag = parts[tagIndex].Trim();
                if (tag.Length == 0 || !regexTagID.IsMatch(tag)) continue;
                string number2 = "";
                if (numberIndex != -1 && numberIndex < parts.Length) number2 = parts[numberIndex].Trim();
                string voltage2 = "";
                if (voltageIndex != -1 && voltageIndex < parts.Length) voltage2 = parts[voltageIndex].Trim();

                // The first two lines must hold a short-format ID. This skips header lines such as
                // "Tag;Number", since "Tag" contains lower-case letters.
                if (i <= 1 && !regexTagShortID.IsMatch(tag)) continue;
                // A line whose number or voltage cell is non-empty but malformed is skipped
                // entirely. Empty cells become null values in the TagElement.
                if (number2.Length != 0 && !regexDigits.IsMatch(number2)) continue;
                if (voltage2.Length != 0 && !regexVoltage.IsMatch(voltage2)) continue;

                parsedTags.Add(new TagElement(null, tag, voltage2.Length > 0 ? voltage2 : null, null, DateTime.Now, number2.Length > 0 ? number2 : null));
            }
            return parsedTags;
        }

        /// <summary>
        /// Builds one log line with four columns, or the header line when tag is null, using the
        /// same column order as LogTag's file.
        /// </summary>
        private string GenerateTagLine(TagElement tag, string separator = "\t")
        {
            var cells = new List<string>(4);
            if (tag != null)
            {
                cells.Add(tag.DetectionTime.ToString());
                cells.Add(tag.ID);
                cells.Add(tag.BatteryInfo);
                cells.Add(tag.Reader.Name);
            }
            else
            {
                cells.Add("Date/Time");
                cells.Add("Tag");
                cells.Add("Battery Info");
                cells.Add("Reader Device");
            }
            return String.Join(separator, cells.ToArray());
        }

        /// <summary>
        /// Exports columns firstColumn..lastColumn inclusive; -1 means up to the last column. An
        /// optional header row of column texts comes first. Inventory header rows and, with
        /// selectedOnly, unselected rows are skipped. Every line, including the last, ends with a
        /// line break.
        /// </summary>
        private string ListViewToString(ListView lvw, string separator = "\t", int firstColumn = 0, int lastColumn = -1, bool header = true, bool selectedOnly = false)
        {
            if (lastColumn == -1) lastColumn = lvw.Columns.Count - 1;
            var lineArray = new List<string>(lastColumn - firstColumn + 1);
            var sb = new StringBuilder();
            if (header)
            {
                for (int i = firstColumn; i <= lastColumn; i++)
                    lineArray.Add(lvw.Columns[i].Text);
                sb.AppendLine(String.Join(separator, lineArray.ToArray()));
            }
            foreach (ListViewItem item in lvw.Items)
            {
                if (item.Name.StartsWith("$$header") || (selectedOnly && !item.Selected)) continue;
                lineArray.Clear();
                for (int i = firstColumn; i <= lastColumn; i++) lineArray.Add(item.SubItems[i].Text);
                sb.AppendLine(String.Join(separator, lineArray.ToArray()));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Refreshes the counts in both toolbars. The inventory count has three forms. With more
        /// than one imported list and no detected tags, it counts tags missing from some list. With
        /// at least one list and some detected tags, it counts tags that are undetected or missing
        /// from a list. Otherwise it shows the plain total.
        /// </summary>
        private void TagListsUpdated()
        {
            tslTagHistoryCount.Text = String.Format("{0} detections / {1} tags", m_TagHistory.Count, m_TagHistoryUniqueCount);
            tstTagHistory.Update();

            if (m_InventoryFiles.Count > 1 && m_CurrentInventory.Count == 0) // Only interim tags
                tslTagInventoryCount.Text = String.Format("{0} file tags ({1} different)", m_TagInventory.Count, m_TagInventory.FindAll(delegate(TagElement e) { return !e.IsInAllFiles; }).Count);
            else if (m_InventoryFiles.Count > 0 && m_CurrentInventory.Count > 0) // Only current tags and file tags are visibile
                tslTagInventoryCount.Text = String.Format("{0} tags ({1} different)", m_TagInventory.Count, m_TagInventory.FindAll(delegate(TagElement e) { return !e.IsInCurrent || !e.IsInAllFiles; }).Count);
            else
                tslTagInventoryCount.Text = String.Format("{0} tags", m_TagInventory.Count);
            tstTagInventory.Update();
        }
        #endregion

        /// <summary>
        /// ListView has no built-in select-all, so Ctrl+A selects every row, header rows included.
        /// Delete, save and start-number assignment all skip header rows.
        /// </summary>
        private void lvwTagInventory_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                lvwTagInventory.SelectedItems.Clear();
                foreach (ListViewItem item in lvwTagInventory.Items) item.Selected = true;
            }
          }

        #region Sorting
        /// <summary>
        /// Shared sorter for the history and inventory lists. Header rows always come first.
        /// SortOrder.None restores the default order, by Index descending, so the newest detections
        /// come first and imported tags come last. Date and start-number columns compare by value,
        /// and every other column compares its cell text. Any exception counts as equal.
        /// </summary>
        private class TagListComparer : System.Collections.IComparer
        {
            public int ColumnIndex { get; set; }
            public SortOrder SortDirection { get; set; }
            public TagListComparer(int columnIndex, SortOrder sortDirection) { ColumnIndex = columnIndex; SortDirection = sortDirection; }
            public int Compare(object x, object y)
            {
                try
                {
                    int sortRevert = SortDirection == SortOrder.Ascending ? 1 : -1;
                    var itemX = (ListViewItem)x; var itemY = (ListViewItem)y;
                    if (itemX.Name.StartsWith("$$header")) return -1;
                    if (itemY.Name.StartsWith("$$header")) return 1;

                    var tagX = (TagElement)itemX.Tag;
                    var tagY = (TagElement)itemY.Tag;
                    if (SortDirection == SortOrder.None) return tagY.Index.CompareTo(tagX.Index);

                    var col = itemX.ListView.Columns[ColumnIndex];
                    if ((string)col.Tag == "DetectionTime")
                        return DateTime.Compare(tagX.DetectionTime, tagY.DetectionTime) * sortRevert;
                    else if ((string)col.Tag == "StartNumber")
                    {
                        // A missing start number sorts as int.MaxValue, so in ascending order
                        // numbered tags come first. A number that fails to parse becomes 0,
                        // because TryParse sets the out value to 0 on failure.
                        int xVal = int.MaxValue, yVal = int.MaxValue;
                        if (tagX.StartNumber != null) int.TryParse(tagX.StartNumber, out xVal);
                        if (tagY.StartNumber != null) int.TryParse(tagY.StartNumber, out yVal);
                        return xVal.CompareTo(yVal) * sortRevert;
                    }

                    return String.Compare(itemX.SubItems[ColumnIndex].Text, itemY.SubItems[ColumnIndex].Text) * sortRevert;
                }
                catch { return 0; }
            }
        }

        /// <summary>
        /// Orders keyboard parts by the integer order index stored in each item's Tag.
        /// </summary>
        private class KeyboardPartsComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                try
                {
                    var itemX = (x as ListViewItem); var itemY = (y as ListViewItem);
                    int iIndexX = (int)itemX.Tag;
                    int iIndexY = (int)itemY.Tag;
                    return iIndexX.CompareTo(iIndexY);
                }
                catch { return 0; }
            }
        }
        #endregion

        /// <summary>
        /// Selects the status-bar icon in Status: hourglass for Waiting, plug for Connected, error
        /// sign for Error, and none for Ready.
        /// </summary>
        private enum StatusType
        {
            Ready = 0,
            Connected = 1,
            Waiting = 2,
            Error = 3,
        }

        /// <summary>
        /// Also called with null arguments as a plain refresh. It enables Connect only for
        /// supported firmware and shows Update Firmware only for readers that support it. It fills
        /// the details panel, with the image looked up by reader type name in imlReaders. Reader
        /// settings are shown only for a connected, supported, non-flashing reader that is not
        /// ReaderHTWR01, and the region row only for ReaderRD200.
        /// </summary>
        private void lvwReaders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwReaders.SelectedItems.Count == 0)
                m_SelectedReader = null;
            else
                m_SelectedReader = (Reader)lvwReaders.SelectedItems[0].Tag;

            tsbDeviceConnect.Enabled = m_SelectedReader != null && m_SelectedReader.FwVersionSupport == Version.Support.Supported;
            tsbDeviceConnect.Text = m_SelectedReader != null && m_SelectedReader.IsConnected ? "Disconnect" : "Connect";
            tsbDeviceConnect.Image = m_SelectedReader != null && m_SelectedReader.IsConnected ? Resources.disconnect : Resources.connect;

            tsbDeviceFlash.Visible = m_SelectedReader != null && m_SelectedReader.IsUpdateSupported;
            tssDevicesSep.Visible = tsbDeviceFlash.Visible;

            gbxReaderDetails.Visible = m_SelectedReader != null;
            if (m_SelectedReader != null)
            {
                pbxReaderImage.Image = imlReaders.Images[m_SelectedReader.GetType().Name];
                lblReaderName.Text = m_SelectedReader.Name;
                lblReaderVersion.Text = m_SelectedReader.FwVersion != null ? String.Format("Firmware: V{0}", m_SelectedReader.FwVersion) : "";
                lblReaderSerial.Text = m_SelectedReader.Serialnumber != null ? String.Format("S/N: {0}", m_SelectedReader.Serialnumber) : "";
                lblReaderError.Text = m_SelectedReader.LastError != null ? String.Format("Error: {0}", m_SelectedReader.LastError) : "";

                m_LockReaderUpdate = true;
                pnlReaderSettings.Visible = m_SelectedReader.IsConnected && m_SelectedReader.FwVersionSupport == Version.Support.Supported && m_SelectedReader != m_FlashingReader && !(m_SelectedReader is ReaderHTWR01);
                pnlReaderSettingsRD200.Visible = m_SelectedReader is ReaderRD200;
                cbxReaderRegion.SelectedIndex = (int)m_SelectedReader.FrequencyBand;
                // The inverse of the scaling in UpdateReaderSettings. For example, power 127 gives
                // Round(1270 / 255) = Round(4.98) = 5.
                tbrReaderRange.Value = Convert.ToInt32(Math.Round((double)m_SelectedReader.ReaderPower * 10 / 255));
                chkReaderBeep.Checked = m_SelectedReader.DetectionBeep;
                pnlDeviceUpdate.Visible = m_SelectedReader == m_FlashingReader;
                pnlDevicesBinaryActive.Visible = m_SelectedReader is ReaderActiveBinary;
                if (m_SelectedReader is ReaderActiveBinary)
                    label13.Text = String.Format("Stored passings: {0}", ((ReaderActiveBinary)m_SelectedReader).UnreadPassings);
                Application.DoEvents();
                m_LockReaderUpdate = false;
            }
        }

        private void llbDevicesDevManager_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("devmgmt.msc");
        }

        /// <summary>
        /// Shared by the history and inventory lists. Clicking the position column (0) restores the
        /// default order. Clicking the same column again cycles Ascending, Descending, None. The
        /// old column's arrow is cleared first, after checking its index, since imported columns
        /// may have been removed since. The arrow key "Ascending" or "Descending" is
        /// SortOrder.ToString and matches the imlSort image names.
        /// </summary>
        private void lvwTag_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var lvw = (ListView)sender;
            var oldComparer = (TagListComparer)lvw.ListViewItemSorter;
            SortOrder order = e.Column == 0 ? SortOrder.None : SortOrder.Ascending;
            if (oldComparer != null)
            {
                if (oldComparer.ColumnIndex < lvw.Columns.Count)
                {
                    var oldCol = lvw.Columns[oldComparer.ColumnIndex];
                    oldCol.ImageKey = "";
                    oldCol.TextAlign = oldCol.TextAlign;
                }
                if (e.Column != 0 && oldComparer.ColumnIndex == e.Column)
                {
                    // Set order
                    order = oldComparer.SortDirection == SortOrder.None ? SortOrder.Ascending : (oldComparer.SortDirection == SortOrder.Ascending ? SortOrder.Descending : SortOrder.None);
                }
            }

            var comparer = new TagListComparer(e.Column, order);
            if (order != SortOrder.None)
                lvw.Columns[e.Column].ImageKey = Convert.ToString(order);
            lvw.ListViewItemSorter = comparer;
            lvw.Sort();
        }

        /// <summary>
        /// One-shot. It writes the controls to the reader once, then restarts the periodic read.
        /// </summary>
        private void tmrWriteReaderSettings_Tick(object sender, EventArgs e)
        {
            tmrWriteReaderSettings.Stop();
            UpdateReaderSettings();
            tmrReadReaderSettings.Start();
        }

        /// <summary>
        /// Every 1000 ms it reads configuration from every connected reader, but not while
        /// flashing. The details panel is refreshed only while the Devices tab is shown, so the
        /// controls there follow changes made on the device.
        /// </summary>
        private void tmrReadReaderSettings_Tick(object sender, EventArgs e)
        {
            tmrReadReaderSettings.Stop();
            if (m_FlashingReader == null)
            {
                foreach (var reader in m_ConnectedReaders)
                    reader.UpdateConfig();
                if (m_SelectedReader != null && tctTabs.SelectedTab == tpgDevices)
                    lvwReaders_SelectedIndexChanged(null, null); 
            }
            tmrReadReaderSettings.Start();
        }

        /// <summary>
        /// Applies the choice to connected readers at once. ConnectReader applies it to readers
        /// connected later.
        /// </summary>
        private void chkGeneralAutoShutdown_CheckedChanged(object sender, EventArgs e)
        {
            foreach (var reader in m_ConnectedReaders) reader.AutoShutdown = chkGeneralAutoShutdown.Checked;
        }

        /// <summary>
        /// Toggling the menu item fires tmiTrayPauseKeyboard_CheckedChanged, which shows the
        /// balloon and updates the status.
        /// </summary>
        private void tslStatusKeyboard_DoubleClick(object sender, EventArgs e)
        {
            tmiTrayPauseKeyboard.Checked = !tmiTrayPauseKeyboard.Checked;
        }

        /// <summary>
        /// Reopens the dialog in the folder of the previous pick, or in the per-user firmware
        /// folder the first time. From the chosen file's base name it reads the sibling files with
        /// the EXT_MD5 and EXT_BIN extensions, and writes a packed file with the same base name and
        /// EXT_PACKED.
        /// </summary>
        private void tsbDevicePackFirmware_Click(object sender, EventArgs e)
        {
            ofdFirmware.Filter = FIRMWAREFILE_FILTER;
            if (ofdFirmware.FileName != "")
            {
                ofdFirmware.InitialDirectory = Path.GetDirectoryName(ofdFirmware.FileName);
                ofdFirmware.FileName = "";
            }
            else
            {
                ofdFirmware.InitialDirectory = DEFAULT_FIRMWARE_PATH;
            }

            if (ofdFirmware.ShowDialog() != DialogResult.OK) return;

            try
            {
                var filenameWithoutExt = Path.Combine(Path.GetDirectoryName(ofdFirmware.FileName), Path.GetFileNameWithoutExtension(ofdFirmware.FileName));
                var fw = new FirmwareActiveReader(filenameWithoutExt + FirmwareActiveReader.EXT_MD5, filenameWithoutExt + FirmwareActiveReader.EXT_BIN);
                fw.SavePacked(filenameWithoutExt + FirmwareActiveReader.EXT_PACKED);
                MessageBox.Show(this, "Firmware successfully packed.", "Pack Firmware", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } catch (Exception ex)
            {
                ErrorMessage("Error packing firmware file.", ex);
            }
        }

        /// <summary>
        /// Writes a firmware file to the selected reader. A file with the EXT_BIN extension is
        /// loaded together with its sibling EXT_MD5 file, and any other file is loaded as a packed
        /// firmware. The confirmation text compares versions, except for a reader in boot mode,
        /// which is always a plain write.
        /// </summary>
        private void tsbDeviceFlash_Click(object sender, EventArgs e)
        {
            var reader = m_SelectedReader;
            if (reader == null) return;
            ofdFirmware.Filter = FIRMWAREFILE_FILTER;
            if (ofdFirmware.FileName != "") { 
                ofdFirmware.InitialDirectory = Path.GetDirectoryName(ofdFirmware.FileName);
                ofdFirmware.FileName = ""; 
            } else {
                ofdFirmware.InitialDirectory = DEFAULT_FIRMWARE_PATH;
            }

            if (ofdFirmware.ShowDialog() != DialogResult.OK) return;

            Firmware fw;
            try
            {
                var filenameWithoutExt = Path.Combine(Path.GetDirectoryName(ofdFirmware.FileName), Path.GetFileNameWithoutExtension(ofdFirmware.FileName));
                if (Path.GetExtension(ofdFirmware.FileName).ToLower() == FirmwareActiveReader.EXT_BIN)
                    fw = new FirmwareActiveReader(filenameWithoutExt + FirmwareActiveReader.EXT_MD5, filenameWithoutExt + FirmwareActiveReader.EXT_BIN);
                else
                    fw = new FirmwareActiveReader(ofdFirmware.FileName);
            } catch (Exception ex)
            {
                ErrorMessage("Error loading firmware file.", ex);
                return;
            }

            string msg;
            if (reader is ReaderActiveBoot) msg = "You are going to write a firmware on the device.";
            else if (fw.Version > reader.FwVersion) msg = "You are going to update to a newer firmware version.";
            else if (fw.Version < reader.FwVersion) msg = "You are going to downgrade to an older firmware version.";
            else msg = "You are going to reflash the same firmware version.";
            msg += String.Format("\n\n     {0} ({1})\n     Device firmware:\tV{2}\n     New firmware:\tV{3}\n\nDo you want to continue?", reader.Name, reader.PortName, reader.FwVersion, fw.Version);
            if (MessageBox.Show(this, msg, "Firmware Update", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) return;
            // The UI is locked first: no close box, no device toolbar, and m_FlashingReader set,
            // which also stops polling, hardware rescans, tab switching and closing.
            Application.UseWaitCursor = true;
            ControlBox = false;
            tstDevices.Enabled = false;
            lblDeviceUpdateVersion.Text = String.Format("New firmware: V{0}", fw.Version);
            pgbDeviceUpdate.Value = 0;
            m_FlashingReader = reader;
            UpdateReaderStatus(reader);
            UpdateStatus();
            Application.DoEvents();

            // Every connected reader is disconnected during the write. Afterwards, all of them
            // except the flashed one are reconnected.
            List<Reader> disconnectedReaders = new List<Reader>(m_ConnectedReaders);
            foreach (var r in disconnectedReaders) DisconnectReader(r);
            if (disconnectedReaders.Contains(reader)) disconnectedReaders.Remove(reader);
            bool res = m_FlashingReader.FlashFirmware(fw);
            m_FlashingReader = null;
            UpdateReaderStatus(reader);
            // After a failed write, or after writing to a boot-mode reader, that reader is rebuilt
            // from its device by a forced CheckHardware.
            if (!res || reader is ReaderActiveBoot) CheckHardware(false, reader);
            foreach (var r in disconnectedReaders) ConnectReader(r);
            tstDevices.Enabled = true;
            ControlBox = true; Application.UseWaitCursor = false;
            UpdateStatus();
            if (res) MessageBox.Show(this, "Firmware update successful!", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else ErrorMessage("Could not update firmware!\n\n" + reader.LastError, null);
        }

        private void tctTabs_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Tab switching is refused while firmware is being written.
            e.Cancel = m_FlashingReader != null;
        }

        private void tsbTagInventoryClearFileItems_Click(object sender, EventArgs e)
        {
            ResetTagInventory();
        }

        private void lvwTagInventory_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Users cannot resize the Current column. Its width is controlled only in code.
            if (e.ColumnIndex == chdTagInventoryCurrent.Index) e.Cancel = true;
        }

        private void lvwTagInventory_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Keeps the Current column at 80 pixels while imported lists exist and at 0 otherwise,
            // even if its width is changed in code.
            if (e.ColumnIndex == chdTagInventoryCurrent.Index)
            {
                var width = m_InventoryFiles.Count > 0 ? 80 : 0;
                if (lvwTagInventory.Columns[e.ColumnIndex].Width != width) lvwTagInventory.Columns[e.ColumnIndex].Width = width;
            }
        }

        /// <summary>
        /// Shared FileOk handler. The chosen folder becomes the starting folder of both tag
        /// dialogs, which SaveSettings stores as PathTagFile. Because the chip file Browse button
        /// also uses ofdTagFile, picking a chip file changes this folder as well.
        /// </summary>
        private void osfdTagFile_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                var path = Path.GetDirectoryName((sender as FileDialog).FileName);
                sfdTagFile.InitialDirectory = path;
                ofdTagFile.InitialDirectory = path;
            }
            catch { }
        }

        private void chkTagChipFile_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The button's Tag is -1 for up and 1 for down. The selected part swaps order index with
        /// its neighbour, then the list is re-sorted and the keystroke order rebuilt. The list's
        /// position is used as the old index, which works because the list is always sorted by
        /// order. For example, moving the part at position 2 up gives it order 1 and gives the part
        /// at position 1 order 2.
        /// </summary>
        private void tsbKeyboardPartsMove_Click(object sender, EventArgs e)
        {
            if (lvwKeyboardParts.SelectedItems.Count == 0) return;
            try
            {
                var item = lvwKeyboardParts.SelectedItems[0];
                int oldTag = item.Index;
                int newTag = oldTag + Convert.ToInt32((sender as ToolStripButton).Tag);
                if (newTag < 0 || newTag >= lvwKeyboardParts.Items.Count) return;
                lvwKeyboardParts.Items[newTag].Tag = oldTag;
                item.Tag = newTag;
                lvwKeyboardParts.Sort();
                KeyboardSettingsUpdated();
            }
            catch { }
        }

        private void cbxKeyboard_SelectedIndexChanged(object sender, EventArgs e)
        {
            KeyboardSettingsUpdated();
        }

        private void lvwKeyboardParts_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            KeyboardSettingsUpdated();
        }

        private void btnTagChipFileRefresh_Click(object sender, EventArgs e)
        {
            ChipFileUpdated();
        }

        /// <summary>
        /// The reverse of the mapping in LoadSettings: index 0 becomes level 0, and any other index
        /// i becomes level i + 1. An index of -1, meaning no selection, is ignored.
        /// </summary>
        private void cbxDebugLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cbxDebugLogLevel.SelectedIndex;
            if (index == -1) return;
            Dbg.LogLevel = (Dbg.Level)(index == 0 ? 0 : index + 1);
        }

        private void llbDebugLogOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The path is quoted so that folders with spaces reach Notepad as one argument.
                if (File.Exists(Dbg.LogFile)) System.Diagnostics.Process.Start("notepad.exe", "\"" + Dbg.LogFile + "\"");
                else MessageBox.Show(this, "No log file available!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ErrorMessage("Could not open log file:\n" + Dbg.LogFile, ex);
            }
        }

        private void llbDebugLogClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Deletes the log if present, calls Dbg.Init, and refreshes the label. Any failure
                // is reported with a fixed message.
                if (File.Exists(Dbg.LogFile)) File.Delete(Dbg.LogFile);
                Dbg.Init();
                LogFileUpdated();
            }
            catch
            {
                ErrorMessage("Could not clear log file!", null);
            }
        }

        private void lvwKeyboardParts_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Column widths of the keyboard parts list are fixed.
            e.Cancel = true;
        }

        /// <summary>
        /// Removes the selected rows, skipping header rows. Each tag is removed from the inventory,
        /// the session list and every imported list by ID.
        /// </summary>
        private void tmiTagInventoryDeleteItem_Click(object sender, EventArgs e)
        {
            lvwTagInventory.BeginUpdate();
            foreach (ListViewItem item in lvwTagInventory.SelectedItems)
            {
                if (item.Name.StartsWith("$$header")) continue;
                var tag = (TagElement)item.Tag;
                m_TagInventory.Remove(tag);
                m_CurrentInventory.Remove(tag);
                foreach (var file in m_InventoryFiles)
                {
                    file.RemoveAll(delegate(TagElement t) { return t.ID == tag.ID; });
                }
                lvwTagInventory.Items.Remove(item);
            }
            lvwTagInventory.EndUpdate();
            TagListsUpdated();
        }

        /// <summary>
        /// The context menu is not attached to the list. It is shown only on a right click with at
        /// least one row selected, and its first item shows the selection count.
        /// </summary>
        private void lvwTagInventory_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && lvwTagInventory.SelectedItems.Count > 0)
            {
                tmiTagInventorySelectedItems.Text = String.Format("{0} selected tags:", lvwTagInventory.SelectedItems.Count);
                cmsTagInventory.Show(lvwTagInventory.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Restarts a ReaderActiveBinary device. On success it turns auto-connect on under the same
        /// "all other readers connected" rule as the Connect button. A forced CheckHardware then
        /// rebuilds the reader whether or not the restart worked.
        /// </summary>
        private void btnDevicesReset_Click(object sender, EventArgs e)
        {
            if (m_SelectedReader == null || !(m_SelectedReader is ReaderActiveBinary)) return;
            Cursor = Cursors.WaitCursor;
            Status("Resetting device...", StatusType.Waiting);
            if (!m_SelectedReader.Restart())
                ErrorMessage("Could not reset device.", null);
            else if (m_ConnectedReaders.Count >= m_Readers.Count - 1)
                tsbReaderAutoConnect.Checked = true;

            CheckHardware(false, m_SelectedReader);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Disabling the link marks this check as started by the user, so
        /// VersionManager_OnlineCheckFinished shows its outcome and enables the link again.
        /// </summary>
        private void llbGeneralOnlineCheck_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            llbGeneralOnlineCheck.Enabled = false;
            m_VersionManager.CheckLatestOfflineVersion();
            m_VersionManager.CheckLatestOnlineVersion();
        }

        /// <summary>
        /// Numbers the selected inventory tags consecutively from the entered value, in list order.
        /// For example, 101 with three rows selected gives 101, 102 and 103. The numbers go into
        /// the shared start number map, so they last until the chip file is reloaded.
        /// </summary>
        private void tmiTagInventorySetStartNum_Click(object sender, EventArgs e)
        {
            var result = InputBox.ShowInputBox(this, "Please enter first start number:", Application.ProductName, "1");
            if (result == null) return;

            int startVal = 1;
            if (!int.TryParse(result, out startVal))
            {
                ErrorMessage("Invalid number entered.", null);
                return;
            }
            foreach (ListViewItem item in lvwTagInventory.SelectedItems)
            {
                var tag = (TagElement)item.Tag;
                if (tag != null)
                {
                    UpdateTagStartNum(tag, Convert.ToString(startVal++));
                    UpdateTagInventoryItem(tag, false, false, item);
                }
            }
        }

        private void lvwTagHistory_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void cmsTagInventory_Opening(object sender, CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// A null result from the generator dialog means it was cancelled. Generated lists are
        /// imported with overrideStartNums set, so their numbers replace existing ones.
        /// </summary>
        private void tsbTagInventoryLoadGenerate_Click(object sender, EventArgs e)
        {
            try
            {
                var tags = TagGenerator.ShowTagGenerator(this);
                if (tags == null) return;
                LoadTags(tags, "Generator", true);
            }
            catch (Exception ex)
            {
                ErrorMessage("Error generating tags.", ex);
            }
        }

        /// <summary>
        /// Leaving the voltage box reapplies everything through ChipFileUpdated, so every row is
        /// re-coloured for the new low-battery threshold. This also rereads the chip file.
        /// </summary>
        private void nudTagLowBatVoltage_Leave(object sender, EventArgs e)
        {
            ChipFileUpdated();
        }
    }
}
