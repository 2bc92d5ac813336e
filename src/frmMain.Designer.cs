namespace TagReaderKeyboard
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tmrRead = new System.Windows.Forms.Timer(this.components);
            this.chkKeyboardActive = new System.Windows.Forms.CheckBox();
            this.ntiNotify = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmiTrayOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiTrayPauseKeyboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tmiTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.tslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslStatusKeyboard = new System.Windows.Forms.ToolStripStatusLabel();
            this.tmrHideTip = new System.Windows.Forms.Timer(this.components);
            this.cbxKeyboardPostfix = new System.Windows.Forms.ComboBox();
            this.cbxKeyboardPrefix = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lvwKeyboardParts = new System.Windows.Forms.ListView();
            this.chdKeyboardCheck = new System.Windows.Forms.ColumnHeader();
            this.chdKeyboardDataName = new System.Windows.Forms.ColumnHeader();
            this.chdKeyboardDataExample = new System.Windows.Forms.ColumnHeader();
            this.tstKeyboardParts = new System.Windows.Forms.ToolStrip();
            this.tsbKeyboardPartsUp = new System.Windows.Forms.ToolStripButton();
            this.tsbKeyboardPartsDown = new System.Windows.Forms.ToolStripButton();
            this.tbxKeyboardExample = new System.Windows.Forms.TextBox();
            this.lblKeyboardExample = new System.Windows.Forms.Label();
            this.lblKeyboardSeparator = new System.Windows.Forms.Label();
            this.cbxKeyboardSeparator = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pbxLogo = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblVersion = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkGeneralRunWithWindows = new System.Windows.Forms.CheckBox();
            this.tctTabs = new System.Windows.Forms.TabControl();
            this.tpgMonitor = new System.Windows.Forms.TabPage();
            this.lvwTagHistory = new System.Windows.Forms.ListView();
            this.chdTagHistoryPos = new System.Windows.Forms.ColumnHeader();
            this.chdTagHistoryDateTime = new System.Windows.Forms.ColumnHeader();
            this.chdTagHistoryTag = new System.Windows.Forms.ColumnHeader();
            this.chdTagHistoryNum = new System.Windows.Forms.ColumnHeader();
            this.chdTagHistoryBattery = new System.Windows.Forms.ColumnHeader();
            this.chdTagHistoryReader = new System.Windows.Forms.ColumnHeader();
            this.imlSort = new System.Windows.Forms.ImageList(this.components);
            this.tstTagHistory = new System.Windows.Forms.ToolStrip();
            this.tsbTagHistoryClear = new System.Windows.Forms.ToolStripButton();
            this.tsbTagHistorySave = new System.Windows.Forms.ToolStripButton();
            this.tslTagHistoryCount = new System.Windows.Forms.ToolStripLabel();
            this.tpgInventory = new System.Windows.Forms.TabPage();
            this.lvwTagInventory = new System.Windows.Forms.ListView();
            this.chdTagInventoryPos = new System.Windows.Forms.ColumnHeader();
            this.chdTagInventoryTag = new System.Windows.Forms.ColumnHeader();
            this.chdTagInventoryNum = new System.Windows.Forms.ColumnHeader();
            this.chdTagInventoryBattery = new System.Windows.Forms.ColumnHeader();
            this.chdTagInventoryCurrent = new System.Windows.Forms.ColumnHeader();
            this.tstTagInventory = new System.Windows.Forms.ToolStrip();
            this.tsbTagInventoryClear = new System.Windows.Forms.ToolStripButton();
            this.tsbTagInventorySave = new System.Windows.Forms.ToolStripButton();
            this.tslTagInventoryCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTagInventoryLoad = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbTagInventoryLoadFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbTagInventoryLoadGenerate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbTagInventoryClearFileItems = new System.Windows.Forms.ToolStripButton();
            this.tpgDevices = new System.Windows.Forms.TabPage();
            this.gbxReaderDetails = new System.Windows.Forms.GroupBox();
            this.pnlReaderSettings = new System.Windows.Forms.Panel();
            this.chkReaderBeep = new System.Windows.Forms.CheckBox();
            this.pnlReaderSettingsRD200 = new System.Windows.Forms.Panel();
            this.cbxReaderRegion = new System.Windows.Forms.ComboBox();
            this.lblReaderRegion = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblReaderRange = new System.Windows.Forms.Label();
            this.lblReaderRangeValue = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tbrReaderRange = new System.Windows.Forms.TrackBar();
            this.lblReaderError = new System.Windows.Forms.Label();
            this.pnlDevicesBinaryActive = new System.Windows.Forms.Panel();
            this.btnDevicesReset = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.pnlDeviceUpdate = new System.Windows.Forms.Panel();
            this.lblDeviceUpdateVersion = new System.Windows.Forms.Label();
            this.lblDeviceUpdate = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pgbDeviceUpdate = new System.Windows.Forms.ProgressBar();
            this.lblReaderVersion = new System.Windows.Forms.Label();
            this.lblReaderSerial = new System.Windows.Forms.Label();
            this.lblReaderName = new System.Windows.Forms.Label();
            this.pbxReaderImage = new System.Windows.Forms.PictureBox();
            this.lvwReaders = new System.Windows.Forms.ListView();
            this.chdReaderPos = new System.Windows.Forms.ColumnHeader();
            this.chdReaderPort = new System.Windows.Forms.ColumnHeader();
            this.chdReaderName = new System.Windows.Forms.ColumnHeader();
            this.chdReaderVersion = new System.Windows.Forms.ColumnHeader();
            this.chdReaderVersionInfo = new System.Windows.Forms.ColumnHeader();
            this.chdReaderStatus = new System.Windows.Forms.ColumnHeader();
            this.imlReaderStatus = new System.Windows.Forms.ImageList(this.components);
            this.tstDevices = new System.Windows.Forms.ToolStrip();
            this.tsbReaderAutoConnect = new System.Windows.Forms.ToolStripButton();
            this.tsbDeviceConnect = new System.Windows.Forms.ToolStripButton();
            this.tssDevicesSep = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDeviceFlash = new System.Windows.Forms.ToolStripButton();
            this.tsbDevicePackFirmware = new System.Windows.Forms.ToolStripButton();
            this.tpgSettings = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.llbDebugLogClear = new System.Windows.Forms.LinkLabel();
            this.llbDebugLogOpen = new System.Windows.Forms.LinkLabel();
            this.lblDebugLog = new System.Windows.Forms.Label();
            this.cbxDebugLogLevel = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.pnlSettingsSpacer3 = new System.Windows.Forms.Panel();
            this.pnlSettingsSpacer2 = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnTagChipFileRefresh = new System.Windows.Forms.Button();
            this.lblTagChipFile = new System.Windows.Forms.Label();
            this.btnTagChipFileBrowse = new System.Windows.Forms.Button();
            this.tbxTagChipFile = new System.Windows.Forms.TextBox();
            this.chkTagChipFile = new System.Windows.Forms.CheckBox();
            this.lblTagLogFile = new System.Windows.Forms.Label();
            this.btnTagLogFileBrowse = new System.Windows.Forms.Button();
            this.tbxTagLogFile = new System.Windows.Forms.TextBox();
            this.chkTagLogFile = new System.Windows.Forms.CheckBox();
            this.chkTagBeep = new System.Windows.Forms.CheckBox();
            this.pnlSettingsSpacer1 = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.llbGeneralOnlineCheck = new System.Windows.Forms.LinkLabel();
            this.chkGeneralOnlineCheck = new System.Windows.Forms.CheckBox();
            this.chkGeneralRunMinimized = new System.Windows.Forms.CheckBox();
            this.chkGeneralAutoShutdown = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lblAdmin = new System.Windows.Forms.Label();
            this.chkGeneralRunAsAdmin = new System.Windows.Forms.CheckBox();
            this.tmrAutoConnect = new System.Windows.Forms.Timer(this.components);
            this.sfdLogFile = new System.Windows.Forms.SaveFileDialog();
            this.tmrHardwareChanged = new System.Windows.Forms.Timer(this.components);
            this.sfdTagFile = new System.Windows.Forms.SaveFileDialog();
            this.imlReaders = new System.Windows.Forms.ImageList(this.components);
            this.tmrStartDelay = new System.Windows.Forms.Timer(this.components);
            this.tmrWriteReaderSettings = new System.Windows.Forms.Timer(this.components);
            this.ofdFirmware = new System.Windows.Forms.OpenFileDialog();
            this.ofdTagFile = new System.Windows.Forms.OpenFileDialog();
            this.cmsTagInventory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmiTagInventorySelectedItems = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiTagInventorySetStartNum = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiTagInventoryDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiTagInventorySaveItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imlCheckbox = new System.Windows.Forms.ImageList(this.components);
            this.tmrReadReaderSettings = new System.Windows.Forms.Timer(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.nudTagLowBatVoltage = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.cmsMenu.SuspendLayout();
            this.stsStatus.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tstKeyboardParts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
            this.panel1.SuspendLayout();
            this.tctTabs.SuspendLayout();
            this.tpgMonitor.SuspendLayout();
            this.tstTagHistory.SuspendLayout();
            this.tpgInventory.SuspendLayout();
            this.tstTagInventory.SuspendLayout();
            this.tpgDevices.SuspendLayout();
            this.gbxReaderDetails.SuspendLayout();
            this.pnlReaderSettings.SuspendLayout();
            this.pnlReaderSettingsRD200.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbrReaderRange)).BeginInit();
            this.pnlDevicesBinaryActive.SuspendLayout();
            this.pnlDeviceUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxReaderImage)).BeginInit();
            this.tstDevices.SuspendLayout();
            this.tpgSettings.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.cmsTagInventory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTagLowBatVoltage)).BeginInit();
            this.SuspendLayout();
            // 
            // tmrRead
            // 
            this.tmrRead.Tick += new System.EventHandler(this.tmrRead_Tick);
            // 
            // chkKeyboardActive
            // 
            this.chkKeyboardActive.AutoSize = true;
            this.chkKeyboardActive.Checked = true;
            this.chkKeyboardActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKeyboardActive.Location = new System.Drawing.Point(9, 101);
            this.chkKeyboardActive.Name = "chkKeyboardActive";
            this.chkKeyboardActive.Size = new System.Drawing.Size(56, 17);
            this.chkKeyboardActive.TabIndex = 4;
            this.chkKeyboardActive.Text = "Active";
            this.chkKeyboardActive.UseVisualStyleBackColor = true;
            this.chkKeyboardActive.Visible = false;
            this.chkKeyboardActive.CheckedChanged += new System.EventHandler(this.chkKeyboardActive_CheckedChanged);
            // 
            // ntiNotify
            // 
            this.ntiNotify.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ntiNotify.BalloonTipTitle = "sellaro TagReaderKeyboard";
            this.ntiNotify.ContextMenuStrip = this.cmsMenu;
            this.ntiNotify.Visible = true;
            this.ntiNotify.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ntiNotify_MouseDoubleClick);
            // 
            // cmsMenu
            // 
            this.cmsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiTrayOptions,
            this.tmiTrayPauseKeyboard,
            this.toolStripMenuItem1,
            this.tmiTrayExit});
            this.cmsMenu.Name = "contextMenuStrip1";
            this.cmsMenu.Size = new System.Drawing.Size(215, 76);
            // 
            // tmiTrayOptions
            // 
            this.tmiTrayOptions.Image = global::TagReaderKeyboard.Properties.Resources.cog;
            this.tmiTrayOptions.Name = "tmiTrayOptions";
            this.tmiTrayOptions.Size = new System.Drawing.Size(214, 22);
            this.tmiTrayOptions.Text = "&Options...";
            this.tmiTrayOptions.Click += new System.EventHandler(this.tmiTrayOptions_Click);
            // 
            // tmiTrayPauseKeyboard
            // 
            this.tmiTrayPauseKeyboard.CheckOnClick = true;
            this.tmiTrayPauseKeyboard.Name = "tmiTrayPauseKeyboard";
            this.tmiTrayPauseKeyboard.Size = new System.Drawing.Size(214, 22);
            this.tmiTrayPauseKeyboard.Text = "&Pause keyboard emulation";
            this.tmiTrayPauseKeyboard.CheckedChanged += new System.EventHandler(this.tmiTrayPauseKeyboard_CheckedChanged);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(211, 6);
            // 
            // tmiTrayExit
            // 
            this.tmiTrayExit.Name = "tmiTrayExit";
            this.tmiTrayExit.Size = new System.Drawing.Size(214, 22);
            this.tmiTrayExit.Text = "&Exit";
            this.tmiTrayExit.Click += new System.EventHandler(this.tmiTrayExit_Click);
            // 
            // stsStatus
            // 
            this.stsStatus.BackColor = System.Drawing.SystemColors.Control;
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslStatus,
            this.tslStatusKeyboard});
            this.stsStatus.Location = new System.Drawing.Point(0, 633);
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.Size = new System.Drawing.Size(532, 22);
            this.stsStatus.TabIndex = 5;
            this.stsStatus.Text = "statusStrip1";
            // 
            // tslStatus
            // 
            this.tslStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tslStatus.Name = "tslStatus";
            this.tslStatus.Size = new System.Drawing.Size(391, 17);
            this.tslStatus.Spring = true;
            this.tslStatus.Text = "Ready.";
            this.tslStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tslStatusKeyboard
            // 
            this.tslStatusKeyboard.DoubleClickEnabled = true;
            this.tslStatusKeyboard.Image = global::TagReaderKeyboard.Properties.Resources.keyboard_active;
            this.tslStatusKeyboard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tslStatusKeyboard.Name = "tslStatusKeyboard";
            this.tslStatusKeyboard.Size = new System.Drawing.Size(107, 17);
            this.tslStatusKeyboard.Text = "Keyboard active";
            this.tslStatusKeyboard.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.tslStatusKeyboard.DoubleClick += new System.EventHandler(this.tslStatusKeyboard_DoubleClick);
            // 
            // tmrHideTip
            // 
            this.tmrHideTip.Interval = 3000;
            this.tmrHideTip.Tick += new System.EventHandler(this.tmrHideTip_Tick);
            // 
            // cbxKeyboardPostfix
            // 
            this.cbxKeyboardPostfix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxKeyboardPostfix.FormattingEnabled = true;
            this.cbxKeyboardPostfix.Items.AddRange(new object[] {
            "<None>",
            "Return",
            "Tab",
            "Space",
            "Semicolon (;)",
            "Comma (,)"});
            this.cbxKeyboardPostfix.Location = new System.Drawing.Point(67, 76);
            this.cbxKeyboardPostfix.Name = "cbxKeyboardPostfix";
            this.cbxKeyboardPostfix.Size = new System.Drawing.Size(92, 21);
            this.cbxKeyboardPostfix.TabIndex = 3;
            this.cbxKeyboardPostfix.SelectedIndexChanged += new System.EventHandler(this.cbxKeyboard_SelectedIndexChanged);
            // 
            // cbxKeyboardPrefix
            // 
            this.cbxKeyboardPrefix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxKeyboardPrefix.FormattingEnabled = true;
            this.cbxKeyboardPrefix.Items.AddRange(new object[] {
            "<None>",
            "Return",
            "Tab",
            "Space",
            "Semicolon (;)",
            "Comma (,)"});
            this.cbxKeyboardPrefix.Location = new System.Drawing.Point(67, 22);
            this.cbxKeyboardPrefix.Name = "cbxKeyboardPrefix";
            this.cbxKeyboardPrefix.Size = new System.Drawing.Size(92, 21);
            this.cbxKeyboardPrefix.TabIndex = 1;
            this.cbxKeyboardPrefix.SelectedIndexChanged += new System.EventHandler(this.cbxKeyboard_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.tbxKeyboardExample);
            this.groupBox2.Controls.Add(this.lblKeyboardExample);
            this.groupBox2.Controls.Add(this.lblKeyboardSeparator);
            this.groupBox2.Controls.Add(this.cbxKeyboardSeparator);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cbxKeyboardPostfix);
            this.groupBox2.Controls.Add(this.chkKeyboardActive);
            this.groupBox2.Controls.Add(this.cbxKeyboardPrefix);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(3, 325);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(518, 145);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "&Keyboard Emulation";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(171, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "&Data:";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.lvwKeyboardParts);
            this.panel2.Controls.Add(this.tstKeyboardParts);
            this.panel2.Location = new System.Drawing.Point(210, 18);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(302, 87);
            this.panel2.TabIndex = 14;
            // 
            // lvwKeyboardParts
            // 
            this.lvwKeyboardParts.CheckBoxes = true;
            this.lvwKeyboardParts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chdKeyboardCheck,
            this.chdKeyboardDataName,
            this.chdKeyboardDataExample});
            this.lvwKeyboardParts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwKeyboardParts.FullRowSelect = true;
            this.lvwKeyboardParts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwKeyboardParts.Location = new System.Drawing.Point(0, 0);
            this.lvwKeyboardParts.Name = "lvwKeyboardParts";
            this.lvwKeyboardParts.Size = new System.Drawing.Size(278, 87);
            this.lvwKeyboardParts.TabIndex = 11;
            this.lvwKeyboardParts.UseCompatibleStateImageBehavior = false;
            this.lvwKeyboardParts.View = System.Windows.Forms.View.Details;
            this.lvwKeyboardParts.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lvwKeyboardParts_ColumnWidthChanging);
            this.lvwKeyboardParts.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwKeyboardParts_ItemChecked);
            // 
            // chdKeyboardCheck
            // 
            this.chdKeyboardCheck.Text = "";
            this.chdKeyboardCheck.Width = 20;
            // 
            // chdKeyboardDataName
            // 
            this.chdKeyboardDataName.Text = "Parameter";
            this.chdKeyboardDataName.Width = 80;
            // 
            // chdKeyboardDataExample
            // 
            this.chdKeyboardDataExample.Text = "Example";
            this.chdKeyboardDataExample.Width = 115;
            // 
            // tstKeyboardParts
            // 
            this.tstKeyboardParts.Dock = System.Windows.Forms.DockStyle.Right;
            this.tstKeyboardParts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstKeyboardParts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbKeyboardPartsUp,
            this.tsbKeyboardPartsDown});
            this.tstKeyboardParts.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tstKeyboardParts.Location = new System.Drawing.Point(278, 0);
            this.tstKeyboardParts.Name = "tstKeyboardParts";
            this.tstKeyboardParts.Padding = new System.Windows.Forms.Padding(0, 22, 1, 0);
            this.tstKeyboardParts.ShowItemToolTips = false;
            this.tstKeyboardParts.Size = new System.Drawing.Size(24, 87);
            this.tstKeyboardParts.TabIndex = 12;
            // 
            // tsbKeyboardPartsUp
            // 
            this.tsbKeyboardPartsUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbKeyboardPartsUp.Image = global::TagReaderKeyboard.Properties.Resources.arrow_up;
            this.tsbKeyboardPartsUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbKeyboardPartsUp.Name = "tsbKeyboardPartsUp";
            this.tsbKeyboardPartsUp.Size = new System.Drawing.Size(21, 20);
            this.tsbKeyboardPartsUp.Tag = "-1";
            this.tsbKeyboardPartsUp.Text = "Move up";
            this.tsbKeyboardPartsUp.Click += new System.EventHandler(this.tsbKeyboardPartsMove_Click);
            // 
            // tsbKeyboardPartsDown
            // 
            this.tsbKeyboardPartsDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbKeyboardPartsDown.Image = global::TagReaderKeyboard.Properties.Resources.arrow_down;
            this.tsbKeyboardPartsDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbKeyboardPartsDown.Name = "tsbKeyboardPartsDown";
            this.tsbKeyboardPartsDown.Size = new System.Drawing.Size(21, 20);
            this.tsbKeyboardPartsDown.Tag = "1";
            this.tsbKeyboardPartsDown.Text = "Move down";
            this.tsbKeyboardPartsDown.Click += new System.EventHandler(this.tsbKeyboardPartsMove_Click);
            // 
            // tbxKeyboardExample
            // 
            this.tbxKeyboardExample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxKeyboardExample.Location = new System.Drawing.Point(67, 118);
            this.tbxKeyboardExample.Name = "tbxKeyboardExample";
            this.tbxKeyboardExample.ReadOnly = true;
            this.tbxKeyboardExample.Size = new System.Drawing.Size(445, 20);
            this.tbxKeyboardExample.TabIndex = 12;
            // 
            // lblKeyboardExample
            // 
            this.lblKeyboardExample.AutoSize = true;
            this.lblKeyboardExample.Location = new System.Drawing.Point(6, 121);
            this.lblKeyboardExample.Name = "lblKeyboardExample";
            this.lblKeyboardExample.Size = new System.Drawing.Size(50, 13);
            this.lblKeyboardExample.TabIndex = 11;
            this.lblKeyboardExample.Text = "Example:";
            // 
            // lblKeyboardSeparator
            // 
            this.lblKeyboardSeparator.AutoSize = true;
            this.lblKeyboardSeparator.Location = new System.Drawing.Point(5, 52);
            this.lblKeyboardSeparator.Name = "lblKeyboardSeparator";
            this.lblKeyboardSeparator.Size = new System.Drawing.Size(56, 13);
            this.lblKeyboardSeparator.TabIndex = 6;
            this.lblKeyboardSeparator.Text = "&Separator:";
            // 
            // cbxKeyboardSeparator
            // 
            this.cbxKeyboardSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxKeyboardSeparator.FormattingEnabled = true;
            this.cbxKeyboardSeparator.Items.AddRange(new object[] {
            "<None>",
            "Return",
            "Tab",
            "Space",
            "Semicolon (;)",
            "Comma (,)"});
            this.cbxKeyboardSeparator.Location = new System.Drawing.Point(67, 49);
            this.cbxKeyboardSeparator.Name = "cbxKeyboardSeparator";
            this.cbxKeyboardSeparator.Size = new System.Drawing.Size(92, 21);
            this.cbxKeyboardSeparator.TabIndex = 7;
            this.cbxKeyboardSeparator.SelectedIndexChanged += new System.EventHandler(this.cbxKeyboard_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "P&ostfix:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Prefix:";
            // 
            // pbxLogo
            // 
            this.pbxLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbxLogo.Image")));
            this.pbxLogo.Location = new System.Drawing.Point(7, 10);
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.Size = new System.Drawing.Size(127, 30);
            this.pbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxLogo.TabIndex = 6;
            this.pbxLogo.TabStop = false;
            this.pbxLogo.Click += new System.EventHandler(this.pbxLogo_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lblVersion);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.pbxLogo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(532, 51);
            this.panel1.TabIndex = 7;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(140, 27);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(42, 13);
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "Version";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(140, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(160, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Tag Reader Keyboard Tool";
            // 
            // chkGeneralRunWithWindows
            // 
            this.chkGeneralRunWithWindows.AutoSize = true;
            this.chkGeneralRunWithWindows.Location = new System.Drawing.Point(8, 19);
            this.chkGeneralRunWithWindows.Name = "chkGeneralRunWithWindows";
            this.chkGeneralRunWithWindows.Size = new System.Drawing.Size(115, 17);
            this.chkGeneralRunWithWindows.TabIndex = 0;
            this.chkGeneralRunWithWindows.Text = "Run with &Windows";
            this.chkGeneralRunWithWindows.UseVisualStyleBackColor = true;
            this.chkGeneralRunWithWindows.CheckedChanged += new System.EventHandler(this.chkRunWithWindows_CheckedChanged);
            // 
            // tctTabs
            // 
            this.tctTabs.Controls.Add(this.tpgMonitor);
            this.tctTabs.Controls.Add(this.tpgInventory);
            this.tctTabs.Controls.Add(this.tpgDevices);
            this.tctTabs.Controls.Add(this.tpgSettings);
            this.tctTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tctTabs.Location = new System.Drawing.Point(0, 51);
            this.tctTabs.Name = "tctTabs";
            this.tctTabs.SelectedIndex = 0;
            this.tctTabs.Size = new System.Drawing.Size(532, 582);
            this.tctTabs.TabIndex = 0;
            this.tctTabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tctTabs_Selecting);
            // 
            // tpgMonitor
            // 
            this.tpgMonitor.Controls.Add(this.lvwTagHistory);
            this.tpgMonitor.Controls.Add(this.tstTagHistory);
            this.tpgMonitor.Location = new System.Drawing.Point(4, 22);
            this.tpgMonitor.Name = "tpgMonitor";
            this.tpgMonitor.Padding = new System.Windows.Forms.Padding(3);
            this.tpgMonitor.Size = new System.Drawing.Size(524, 556);
            this.tpgMonitor.TabIndex = 0;
            this.tpgMonitor.Text = "Tag Monitor";
            this.tpgMonitor.UseVisualStyleBackColor = true;
            // 
            // lvwTagHistory
            // 
            this.lvwTagHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chdTagHistoryPos,
            this.chdTagHistoryDateTime,
            this.chdTagHistoryTag,
            this.chdTagHistoryNum,
            this.chdTagHistoryBattery,
            this.chdTagHistoryReader});
            this.lvwTagHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwTagHistory.FullRowSelect = true;
            this.lvwTagHistory.GridLines = true;
            this.lvwTagHistory.HideSelection = false;
            this.lvwTagHistory.Location = new System.Drawing.Point(3, 28);
            this.lvwTagHistory.Name = "lvwTagHistory";
            this.lvwTagHistory.Size = new System.Drawing.Size(518, 525);
            this.lvwTagHistory.SmallImageList = this.imlSort;
            this.lvwTagHistory.TabIndex = 0;
            this.lvwTagHistory.UseCompatibleStateImageBehavior = false;
            this.lvwTagHistory.View = System.Windows.Forms.View.Details;
            this.lvwTagHistory.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwTag_ColumnClick);
            this.lvwTagHistory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lvwTagHistory_KeyPress);
            // 
            // chdTagHistoryPos
            // 
            this.chdTagHistoryPos.Text = "";
            this.chdTagHistoryPos.Width = 20;
            // 
            // chdTagHistoryDateTime
            // 
            this.chdTagHistoryDateTime.Tag = "DetectionTime";
            this.chdTagHistoryDateTime.Text = "Date/Time";
            this.chdTagHistoryDateTime.Width = 115;
            // 
            // chdTagHistoryTag
            // 
            this.chdTagHistoryTag.Tag = "ID";
            this.chdTagHistoryTag.Text = "Tag ID";
            this.chdTagHistoryTag.Width = 100;
            // 
            // chdTagHistoryNum
            // 
            this.chdTagHistoryNum.Tag = "StartNumber";
            this.chdTagHistoryNum.Text = "Start Num";
            // 
            // chdTagHistoryBattery
            // 
            this.chdTagHistoryBattery.Tag = "BatteryInfo";
            this.chdTagHistoryBattery.Text = "Battery";
            this.chdTagHistoryBattery.Width = 80;
            // 
            // chdTagHistoryReader
            // 
            this.chdTagHistoryReader.Tag = "Reader";
            this.chdTagHistoryReader.Text = "Tag Reader";
            this.chdTagHistoryReader.Width = 115;
            // 
            // imlSort
            // 
            this.imlSort.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSort.ImageStream")));
            this.imlSort.TransparentColor = System.Drawing.Color.Transparent;
            this.imlSort.Images.SetKeyName(0, "Ascending");
            this.imlSort.Images.SetKeyName(1, "Descending");
            this.imlSort.Images.SetKeyName(2, "Yes");
            this.imlSort.Images.SetKeyName(3, "No");
            // 
            // tstTagHistory
            // 
            this.tstTagHistory.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstTagHistory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTagHistoryClear,
            this.tsbTagHistorySave,
            this.tslTagHistoryCount});
            this.tstTagHistory.Location = new System.Drawing.Point(3, 3);
            this.tstTagHistory.Name = "tstTagHistory";
            this.tstTagHistory.ShowItemToolTips = false;
            this.tstTagHistory.Size = new System.Drawing.Size(518, 25);
            this.tstTagHistory.TabIndex = 1;
            this.tstTagHistory.Text = "toolStrip1";
            // 
            // tsbTagHistoryClear
            // 
            this.tsbTagHistoryClear.Image = global::TagReaderKeyboard.Properties.Resources.page_white;
            this.tsbTagHistoryClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTagHistoryClear.Name = "tsbTagHistoryClear";
            this.tsbTagHistoryClear.Size = new System.Drawing.Size(54, 22);
            this.tsbTagHistoryClear.Text = "&Clear";
            this.tsbTagHistoryClear.Click += new System.EventHandler(this.tsbTagHistoryClear_Click);
            // 
            // tsbTagHistorySave
            // 
            this.tsbTagHistorySave.Image = global::TagReaderKeyboard.Properties.Resources.disk;
            this.tsbTagHistorySave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTagHistorySave.Name = "tsbTagHistorySave";
            this.tsbTagHistorySave.Size = new System.Drawing.Size(60, 22);
            this.tsbTagHistorySave.Text = "&Save...";
            this.tsbTagHistorySave.Click += new System.EventHandler(this.tsbTagSave_Click);
            // 
            // tslTagHistoryCount
            // 
            this.tslTagHistoryCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslTagHistoryCount.Name = "tslTagHistoryCount";
            this.tslTagHistoryCount.Size = new System.Drawing.Size(51, 22);
            this.tslTagHistoryCount.Text = "0 entries";
            this.tslTagHistoryCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tpgInventory
            // 
            this.tpgInventory.Controls.Add(this.lvwTagInventory);
            this.tpgInventory.Controls.Add(this.tstTagInventory);
            this.tpgInventory.Location = new System.Drawing.Point(4, 22);
            this.tpgInventory.Name = "tpgInventory";
            this.tpgInventory.Padding = new System.Windows.Forms.Padding(3);
            this.tpgInventory.Size = new System.Drawing.Size(513, 556);
            this.tpgInventory.TabIndex = 3;
            this.tpgInventory.Text = "Tag Inventory";
            this.tpgInventory.UseVisualStyleBackColor = true;
            // 
            // lvwTagInventory
            // 
            this.lvwTagInventory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chdTagInventoryPos,
            this.chdTagInventoryTag,
            this.chdTagInventoryNum,
            this.chdTagInventoryBattery,
            this.chdTagInventoryCurrent});
            this.lvwTagInventory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwTagInventory.FullRowSelect = true;
            this.lvwTagInventory.GridLines = true;
            this.lvwTagInventory.HideSelection = false;
            this.lvwTagInventory.Location = new System.Drawing.Point(3, 28);
            this.lvwTagInventory.Name = "lvwTagInventory";
            this.lvwTagInventory.Size = new System.Drawing.Size(507, 525);
            this.lvwTagInventory.SmallImageList = this.imlSort;
            this.lvwTagInventory.TabIndex = 2;
            this.lvwTagInventory.UseCompatibleStateImageBehavior = false;
            this.lvwTagInventory.View = System.Windows.Forms.View.Details;
            this.lvwTagInventory.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwTag_ColumnClick);
            this.lvwTagInventory.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvwTagInventory_ColumnWidthChanged);
            this.lvwTagInventory.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lvwTagInventory_ColumnWidthChanging);
            this.lvwTagInventory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvwTagInventory_KeyDown);
            this.lvwTagInventory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvwTagInventory_MouseClick);
            // 
            // chdTagInventoryPos
            // 
            this.chdTagInventoryPos.Text = "";
            this.chdTagInventoryPos.Width = 20;
            // 
            // chdTagInventoryTag
            // 
            this.chdTagInventoryTag.Tag = "ID";
            this.chdTagInventoryTag.Text = "Tag ID";
            this.chdTagInventoryTag.Width = 100;
            // 
            // chdTagInventoryNum
            // 
            this.chdTagInventoryNum.Tag = "StartNumber";
            this.chdTagInventoryNum.Text = "Start Num";
            // 
            // chdTagInventoryBattery
            // 
            this.chdTagInventoryBattery.Tag = "BatteryInfo";
            this.chdTagInventoryBattery.Text = "Battery";
            this.chdTagInventoryBattery.Width = 80;
            // 
            // chdTagInventoryCurrent
            // 
            this.chdTagInventoryCurrent.Text = "Current";
            this.chdTagInventoryCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chdTagInventoryCurrent.Width = 80;
            // 
            // tstTagInventory
            // 
            this.tstTagInventory.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstTagInventory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTagInventoryClear,
            this.tsbTagInventorySave,
            this.tslTagInventoryCount,
            this.toolStripSeparator3,
            this.tsbTagInventoryLoad,
            this.tsbTagInventoryClearFileItems});
            this.tstTagInventory.Location = new System.Drawing.Point(3, 3);
            this.tstTagInventory.Name = "tstTagInventory";
            this.tstTagInventory.ShowItemToolTips = false;
            this.tstTagInventory.Size = new System.Drawing.Size(507, 25);
            this.tstTagInventory.TabIndex = 3;
            this.tstTagInventory.Text = "toolStrip1";
            // 
            // tsbTagInventoryClear
            // 
            this.tsbTagInventoryClear.Image = global::TagReaderKeyboard.Properties.Resources.page_white;
            this.tsbTagInventoryClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTagInventoryClear.Name = "tsbTagInventoryClear";
            this.tsbTagInventoryClear.Size = new System.Drawing.Size(54, 22);
            this.tsbTagInventoryClear.Text = "&Clear";
            this.tsbTagInventoryClear.Click += new System.EventHandler(this.tsbTagInventoryClear_Click);
            // 
            // tsbTagInventorySave
            // 
            this.tsbTagInventorySave.Image = global::TagReaderKeyboard.Properties.Resources.disk;
            this.tsbTagInventorySave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTagInventorySave.Name = "tsbTagInventorySave";
            this.tsbTagInventorySave.Size = new System.Drawing.Size(60, 22);
            this.tsbTagInventorySave.Text = "&Save...";
            this.tsbTagInventorySave.Click += new System.EventHandler(this.tsbTagSave_Click);
            // 
            // tslTagInventoryCount
            // 
            this.tslTagInventoryCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslTagInventoryCount.Name = "tslTagInventoryCount";
            this.tslTagInventoryCount.Size = new System.Drawing.Size(51, 22);
            this.tslTagInventoryCount.Text = "0 entries";
            this.tslTagInventoryCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbTagInventoryLoad
            // 
            this.tsbTagInventoryLoad.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTagInventoryLoadFile,
            this.tsbTagInventoryLoadGenerate});
            this.tsbTagInventoryLoad.Image = global::TagReaderKeyboard.Properties.Resources.page_add;
            this.tsbTagInventoryLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTagInventoryLoad.Name = "tsbTagInventoryLoad";
            this.tsbTagInventoryLoad.Size = new System.Drawing.Size(83, 22);
            this.tsbTagInventoryLoad.Text = "&Add tags";
            // 
            // tsbTagInventoryLoadFile
            // 
            this.tsbTagInventoryLoadFile.Name = "tsbTagInventoryLoadFile";
            this.tsbTagInventoryLoadFile.Size = new System.Drawing.Size(165, 22);
            this.tsbTagInventoryLoadFile.Text = "From &file...";
            this.tsbTagInventoryLoadFile.Click += new System.EventHandler(this.tsbTagInventoryLoadFile_Click);
            // 
            // tsbTagInventoryLoadGenerate
            // 
            this.tsbTagInventoryLoadGenerate.Name = "tsbTagInventoryLoadGenerate";
            this.tsbTagInventoryLoadGenerate.Size = new System.Drawing.Size(165, 22);
            this.tsbTagInventoryLoadGenerate.Text = "From &generator...";
            this.tsbTagInventoryLoadGenerate.Click += new System.EventHandler(this.tsbTagInventoryLoadGenerate_Click);
            // 
            // tsbTagInventoryClearFileItems
            // 
            this.tsbTagInventoryClearFileItems.Image = global::TagReaderKeyboard.Properties.Resources.page_delete;
            this.tsbTagInventoryClearFileItems.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTagInventoryClearFileItems.Name = "tsbTagInventoryClearFileItems";
            this.tsbTagInventoryClearFileItems.Size = new System.Drawing.Size(105, 22);
            this.tsbTagInventoryClearFileItems.Text = "Clear &file items";
            this.tsbTagInventoryClearFileItems.Click += new System.EventHandler(this.tsbTagInventoryClearFileItems_Click);
            // 
            // tpgDevices
            // 
            this.tpgDevices.AutoScroll = true;
            this.tpgDevices.Controls.Add(this.gbxReaderDetails);
            this.tpgDevices.Controls.Add(this.lvwReaders);
            this.tpgDevices.Controls.Add(this.tstDevices);
            this.tpgDevices.Location = new System.Drawing.Point(4, 22);
            this.tpgDevices.Name = "tpgDevices";
            this.tpgDevices.Padding = new System.Windows.Forms.Padding(3);
            this.tpgDevices.Size = new System.Drawing.Size(513, 556);
            this.tpgDevices.TabIndex = 2;
            this.tpgDevices.Text = "Devices";
            this.tpgDevices.UseVisualStyleBackColor = true;
            // 
            // gbxReaderDetails
            // 
            this.gbxReaderDetails.Controls.Add(this.pnlReaderSettings);
            this.gbxReaderDetails.Controls.Add(this.lblReaderError);
            this.gbxReaderDetails.Controls.Add(this.pnlDevicesBinaryActive);
            this.gbxReaderDetails.Controls.Add(this.pnlDeviceUpdate);
            this.gbxReaderDetails.Controls.Add(this.lblReaderVersion);
            this.gbxReaderDetails.Controls.Add(this.lblReaderSerial);
            this.gbxReaderDetails.Controls.Add(this.lblReaderName);
            this.gbxReaderDetails.Controls.Add(this.pbxReaderImage);
            this.gbxReaderDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxReaderDetails.Location = new System.Drawing.Point(3, 163);
            this.gbxReaderDetails.Name = "gbxReaderDetails";
            this.gbxReaderDetails.Size = new System.Drawing.Size(507, 192);
            this.gbxReaderDetails.TabIndex = 20;
            this.gbxReaderDetails.TabStop = false;
            this.gbxReaderDetails.Text = "Device Properties";
            this.gbxReaderDetails.Visible = false;
            // 
            // pnlReaderSettings
            // 
            this.pnlReaderSettings.Controls.Add(this.chkReaderBeep);
            this.pnlReaderSettings.Controls.Add(this.pnlReaderSettingsRD200);
            this.pnlReaderSettings.Controls.Add(this.label11);
            this.pnlReaderSettings.Controls.Add(this.lblReaderRange);
            this.pnlReaderSettings.Controls.Add(this.lblReaderRangeValue);
            this.pnlReaderSettings.Controls.Add(this.label10);
            this.pnlReaderSettings.Controls.Add(this.tbrReaderRange);
            this.pnlReaderSettings.Location = new System.Drawing.Point(143, 53);
            this.pnlReaderSettings.Name = "pnlReaderSettings";
            this.pnlReaderSettings.Size = new System.Drawing.Size(179, 102);
            this.pnlReaderSettings.TabIndex = 20;
            // 
            // chkReaderBeep
            // 
            this.chkReaderBeep.AutoSize = true;
            this.chkReaderBeep.Location = new System.Drawing.Point(0, 83);
            this.chkReaderBeep.Name = "chkReaderBeep";
            this.chkReaderBeep.Size = new System.Drawing.Size(95, 17);
            this.chkReaderBeep.TabIndex = 3;
            this.chkReaderBeep.Text = "Enable &beeper";
            this.chkReaderBeep.UseVisualStyleBackColor = true;
            this.chkReaderBeep.CheckedChanged += new System.EventHandler(this.chkReaderBeep_CheckedChanged);
            // 
            // pnlReaderSettingsRD200
            // 
            this.pnlReaderSettingsRD200.Controls.Add(this.cbxReaderRegion);
            this.pnlReaderSettingsRD200.Controls.Add(this.lblReaderRegion);
            this.pnlReaderSettingsRD200.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlReaderSettingsRD200.Location = new System.Drawing.Point(0, 0);
            this.pnlReaderSettingsRD200.Name = "pnlReaderSettingsRD200";
            this.pnlReaderSettingsRD200.Size = new System.Drawing.Size(179, 31);
            this.pnlReaderSettingsRD200.TabIndex = 0;
            // 
            // cbxReaderRegion
            // 
            this.cbxReaderRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxReaderRegion.FormattingEnabled = true;
            this.cbxReaderRegion.Items.AddRange(new object[] {
            "EU (865-868 MHz)",
            "US (902-928 MHz)",
            "AUS (918-926 MHz)"});
            this.cbxReaderRegion.Location = new System.Drawing.Point(51, 0);
            this.cbxReaderRegion.Name = "cbxReaderRegion";
            this.cbxReaderRegion.Size = new System.Drawing.Size(119, 21);
            this.cbxReaderRegion.TabIndex = 1;
            this.cbxReaderRegion.SelectedIndexChanged += new System.EventHandler(this.cbxReaderRegion_SelectedIndexChanged);
            // 
            // lblReaderRegion
            // 
            this.lblReaderRegion.AutoSize = true;
            this.lblReaderRegion.Location = new System.Drawing.Point(-3, 3);
            this.lblReaderRegion.Name = "lblReaderRegion";
            this.lblReaderRegion.Size = new System.Drawing.Size(44, 13);
            this.lblReaderRegion.TabIndex = 0;
            this.lblReaderRegion.Text = "Re&gion:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label11.Location = new System.Drawing.Point(120, 62);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(22, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "Far";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblReaderRange
            // 
            this.lblReaderRange.AutoSize = true;
            this.lblReaderRange.Location = new System.Drawing.Point(-3, 39);
            this.lblReaderRange.Name = "lblReaderRange";
            this.lblReaderRange.Size = new System.Drawing.Size(42, 13);
            this.lblReaderRange.TabIndex = 1;
            this.lblReaderRange.Text = "&Range:";
            // 
            // lblReaderRangeValue
            // 
            this.lblReaderRangeValue.AutoSize = true;
            this.lblReaderRangeValue.Location = new System.Drawing.Point(150, 39);
            this.lblReaderRangeValue.Name = "lblReaderRangeValue";
            this.lblReaderRangeValue.Size = new System.Drawing.Size(13, 13);
            this.lblReaderRangeValue.TabIndex = 16;
            this.lblReaderRangeValue.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label10.Location = new System.Drawing.Point(46, 62);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Near";
            // 
            // tbrReaderRange
            // 
            this.tbrReaderRange.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tbrReaderRange.Location = new System.Drawing.Point(44, 32);
            this.tbrReaderRange.Name = "tbrReaderRange";
            this.tbrReaderRange.Size = new System.Drawing.Size(100, 45);
            this.tbrReaderRange.TabIndex = 2;
            this.tbrReaderRange.ValueChanged += new System.EventHandler(this.tbrReaderRange_ValueChanged);
            // 
            // lblReaderError
            // 
            this.lblReaderError.AutoSize = true;
            this.lblReaderError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReaderError.ForeColor = System.Drawing.Color.Red;
            this.lblReaderError.Location = new System.Drawing.Point(6, 167);
            this.lblReaderError.Name = "lblReaderError";
            this.lblReaderError.Size = new System.Drawing.Size(34, 13);
            this.lblReaderError.TabIndex = 26;
            this.lblReaderError.Text = "Error";
            // 
            // pnlDevicesBinaryActive
            // 
            this.pnlDevicesBinaryActive.Controls.Add(this.btnDevicesReset);
            this.pnlDevicesBinaryActive.Controls.Add(this.label13);
            this.pnlDevicesBinaryActive.Controls.Add(this.label15);
            this.pnlDevicesBinaryActive.Location = new System.Drawing.Point(143, 54);
            this.pnlDevicesBinaryActive.Name = "pnlDevicesBinaryActive";
            this.pnlDevicesBinaryActive.Size = new System.Drawing.Size(220, 87);
            this.pnlDevicesBinaryActive.TabIndex = 25;
            // 
            // btnDevicesReset
            // 
            this.btnDevicesReset.Image = global::TagReaderKeyboard.Properties.Resources.drive;
            this.btnDevicesReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDevicesReset.Location = new System.Drawing.Point(0, 56);
            this.btnDevicesReset.Name = "btnDevicesReset";
            this.btnDevicesReset.Size = new System.Drawing.Size(100, 27);
            this.btnDevicesReset.TabIndex = 27;
            this.btnDevicesReset.Text = "Reset";
            this.btnDevicesReset.UseVisualStyleBackColor = true;
            this.btnDevicesReset.Click += new System.EventHandler(this.btnDevicesReset_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(-3, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(94, 13);
            this.label13.TabIndex = 26;
            this.label13.Text = "Stored passings: 0";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(-3, 20);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(208, 31);
            this.label15.TabIndex = 23;
            this.label15.Text = "Device must be reset to be supported.\r\nThis will drop stored passings!";
            // 
            // pnlDeviceUpdate
            // 
            this.pnlDeviceUpdate.Controls.Add(this.lblDeviceUpdateVersion);
            this.pnlDeviceUpdate.Controls.Add(this.lblDeviceUpdate);
            this.pnlDeviceUpdate.Controls.Add(this.label5);
            this.pnlDeviceUpdate.Controls.Add(this.label6);
            this.pnlDeviceUpdate.Controls.Add(this.pgbDeviceUpdate);
            this.pnlDeviceUpdate.Location = new System.Drawing.Point(143, 38);
            this.pnlDeviceUpdate.Name = "pnlDeviceUpdate";
            this.pnlDeviceUpdate.Size = new System.Drawing.Size(252, 90);
            this.pnlDeviceUpdate.TabIndex = 24;
            // 
            // lblDeviceUpdateVersion
            // 
            this.lblDeviceUpdateVersion.AutoSize = true;
            this.lblDeviceUpdateVersion.Location = new System.Drawing.Point(-3, 0);
            this.lblDeviceUpdateVersion.Name = "lblDeviceUpdateVersion";
            this.lblDeviceUpdateVersion.Size = new System.Drawing.Size(99, 13);
            this.lblDeviceUpdateVersion.TabIndex = 26;
            this.lblDeviceUpdateVersion.Text = "New firmware: V0.0";
            // 
            // lblDeviceUpdate
            // 
            this.lblDeviceUpdate.AutoSize = true;
            this.lblDeviceUpdate.Location = new System.Drawing.Point(135, 18);
            this.lblDeviceUpdate.Name = "lblDeviceUpdate";
            this.lblDeviceUpdate.Size = new System.Drawing.Size(21, 13);
            this.lblDeviceUpdate.TabIndex = 25;
            this.lblDeviceUpdate.Text = "0%";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(-3, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(132, 13);
            this.label5.TabIndex = 23;
            this.label5.Text = "Firmware update running...";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(-3, 73);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(172, 13);
            this.label6.TabIndex = 24;
            this.label6.Text = "Do not interrupt this process!";
            // 
            // pgbDeviceUpdate
            // 
            this.pgbDeviceUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pgbDeviceUpdate.Location = new System.Drawing.Point(0, 42);
            this.pgbDeviceUpdate.MarqueeAnimationSpeed = 0;
            this.pgbDeviceUpdate.Name = "pgbDeviceUpdate";
            this.pgbDeviceUpdate.Size = new System.Drawing.Size(252, 23);
            this.pgbDeviceUpdate.TabIndex = 22;
            // 
            // lblReaderVersion
            // 
            this.lblReaderVersion.AutoSize = true;
            this.lblReaderVersion.Location = new System.Drawing.Point(6, 38);
            this.lblReaderVersion.Name = "lblReaderVersion";
            this.lblReaderVersion.Size = new System.Drawing.Size(42, 13);
            this.lblReaderVersion.TabIndex = 21;
            this.lblReaderVersion.Text = "Version";
            // 
            // lblReaderSerial
            // 
            this.lblReaderSerial.AutoSize = true;
            this.lblReaderSerial.Location = new System.Drawing.Point(6, 56);
            this.lblReaderSerial.Name = "lblReaderSerial";
            this.lblReaderSerial.Size = new System.Drawing.Size(33, 13);
            this.lblReaderSerial.TabIndex = 19;
            this.lblReaderSerial.Text = "Serial";
            // 
            // lblReaderName
            // 
            this.lblReaderName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReaderName.Location = new System.Drawing.Point(6, 20);
            this.lblReaderName.Name = "lblReaderName";
            this.lblReaderName.Size = new System.Drawing.Size(357, 13);
            this.lblReaderName.TabIndex = 18;
            this.lblReaderName.Text = "Name";
            // 
            // pbxReaderImage
            // 
            this.pbxReaderImage.Location = new System.Drawing.Point(17, 85);
            this.pbxReaderImage.Name = "pbxReaderImage";
            this.pbxReaderImage.Size = new System.Drawing.Size(80, 70);
            this.pbxReaderImage.TabIndex = 17;
            this.pbxReaderImage.TabStop = false;
            // 
            // lvwReaders
            // 
            this.lvwReaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chdReaderPos,
            this.chdReaderPort,
            this.chdReaderName,
            this.chdReaderVersion,
            this.chdReaderVersionInfo,
            this.chdReaderStatus});
            this.lvwReaders.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvwReaders.FullRowSelect = true;
            this.lvwReaders.HideSelection = false;
            this.lvwReaders.Location = new System.Drawing.Point(3, 28);
            this.lvwReaders.Name = "lvwReaders";
            this.lvwReaders.Size = new System.Drawing.Size(507, 135);
            this.lvwReaders.SmallImageList = this.imlReaderStatus;
            this.lvwReaders.TabIndex = 0;
            this.lvwReaders.UseCompatibleStateImageBehavior = false;
            this.lvwReaders.View = System.Windows.Forms.View.Details;
            this.lvwReaders.SelectedIndexChanged += new System.EventHandler(this.lvwReaders_SelectedIndexChanged);
            // 
            // chdReaderPos
            // 
            this.chdReaderPos.Text = "";
            this.chdReaderPos.Width = 20;
            // 
            // chdReaderPort
            // 
            this.chdReaderPort.Text = "Port";
            // 
            // chdReaderName
            // 
            this.chdReaderName.Text = "Device";
            this.chdReaderName.Width = 135;
            // 
            // chdReaderVersion
            // 
            this.chdReaderVersion.Text = "Firmware";
            this.chdReaderVersion.Width = 75;
            // 
            // chdReaderVersionInfo
            // 
            this.chdReaderVersionInfo.Text = "Version Info";
            this.chdReaderVersionInfo.Width = 95;
            // 
            // chdReaderStatus
            // 
            this.chdReaderStatus.Text = "Device Status";
            this.chdReaderStatus.Width = 90;
            // 
            // imlReaderStatus
            // 
            this.imlReaderStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlReaderStatus.ImageStream")));
            this.imlReaderStatus.TransparentColor = System.Drawing.Color.Magenta;
            this.imlReaderStatus.Images.SetKeyName(0, "disconnected");
            this.imlReaderStatus.Images.SetKeyName(1, "connected");
            this.imlReaderStatus.Images.SetKeyName(2, "error");
            // 
            // tstDevices
            // 
            this.tstDevices.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbReaderAutoConnect,
            this.tsbDeviceConnect,
            this.tssDevicesSep,
            this.tsbDeviceFlash,
            this.tsbDevicePackFirmware});
            this.tstDevices.Location = new System.Drawing.Point(3, 3);
            this.tstDevices.Name = "tstDevices";
            this.tstDevices.ShowItemToolTips = false;
            this.tstDevices.Size = new System.Drawing.Size(507, 25);
            this.tstDevices.TabIndex = 1;
            this.tstDevices.Text = "tstReaders";
            // 
            // tsbReaderAutoConnect
            // 
            this.tsbReaderAutoConnect.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbReaderAutoConnect.Checked = true;
            this.tsbReaderAutoConnect.CheckOnClick = true;
            this.tsbReaderAutoConnect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbReaderAutoConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbReaderAutoConnect.Name = "tsbReaderAutoConnect";
            this.tsbReaderAutoConnect.Size = new System.Drawing.Size(85, 22);
            this.tsbReaderAutoConnect.Text = "&Auto Connect";
            this.tsbReaderAutoConnect.CheckedChanged += new System.EventHandler(this.tsbReaderAutoConnect_CheckedChanged);
            // 
            // tsbDeviceConnect
            // 
            this.tsbDeviceConnect.Image = global::TagReaderKeyboard.Properties.Resources.connect;
            this.tsbDeviceConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeviceConnect.Name = "tsbDeviceConnect";
            this.tsbDeviceConnect.Size = new System.Drawing.Size(72, 22);
            this.tsbDeviceConnect.Text = "&Connect";
            this.tsbDeviceConnect.Click += new System.EventHandler(this.tsbDeviceConnect_Click);
            // 
            // tssDevicesSep
            // 
            this.tssDevicesSep.Name = "tssDevicesSep";
            this.tssDevicesSep.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbDeviceFlash
            // 
            this.tsbDeviceFlash.Image = global::TagReaderKeyboard.Properties.Resources.drive_go;
            this.tsbDeviceFlash.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeviceFlash.Name = "tsbDeviceFlash";
            this.tsbDeviceFlash.Size = new System.Drawing.Size(117, 22);
            this.tsbDeviceFlash.Text = "&Update Firmware";
            this.tsbDeviceFlash.Click += new System.EventHandler(this.tsbDeviceFlash_Click);
            // 
            // tsbDevicePackFirmware
            // 
            this.tsbDevicePackFirmware.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbDevicePackFirmware.Image = global::TagReaderKeyboard.Properties.Resources.package_go;
            this.tsbDevicePackFirmware.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDevicePackFirmware.Name = "tsbDevicePackFirmware";
            this.tsbDevicePackFirmware.Size = new System.Drawing.Size(104, 22);
            this.tsbDevicePackFirmware.Text = "Pack Firmware";
            this.tsbDevicePackFirmware.Click += new System.EventHandler(this.tsbDevicePackFirmware_Click);
            // 
            // tpgSettings
            // 
            this.tpgSettings.AutoScroll = true;
            this.tpgSettings.Controls.Add(this.groupBox1);
            this.tpgSettings.Controls.Add(this.pnlSettingsSpacer3);
            this.tpgSettings.Controls.Add(this.groupBox2);
            this.tpgSettings.Controls.Add(this.pnlSettingsSpacer2);
            this.tpgSettings.Controls.Add(this.groupBox5);
            this.tpgSettings.Controls.Add(this.pnlSettingsSpacer1);
            this.tpgSettings.Controls.Add(this.groupBox4);
            this.tpgSettings.Location = new System.Drawing.Point(4, 22);
            this.tpgSettings.Name = "tpgSettings";
            this.tpgSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpgSettings.Size = new System.Drawing.Size(524, 556);
            this.tpgSettings.TabIndex = 1;
            this.tpgSettings.Text = "Settings";
            this.tpgSettings.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.llbDebugLogClear);
            this.groupBox1.Controls.Add(this.llbDebugLogOpen);
            this.groupBox1.Controls.Add(this.lblDebugLog);
            this.groupBox1.Controls.Add(this.cbxDebugLogLevel);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 475);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(518, 56);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Debug Logging";
            // 
            // llbDebugLogClear
            // 
            this.llbDebugLogClear.AutoSize = true;
            this.llbDebugLogClear.Location = new System.Drawing.Point(387, 27);
            this.llbDebugLogClear.Name = "llbDebugLogClear";
            this.llbDebugLogClear.Size = new System.Drawing.Size(31, 13);
            this.llbDebugLogClear.TabIndex = 29;
            this.llbDebugLogClear.TabStop = true;
            this.llbDebugLogClear.Text = "Clear";
            this.llbDebugLogClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbDebugLogClear_LinkClicked);
            // 
            // llbDebugLogOpen
            // 
            this.llbDebugLogOpen.AutoSize = true;
            this.llbDebugLogOpen.Location = new System.Drawing.Point(339, 27);
            this.llbDebugLogOpen.Name = "llbDebugLogOpen";
            this.llbDebugLogOpen.Size = new System.Drawing.Size(42, 13);
            this.llbDebugLogOpen.TabIndex = 28;
            this.llbDebugLogOpen.TabStop = true;
            this.llbDebugLogOpen.Text = "Open...";
            this.llbDebugLogOpen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbDebugLogOpen_LinkClicked);
            // 
            // lblDebugLog
            // 
            this.lblDebugLog.AutoSize = true;
            this.lblDebugLog.Location = new System.Drawing.Point(222, 27);
            this.lblDebugLog.Name = "lblDebugLog";
            this.lblDebugLog.Size = new System.Drawing.Size(84, 13);
            this.lblDebugLog.TabIndex = 27;
            this.lblDebugLog.Text = "Current log: N/A";
            // 
            // cbxDebugLogLevel
            // 
            this.cbxDebugLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDebugLogLevel.FormattingEnabled = true;
            this.cbxDebugLogLevel.Items.AddRange(new object[] {
            "Disabled",
            "Errors only",
            "Errors and warnings",
            "Default",
            "Extensive (lots of data!)"});
            this.cbxDebugLogLevel.Location = new System.Drawing.Point(67, 24);
            this.cbxDebugLogLevel.Name = "cbxDebugLogLevel";
            this.cbxDebugLogLevel.Size = new System.Drawing.Size(137, 21);
            this.cbxDebugLogLevel.TabIndex = 24;
            this.cbxDebugLogLevel.SelectedIndexChanged += new System.EventHandler(this.cbxDebugLogLevel_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 27);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 13);
            this.label12.TabIndex = 23;
            this.label12.Text = "Log level:";
            // 
            // pnlSettingsSpacer3
            // 
            this.pnlSettingsSpacer3.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSettingsSpacer3.Location = new System.Drawing.Point(3, 470);
            this.pnlSettingsSpacer3.Name = "pnlSettingsSpacer3";
            this.pnlSettingsSpacer3.Size = new System.Drawing.Size(518, 5);
            this.pnlSettingsSpacer3.TabIndex = 6;
            // 
            // pnlSettingsSpacer2
            // 
            this.pnlSettingsSpacer2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSettingsSpacer2.Location = new System.Drawing.Point(3, 320);
            this.pnlSettingsSpacer2.Name = "pnlSettingsSpacer2";
            this.pnlSettingsSpacer2.Size = new System.Drawing.Size(518, 5);
            this.pnlSettingsSpacer2.TabIndex = 5;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.nudTagLowBatVoltage);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.btnTagChipFileRefresh);
            this.groupBox5.Controls.Add(this.lblTagChipFile);
            this.groupBox5.Controls.Add(this.btnTagChipFileBrowse);
            this.groupBox5.Controls.Add(this.tbxTagChipFile);
            this.groupBox5.Controls.Add(this.chkTagChipFile);
            this.groupBox5.Controls.Add(this.lblTagLogFile);
            this.groupBox5.Controls.Add(this.btnTagLogFileBrowse);
            this.groupBox5.Controls.Add(this.tbxTagLogFile);
            this.groupBox5.Controls.Add(this.chkTagLogFile);
            this.groupBox5.Controls.Add(this.chkTagBeep);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(3, 155);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(518, 165);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Tag &Detection";
            // 
            // btnTagChipFileRefresh
            // 
            this.btnTagChipFileRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTagChipFileRefresh.Image = global::TagReaderKeyboard.Properties.Resources.arrow_refresh_small;
            this.btnTagChipFileRefresh.Location = new System.Drawing.Point(485, 46);
            this.btnTagChipFileRefresh.Name = "btnTagChipFileRefresh";
            this.btnTagChipFileRefresh.Size = new System.Drawing.Size(27, 20);
            this.btnTagChipFileRefresh.TabIndex = 17;
            this.btnTagChipFileRefresh.UseVisualStyleBackColor = true;
            this.btnTagChipFileRefresh.Click += new System.EventHandler(this.btnTagChipFileRefresh_Click);
            // 
            // lblTagChipFile
            // 
            this.lblTagChipFile.AutoSize = true;
            this.lblTagChipFile.Location = new System.Drawing.Point(103, 70);
            this.lblTagChipFile.Name = "lblTagChipFile";
            this.lblTagChipFile.Size = new System.Drawing.Size(63, 13);
            this.lblTagChipFile.TabIndex = 16;
            this.lblTagChipFile.Text = "Status: N/A";
            // 
            // btnTagChipFileBrowse
            // 
            this.btnTagChipFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTagChipFileBrowse.Location = new System.Drawing.Point(452, 47);
            this.btnTagChipFileBrowse.Name = "btnTagChipFileBrowse";
            this.btnTagChipFileBrowse.Size = new System.Drawing.Size(27, 20);
            this.btnTagChipFileBrowse.TabIndex = 15;
            this.btnTagChipFileBrowse.Text = "...";
            this.btnTagChipFileBrowse.UseVisualStyleBackColor = true;
            this.btnTagChipFileBrowse.Click += new System.EventHandler(this.btnTagBrowse_Click);
            // 
            // tbxTagChipFile
            // 
            this.tbxTagChipFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxTagChipFile.Location = new System.Drawing.Point(105, 47);
            this.tbxTagChipFile.Name = "tbxTagChipFile";
            this.tbxTagChipFile.Size = new System.Drawing.Size(341, 20);
            this.tbxTagChipFile.TabIndex = 14;
            this.tbxTagChipFile.TextChanged += new System.EventHandler(this.tbxTag_TextChanged);
            // 
            // chkTagChipFile
            // 
            this.chkTagChipFile.AutoSize = true;
            this.chkTagChipFile.Location = new System.Drawing.Point(8, 49);
            this.chkTagChipFile.Name = "chkTagChipFile";
            this.chkTagChipFile.Size = new System.Drawing.Size(66, 17);
            this.chkTagChipFile.TabIndex = 13;
            this.chkTagChipFile.Text = "&Chip file:";
            this.chkTagChipFile.UseVisualStyleBackColor = true;
            this.chkTagChipFile.CheckedChanged += new System.EventHandler(this.chkTag_CheckedChanged);
            // 
            // lblTagLogFile
            // 
            this.lblTagLogFile.AutoSize = true;
            this.lblTagLogFile.Location = new System.Drawing.Point(103, 114);
            this.lblTagLogFile.Name = "lblTagLogFile";
            this.lblTagLogFile.Size = new System.Drawing.Size(63, 13);
            this.lblTagLogFile.TabIndex = 12;
            this.lblTagLogFile.Text = "Status: N/A";
            // 
            // btnTagLogFileBrowse
            // 
            this.btnTagLogFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTagLogFileBrowse.Location = new System.Drawing.Point(452, 91);
            this.btnTagLogFileBrowse.Name = "btnTagLogFileBrowse";
            this.btnTagLogFileBrowse.Size = new System.Drawing.Size(27, 20);
            this.btnTagLogFileBrowse.TabIndex = 3;
            this.btnTagLogFileBrowse.Text = "...";
            this.btnTagLogFileBrowse.UseVisualStyleBackColor = true;
            this.btnTagLogFileBrowse.Click += new System.EventHandler(this.btnTagBrowse_Click);
            // 
            // tbxTagLogFile
            // 
            this.tbxTagLogFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxTagLogFile.Location = new System.Drawing.Point(105, 91);
            this.tbxTagLogFile.Name = "tbxTagLogFile";
            this.tbxTagLogFile.Size = new System.Drawing.Size(341, 20);
            this.tbxTagLogFile.TabIndex = 2;
            this.tbxTagLogFile.TextChanged += new System.EventHandler(this.tbxTag_TextChanged);
            // 
            // chkTagLogFile
            // 
            this.chkTagLogFile.AutoSize = true;
            this.chkTagLogFile.Location = new System.Drawing.Point(8, 93);
            this.chkTagLogFile.Name = "chkTagLogFile";
            this.chkTagLogFile.Size = new System.Drawing.Size(92, 17);
            this.chkTagLogFile.TabIndex = 1;
            this.chkTagLogFile.Text = "Detection &log:";
            this.chkTagLogFile.UseVisualStyleBackColor = true;
            this.chkTagLogFile.CheckedChanged += new System.EventHandler(this.chkTag_CheckedChanged);
            // 
            // chkTagBeep
            // 
            this.chkTagBeep.AutoSize = true;
            this.chkTagBeep.Checked = true;
            this.chkTagBeep.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTagBeep.Location = new System.Drawing.Point(8, 19);
            this.chkTagBeep.Name = "chkTagBeep";
            this.chkTagBeep.Size = new System.Drawing.Size(143, 17);
            this.chkTagBeep.TabIndex = 0;
            this.chkTagBeep.Text = "S&ystem beep on new tag";
            this.chkTagBeep.UseVisualStyleBackColor = true;
            // 
            // pnlSettingsSpacer1
            // 
            this.pnlSettingsSpacer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSettingsSpacer1.Location = new System.Drawing.Point(3, 150);
            this.pnlSettingsSpacer1.Name = "pnlSettingsSpacer1";
            this.pnlSettingsSpacer1.Size = new System.Drawing.Size(518, 5);
            this.pnlSettingsSpacer1.TabIndex = 4;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.llbGeneralOnlineCheck);
            this.groupBox4.Controls.Add(this.chkGeneralOnlineCheck);
            this.groupBox4.Controls.Add(this.chkGeneralRunMinimized);
            this.groupBox4.Controls.Add(this.chkGeneralAutoShutdown);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.lblAdmin);
            this.groupBox4.Controls.Add(this.chkGeneralRunAsAdmin);
            this.groupBox4.Controls.Add(this.chkGeneralRunWithWindows);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(3, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(518, 147);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "&General";
            // 
            // llbGeneralOnlineCheck
            // 
            this.llbGeneralOnlineCheck.AutoSize = true;
            this.llbGeneralOnlineCheck.Location = new System.Drawing.Point(339, 103);
            this.llbGeneralOnlineCheck.Name = "llbGeneralOnlineCheck";
            this.llbGeneralOnlineCheck.Size = new System.Drawing.Size(61, 13);
            this.llbGeneralOnlineCheck.TabIndex = 29;
            this.llbGeneralOnlineCheck.TabStop = true;
            this.llbGeneralOnlineCheck.Text = "Check now";
            this.llbGeneralOnlineCheck.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbGeneralOnlineCheck_LinkClicked);
            // 
            // chkGeneralOnlineCheck
            // 
            this.chkGeneralOnlineCheck.AutoSize = true;
            this.chkGeneralOnlineCheck.Checked = true;
            this.chkGeneralOnlineCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGeneralOnlineCheck.Location = new System.Drawing.Point(8, 102);
            this.chkGeneralOnlineCheck.Name = "chkGeneralOnlineCheck";
            this.chkGeneralOnlineCheck.Size = new System.Drawing.Size(328, 17);
            this.chkGeneralOnlineCheck.TabIndex = 14;
            this.chkGeneralOnlineCheck.Text = "&Check for device firmware updates (internet access neccessary)";
            this.chkGeneralOnlineCheck.UseVisualStyleBackColor = true;
            // 
            // chkGeneralRunMinimized
            // 
            this.chkGeneralRunMinimized.AutoSize = true;
            this.chkGeneralRunMinimized.Location = new System.Drawing.Point(8, 39);
            this.chkGeneralRunMinimized.Name = "chkGeneralRunMinimized";
            this.chkGeneralRunMinimized.Size = new System.Drawing.Size(161, 17);
            this.chkGeneralRunMinimized.TabIndex = 13;
            this.chkGeneralRunMinimized.Text = "Run &minimized to system tray";
            this.chkGeneralRunMinimized.UseVisualStyleBackColor = true;
            // 
            // chkGeneralAutoShutdown
            // 
            this.chkGeneralAutoShutdown.AutoSize = true;
            this.chkGeneralAutoShutdown.Checked = true;
            this.chkGeneralAutoShutdown.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGeneralAutoShutdown.Location = new System.Drawing.Point(8, 124);
            this.chkGeneralAutoShutdown.Name = "chkGeneralAutoShutdown";
            this.chkGeneralAutoShutdown.Size = new System.Drawing.Size(236, 17);
            this.chkGeneralAutoShutdown.TabIndex = 12;
            this.chkGeneralAutoShutdown.Text = "&Turn off USB Timing Boxes upon disconnect";
            this.chkGeneralAutoShutdown.UseVisualStyleBackColor = true;
            this.chkGeneralAutoShutdown.CheckedChanged += new System.EventHandler(this.chkGeneralAutoShutdown_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Location = new System.Drawing.Point(127, 61);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(218, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "(enable if keyboard emulation does not work)";
            // 
            // lblAdmin
            // 
            this.lblAdmin.AutoSize = true;
            this.lblAdmin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdmin.Location = new System.Drawing.Point(25, 80);
            this.lblAdmin.Name = "lblAdmin";
            this.lblAdmin.Size = new System.Drawing.Size(354, 13);
            this.lblAdmin.TabIndex = 10;
            this.lblAdmin.Text = "TagReaderKeyboard is currently not running as administrator.";
            // 
            // chkGeneralRunAsAdmin
            // 
            this.chkGeneralRunAsAdmin.AutoSize = true;
            this.chkGeneralRunAsAdmin.Location = new System.Drawing.Point(8, 60);
            this.chkGeneralRunAsAdmin.Name = "chkGeneralRunAsAdmin";
            this.chkGeneralRunAsAdmin.Size = new System.Drawing.Size(122, 17);
            this.chkGeneralRunAsAdmin.TabIndex = 1;
            this.chkGeneralRunAsAdmin.Text = "Run as &administrator";
            this.chkGeneralRunAsAdmin.UseVisualStyleBackColor = true;
            // 
            // tmrAutoConnect
            // 
            this.tmrAutoConnect.Interval = 2000;
            this.tmrAutoConnect.Tick += new System.EventHandler(this.tmrAutoConnect_Tick);
            // 
            // tmrHardwareChanged
            // 
            this.tmrHardwareChanged.Tick += new System.EventHandler(this.tmrHardwareChanged_Tick);
            // 
            // sfdTagFile
            // 
            this.sfdTagFile.FileOk += new System.ComponentModel.CancelEventHandler(this.osfdTagFile_FileOk);
            // 
            // imlReaders
            // 
            this.imlReaders.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlReaders.ImageStream")));
            this.imlReaders.TransparentColor = System.Drawing.Color.Transparent;
            this.imlReaders.Images.SetKeyName(0, "ReaderRD200");
            this.imlReaders.Images.SetKeyName(1, "ReaderHTWR01");
            this.imlReaders.Images.SetKeyName(2, "ReaderActiveTimingBox");
            this.imlReaders.Images.SetKeyName(3, "ReaderActiveManagementBox");
            this.imlReaders.Images.SetKeyName(4, "ReaderActiveBinary");
            this.imlReaders.Images.SetKeyName(5, "ReaderActiveBoot");
            this.imlReaders.Images.SetKeyName(6, "ReaderActiveUnsupported");
            // 
            // tmrStartDelay
            // 
            this.tmrStartDelay.Interval = 2000;
            this.tmrStartDelay.Tick += new System.EventHandler(this.tmrStartDelay_Tick);
            // 
            // tmrWriteReaderSettings
            // 
            this.tmrWriteReaderSettings.Interval = 500;
            this.tmrWriteReaderSettings.Tick += new System.EventHandler(this.tmrWriteReaderSettings_Tick);
            // 
            // ofdTagFile
            // 
            this.ofdTagFile.FileOk += new System.ComponentModel.CancelEventHandler(this.osfdTagFile_FileOk);
            // 
            // cmsTagInventory
            // 
            this.cmsTagInventory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiTagInventorySelectedItems,
            this.tmiTagInventorySetStartNum,
            this.tmiTagInventoryDeleteItem,
            this.tmiTagInventorySaveItem});
            this.cmsTagInventory.Name = "cmsTagInventory";
            this.cmsTagInventory.Size = new System.Drawing.Size(176, 92);
            this.cmsTagInventory.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTagInventory_Opening);
            // 
            // tmiTagInventorySelectedItems
            // 
            this.tmiTagInventorySelectedItems.Enabled = false;
            this.tmiTagInventorySelectedItems.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tmiTagInventorySelectedItems.Name = "tmiTagInventorySelectedItems";
            this.tmiTagInventorySelectedItems.Size = new System.Drawing.Size(175, 22);
            this.tmiTagInventorySelectedItems.Text = "0 selected items:";
            // 
            // tmiTagInventorySetStartNum
            // 
            this.tmiTagInventorySetStartNum.Name = "tmiTagInventorySetStartNum";
            this.tmiTagInventorySetStartNum.Size = new System.Drawing.Size(175, 22);
            this.tmiTagInventorySetStartNum.Text = "Set start &numbers...";
            this.tmiTagInventorySetStartNum.Click += new System.EventHandler(this.tmiTagInventorySetStartNum_Click);
            // 
            // tmiTagInventoryDeleteItem
            // 
            this.tmiTagInventoryDeleteItem.Image = global::TagReaderKeyboard.Properties.Resources.table_delete;
            this.tmiTagInventoryDeleteItem.Name = "tmiTagInventoryDeleteItem";
            this.tmiTagInventoryDeleteItem.Size = new System.Drawing.Size(175, 22);
            this.tmiTagInventoryDeleteItem.Text = "&Delete";
            this.tmiTagInventoryDeleteItem.Click += new System.EventHandler(this.tmiTagInventoryDeleteItem_Click);
            // 
            // tmiTagInventorySaveItem
            // 
            this.tmiTagInventorySaveItem.Image = global::TagReaderKeyboard.Properties.Resources.table_save;
            this.tmiTagInventorySaveItem.Name = "tmiTagInventorySaveItem";
            this.tmiTagInventorySaveItem.Size = new System.Drawing.Size(175, 22);
            this.tmiTagInventorySaveItem.Text = "&Save...";
            this.tmiTagInventorySaveItem.Click += new System.EventHandler(this.tsbTagSave_Click);
            // 
            // imlCheckbox
            // 
            this.imlCheckbox.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlCheckbox.ImageStream")));
            this.imlCheckbox.TransparentColor = System.Drawing.Color.Transparent;
            this.imlCheckbox.Images.SetKeyName(0, "True");
            this.imlCheckbox.Images.SetKeyName(1, "False");
            // 
            // tmrReadReaderSettings
            // 
            this.tmrReadReaderSettings.Interval = 1000;
            this.tmrReadReaderSettings.Tick += new System.EventHandler(this.tmrReadReaderSettings_Tick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "&Low battery check:";
            // 
            // nudTagLowBatVoltage
            // 
            this.nudTagLowBatVoltage.DecimalPlaces = 2;
            this.nudTagLowBatVoltage.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.nudTagLowBatVoltage.Location = new System.Drawing.Point(105, 137);
            this.nudTagLowBatVoltage.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudTagLowBatVoltage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTagLowBatVoltage.Name = "nudTagLowBatVoltage";
            this.nudTagLowBatVoltage.Size = new System.Drawing.Size(54, 20);
            this.nudTagLowBatVoltage.TabIndex = 19;
            this.nudTagLowBatVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudTagLowBatVoltage.Value = new decimal(new int[] {
            240,
            0,
            0,
            131072});
            this.nudTagLowBatVoltage.Leave += new System.EventHandler(this.nudTagLowBatVoltage_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(161, 139);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(211, 13);
            this.label8.TabIndex = 20;
            this.label8.Text = "Volt (minimal battery voltage for active tags)";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 655);
            this.Controls.Add(this.tctTabs);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.stsStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(310, 360);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "sellaro TagReaderKeyboard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.SizeChanged += new System.EventHandler(this.frmMain_SizeChanged);
            this.cmsMenu.ResumeLayout(false);
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tstKeyboardParts.ResumeLayout(false);
            this.tstKeyboardParts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tctTabs.ResumeLayout(false);
            this.tpgMonitor.ResumeLayout(false);
            this.tpgMonitor.PerformLayout();
            this.tstTagHistory.ResumeLayout(false);
            this.tstTagHistory.PerformLayout();
            this.tpgInventory.ResumeLayout(false);
            this.tpgInventory.PerformLayout();
            this.tstTagInventory.ResumeLayout(false);
            this.tstTagInventory.PerformLayout();
            this.tpgDevices.ResumeLayout(false);
            this.tpgDevices.PerformLayout();
            this.gbxReaderDetails.ResumeLayout(false);
            this.gbxReaderDetails.PerformLayout();
            this.pnlReaderSettings.ResumeLayout(false);
            this.pnlReaderSettings.PerformLayout();
            this.pnlReaderSettingsRD200.ResumeLayout(false);
            this.pnlReaderSettingsRD200.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbrReaderRange)).EndInit();
            this.pnlDevicesBinaryActive.ResumeLayout(false);
            this.pnlDevicesBinaryActive.PerformLayout();
            this.pnlDeviceUpdate.ResumeLayout(false);
            this.pnlDeviceUpdate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxReaderImage)).EndInit();
            this.tstDevices.ResumeLayout(false);
            this.tstDevices.PerformLayout();
            this.tpgSettings.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.cmsTagInventory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudTagLowBatVoltage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region General Designer
        private System.Windows.Forms.Timer tmrRead;
        private System.Windows.Forms.CheckBox chkKeyboardActive;
        private System.Windows.Forms.NotifyIcon ntiNotify;
        private System.Windows.Forms.ContextMenuStrip cmsMenu;
        private System.Windows.Forms.StatusStrip stsStatus;
        private System.Windows.Forms.ToolStripStatusLabel tslStatus;
        private System.Windows.Forms.Timer tmrHideTip;
        private System.Windows.Forms.ComboBox cbxKeyboardPostfix;
        private System.Windows.Forms.ComboBox cbxKeyboardPrefix;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem tmiTrayOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tmiTrayExit;
        private System.Windows.Forms.PictureBox pbxLogo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkGeneralRunWithWindows;
        private System.Windows.Forms.TabControl tctTabs;
        private System.Windows.Forms.TabPage tpgSettings;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Timer tmrAutoConnect;
        private System.Windows.Forms.CheckBox chkTagBeep;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox chkGeneralRunAsAdmin;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblAdmin;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnTagLogFileBrowse;
        private System.Windows.Forms.TextBox tbxTagLogFile;
        private System.Windows.Forms.CheckBox chkTagLogFile;
        private System.Windows.Forms.SaveFileDialog sfdLogFile;
        private System.Windows.Forms.Label lblTagLogFile;
        private System.Windows.Forms.Timer tmrHardwareChanged;
        private System.Windows.Forms.SaveFileDialog sfdTagFile;
        private System.Windows.Forms.TabPage tpgDevices;
        private System.Windows.Forms.TabPage tpgMonitor;
        private System.Windows.Forms.ListView lvwTagHistory;
        private System.Windows.Forms.ColumnHeader chdTagHistoryDateTime;
        private System.Windows.Forms.ColumnHeader chdTagHistoryTag;
        private System.Windows.Forms.ColumnHeader chdTagHistoryBattery;
        private System.Windows.Forms.ColumnHeader chdTagHistoryReader;
        private System.Windows.Forms.ToolStrip tstTagHistory;
        private System.Windows.Forms.ToolStripButton tsbTagHistoryClear;
        private System.Windows.Forms.ToolStripButton tsbTagHistorySave;
        private System.Windows.Forms.GroupBox gbxReaderDetails;
        private System.Windows.Forms.Label lblReaderRangeValue;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TrackBar tbrReaderRange;
        private System.Windows.Forms.CheckBox chkReaderBeep;
        private System.Windows.Forms.Label lblReaderRange;
        private System.Windows.Forms.Label lblReaderRegion;
        private System.Windows.Forms.ComboBox cbxReaderRegion;
        private System.Windows.Forms.ToolStrip tstDevices;
        private System.Windows.Forms.ToolStripButton tsbDeviceConnect;
        private System.Windows.Forms.ListView lvwReaders;
        private System.Windows.Forms.ColumnHeader chdReaderPort;
        private System.Windows.Forms.ColumnHeader chdReaderName;
        private System.Windows.Forms.ColumnHeader chdReaderStatus;
        private System.Windows.Forms.ToolStripButton tsbReaderAutoConnect;
        private System.Windows.Forms.ToolStripSeparator tssDevicesSep;
        private System.Windows.Forms.ImageList imlReaders;
        private System.Windows.Forms.Label lblReaderSerial;
        private System.Windows.Forms.Label lblReaderName;
        private System.Windows.Forms.PictureBox pbxReaderImage;
        private System.Windows.Forms.Panel pnlReaderSettings;
        private System.Windows.Forms.Label lblReaderVersion;
        private System.Windows.Forms.Label lblKeyboardSeparator;
        private System.Windows.Forms.ComboBox cbxKeyboardSeparator;
        private System.Windows.Forms.Panel pnlReaderSettingsRD200;
        private System.Windows.Forms.ToolStripLabel tslTagHistoryCount;
        private System.Windows.Forms.Timer tmrStartDelay;
        private System.Windows.Forms.ColumnHeader chdReaderVersion;
        private System.Windows.Forms.ImageList imlReaderStatus;
        private System.Windows.Forms.ImageList imlSort;
        private System.Windows.Forms.ColumnHeader chdTagHistoryPos;
        private System.Windows.Forms.ColumnHeader chdReaderPos;
        private System.Windows.Forms.Timer tmrWriteReaderSettings;
        private System.Windows.Forms.CheckBox chkGeneralAutoShutdown;
        private System.Windows.Forms.CheckBox chkGeneralRunMinimized;
        private System.Windows.Forms.ToolStripMenuItem tmiTrayPauseKeyboard;
        private System.Windows.Forms.ToolStripStatusLabel tslStatusKeyboard;
        private System.Windows.Forms.ToolStripButton tsbDeviceFlash;
        private System.Windows.Forms.OpenFileDialog ofdFirmware;
        private System.Windows.Forms.ProgressBar pgbDeviceUpdate;
        private System.Windows.Forms.Label lblDeviceUpdate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnlDeviceUpdate;
        private System.Windows.Forms.TabPage tpgInventory;
        private System.Windows.Forms.ListView lvwTagInventory;
        private System.Windows.Forms.ColumnHeader chdTagInventoryPos;
        private System.Windows.Forms.ColumnHeader chdTagInventoryTag;
        private System.Windows.Forms.ColumnHeader chdTagInventoryBattery;
        private System.Windows.Forms.ToolStrip tstTagInventory;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbTagInventorySave;
        private System.Windows.Forms.ToolStripLabel tslTagInventoryCount;
        private System.Windows.Forms.ColumnHeader chdTagInventoryCurrent;
        private System.Windows.Forms.OpenFileDialog ofdTagFile;
        private System.Windows.Forms.Label lblDeviceUpdateVersion;
        private System.Windows.Forms.ToolStripButton tsbDevicePackFirmware;
        private System.Windows.Forms.ColumnHeader chdTagHistoryNum;
        private System.Windows.Forms.ColumnHeader chdTagInventoryNum;
        private System.Windows.Forms.Button btnTagChipFileBrowse;
        private System.Windows.Forms.TextBox tbxTagChipFile;
        private System.Windows.Forms.CheckBox chkTagChipFile;
        private System.Windows.Forms.Label lblTagChipFile;
        private System.Windows.Forms.Label lblKeyboardExample;
        private System.Windows.Forms.TextBox tbxKeyboardExample;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListView lvwKeyboardParts;
        private System.Windows.Forms.ColumnHeader chdKeyboardDataName;
        private System.Windows.Forms.ToolStrip tstKeyboardParts;
        private System.Windows.Forms.ToolStripButton tsbKeyboardPartsUp;
        private System.Windows.Forms.ToolStripButton tsbKeyboardPartsDown;
        private System.Windows.Forms.Button btnTagChipFileRefresh;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbxDebugLogLevel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.LinkLabel llbDebugLogClear;
        private System.Windows.Forms.LinkLabel llbDebugLogOpen;
        private System.Windows.Forms.Label lblDebugLog;
        private System.Windows.Forms.ColumnHeader chdKeyboardCheck;
        private System.Windows.Forms.ColumnHeader chdKeyboardDataExample;
        private System.Windows.Forms.Panel pnlSettingsSpacer3;
        private System.Windows.Forms.Panel pnlSettingsSpacer2;
        private System.Windows.Forms.Panel pnlSettingsSpacer1;
        private System.Windows.Forms.ColumnHeader chdReaderVersionInfo;
        private System.Windows.Forms.ToolStripButton tsbTagInventoryClear;
        private System.Windows.Forms.ToolStripButton tsbTagInventoryClearFileItems;
        private System.Windows.Forms.ContextMenuStrip cmsTagInventory;
        private System.Windows.Forms.ToolStripMenuItem tmiTagInventoryDeleteItem;
        private System.Windows.Forms.ToolStripMenuItem tmiTagInventorySaveItem;
        private System.Windows.Forms.ToolStripMenuItem tmiTagInventorySelectedItems;
        private System.Windows.Forms.Panel pnlDevicesBinaryActive;
        private System.Windows.Forms.Button btnDevicesReset;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblReaderError;
        private System.Windows.Forms.ImageList imlCheckbox;
        private System.Windows.Forms.Timer tmrReadReaderSettings;
        private System.Windows.Forms.LinkLabel llbGeneralOnlineCheck;
        private System.Windows.Forms.CheckBox chkGeneralOnlineCheck;
        private System.Windows.Forms.ToolStripMenuItem tmiTagInventorySetStartNum;
        private System.Windows.Forms.ToolStripDropDownButton tsbTagInventoryLoad;
        private System.Windows.Forms.ToolStripMenuItem tsbTagInventoryLoadFile;
        private System.Windows.Forms.ToolStripMenuItem tsbTagInventoryLoadGenerate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudTagLowBatVoltage;
        private System.Windows.Forms.Label label3;

        #endregion


    }
}
