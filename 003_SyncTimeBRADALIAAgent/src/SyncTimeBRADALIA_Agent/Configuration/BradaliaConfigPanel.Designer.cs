namespace SyncTimeBRADALIA_Agent.Configuration
{
    partial class BradaliaConfigPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BradaliaConfigPanel));
            this.MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ProtocolComboBox = new System.Windows.Forms.ComboBox();
            this.ProtocolLabel = new System.Windows.Forms.Label();
            this.SerialConnectionTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.EvenLabel = new System.Windows.Forms.Label();
            this.ComPortLabel = new System.Windows.Forms.Label();
            this.ComPortComboBox = new System.Windows.Forms.ComboBox();
            this.BaudrateLabel = new System.Windows.Forms.Label();
            this.ParityComboBox = new System.Windows.Forms.ComboBox();
            this.BaudrateComboBox = new System.Windows.Forms.ComboBox();
            this.BradaliaConfigurationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.Connection101Label = new System.Windows.Forms.Label();
            this.RefreshComPortButton = new System.Windows.Forms.Button();
            this.EthernetConnectionTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.kNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.IpAddressTextBox = new System.Windows.Forms.TextBox();
            this.wLabel = new System.Windows.Forms.Label();
            this.IpAddressLabel = new System.Windows.Forms.Label();
            this.kLabel = new System.Windows.Forms.Label();
            this.Connection104Label = new System.Windows.Forms.Label();
            this.wNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.SynchModeLabel = new System.Windows.Forms.Label();
            this.SynchModeComboBox = new System.Windows.Forms.ComboBox();
            this.PeriodicSynchTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TimeOffsetTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.TimeOffsetLabel = new System.Windows.Forms.Label();
            this.SynchIntervalLabel = new System.Windows.Forms.Label();
            this.SynchIntervalTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.AddressNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.AddressLabel = new System.Windows.Forms.Label();
            this.AsduTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.AsduLabel = new System.Windows.Forms.Label();
            this.AddressParameterLengthLabellabel = new System.Windows.Forms.Label();
            this.CotLengthLabel = new System.Windows.Forms.Label();
            this.AsduAddressLengthLabel = new System.Windows.Forms.Label();
            this.CotLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.AsduAddressLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.AddressParameterLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.TimeoutsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TimeoutsLabel = new System.Windows.Forms.Label();
            this.t3Label = new System.Windows.Forms.Label();
            this.t1Label = new System.Windows.Forms.Label();
            this.t2Label = new System.Windows.Forms.Label();
            this.t1NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.t2NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.t3NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ThresholdTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.LowerThresholdUnSynchLabel = new System.Windows.Forms.Label();
            this.UpperThresholdUnSynchLabel = new System.Windows.Forms.Label();
            this.LowerThresholdUnSynchTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.UpperThresholdUnSynchTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.MainTableLayoutPanel.SuspendLayout();
            this.SerialConnectionTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BradaliaConfigurationBindingSource)).BeginInit();
            this.EthernetConnectionTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wNumericUpDown)).BeginInit();
            this.PeriodicSynchTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AddressNumericUpDown)).BeginInit();
            this.AsduTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CotLengthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AsduAddressLengthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressParameterLengthNumericUpDown)).BeginInit();
            this.TimeoutsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t1NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t2NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t3NumericUpDown)).BeginInit();
            this.ThresholdTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTableLayoutPanel
            // 
            this.MainTableLayoutPanel.AutoSize = true;
            this.MainTableLayoutPanel.ColumnCount = 6;
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 131F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.MainTableLayoutPanel.Controls.Add(this.ProtocolComboBox, 1, 0);
            this.MainTableLayoutPanel.Controls.Add(this.ProtocolLabel, 0, 0);
            this.MainTableLayoutPanel.Controls.Add(this.SerialConnectionTableLayoutPanel, 0, 2);
            this.MainTableLayoutPanel.Controls.Add(this.EthernetConnectionTableLayoutPanel, 0, 3);
            this.MainTableLayoutPanel.Controls.Add(this.SynchModeLabel, 0, 5);
            this.MainTableLayoutPanel.Controls.Add(this.SynchModeComboBox, 1, 5);
            this.MainTableLayoutPanel.Controls.Add(this.PeriodicSynchTableLayoutPanel, 0, 7);
            this.MainTableLayoutPanel.Controls.Add(this.AddressNumericUpDown, 5, 0);
            this.MainTableLayoutPanel.Controls.Add(this.AddressLabel, 3, 0);
            this.MainTableLayoutPanel.Controls.Add(this.AsduTableLayoutPanel, 3, 2);
            this.MainTableLayoutPanel.Controls.Add(this.TimeoutsTableLayoutPanel, 3, 3);
            this.MainTableLayoutPanel.Controls.Add(this.ThresholdTableLayoutPanel, 0, 8);
            this.MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            this.MainTableLayoutPanel.RowCount = 9;
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.MainTableLayoutPanel.Size = new System.Drawing.Size(500, 421);
            this.MainTableLayoutPanel.TabIndex = 0;
            // 
            // ProtocolComboBox
            // 
            this.ProtocolComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProtocolComboBox.FormattingEnabled = true;
            this.ProtocolComboBox.Location = new System.Drawing.Point(134, 3);
            this.ProtocolComboBox.Name = "ProtocolComboBox";
            this.ProtocolComboBox.Size = new System.Drawing.Size(104, 21);
            this.ProtocolComboBox.TabIndex = 1;
            // 
            // ProtocolLabel
            // 
            this.ProtocolLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ProtocolLabel.AutoSize = true;
            this.ProtocolLabel.Location = new System.Drawing.Point(3, 7);
            this.ProtocolLabel.Name = "ProtocolLabel";
            this.ProtocolLabel.Size = new System.Drawing.Size(59, 13);
            this.ProtocolLabel.TabIndex = 1;
            this.ProtocolLabel.Text = "Протокол:";
            // 
            // SerialConnectionTableLayoutPanel
            // 
            this.SerialConnectionTableLayoutPanel.ColumnCount = 3;
            this.SerialConnectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.SerialConnectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.SerialConnectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.SerialConnectionTableLayoutPanel.Controls.Add(this.EvenLabel, 0, 3);
            this.SerialConnectionTableLayoutPanel.Controls.Add(this.ComPortLabel, 0, 1);
            this.SerialConnectionTableLayoutPanel.Controls.Add(this.ComPortComboBox, 1, 1);
            this.SerialConnectionTableLayoutPanel.Controls.Add(this.BaudrateLabel, 0, 2);
            this.SerialConnectionTableLayoutPanel.Controls.Add(this.ParityComboBox, 1, 3);
            this.SerialConnectionTableLayoutPanel.Controls.Add(this.BaudrateComboBox, 1, 2);
            this.SerialConnectionTableLayoutPanel.Controls.Add(this.Connection101Label, 0, 0);
            this.SerialConnectionTableLayoutPanel.Controls.Add(this.RefreshComPortButton, 2, 1);
            this.SerialConnectionTableLayoutPanel.Location = new System.Drawing.Point(3, 40);
            this.SerialConnectionTableLayoutPanel.MinimumSize = new System.Drawing.Size(265, 105);
            this.SerialConnectionTableLayoutPanel.Name = "SerialConnectionTableLayoutPanel";
            this.SerialConnectionTableLayoutPanel.RowCount = 4;
            this.SerialConnectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.SerialConnectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.SerialConnectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.SerialConnectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.SerialConnectionTableLayoutPanel.Size = new System.Drawing.Size(265, 105);
            this.SerialConnectionTableLayoutPanel.TabIndex = 5;
            // 
            // EvenLabel
            // 
            this.EvenLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.EvenLabel.AutoSize = true;
            this.EvenLabel.Location = new System.Drawing.Point(3, 84);
            this.EvenLabel.Name = "EvenLabel";
            this.EvenLabel.Size = new System.Drawing.Size(64, 13);
            this.EvenLabel.TabIndex = 5;
            this.EvenLabel.Text = "  Четность:";
            // 
            // ComPortLabel
            // 
            this.ComPortLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ComPortLabel.AutoSize = true;
            this.ComPortLabel.Location = new System.Drawing.Point(3, 28);
            this.ComPortLabel.Name = "ComPortLabel";
            this.ComPortLabel.Size = new System.Drawing.Size(66, 13);
            this.ComPortLabel.TabIndex = 2;
            this.ComPortLabel.Text = "  COM порт:";
            // 
            // ComPortComboBox
            // 
            this.ComPortComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ComPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComPortComboBox.FormattingEnabled = true;
            this.ComPortComboBox.Location = new System.Drawing.Point(131, 24);
            this.ComPortComboBox.Name = "ComPortComboBox";
            this.ComPortComboBox.Size = new System.Drawing.Size(104, 21);
            this.ComPortComboBox.TabIndex = 3;
            // 
            // BaudrateLabel
            // 
            this.BaudrateLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.BaudrateLabel.AutoSize = true;
            this.BaudrateLabel.Location = new System.Drawing.Point(3, 56);
            this.BaudrateLabel.Name = "BaudrateLabel";
            this.BaudrateLabel.Size = new System.Drawing.Size(64, 13);
            this.BaudrateLabel.TabIndex = 4;
            this.BaudrateLabel.Text = "  Скорость:";
            // 
            // ParityComboBox
            // 
            this.ParityComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ParityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParityComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ParityComboBox.FormattingEnabled = true;
            this.ParityComboBox.Location = new System.Drawing.Point(131, 80);
            this.ParityComboBox.Name = "ParityComboBox";
            this.ParityComboBox.Size = new System.Drawing.Size(104, 21);
            this.ParityComboBox.TabIndex = 7;
            // 
            // BaudrateComboBox
            // 
            this.BaudrateComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.BaudrateComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BradaliaConfigurationBindingSource, "ComBaudrate", true));
            this.BaudrateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BaudrateComboBox.FormattingEnabled = true;
            this.BaudrateComboBox.Location = new System.Drawing.Point(131, 52);
            this.BaudrateComboBox.Name = "BaudrateComboBox";
            this.BaudrateComboBox.Size = new System.Drawing.Size(104, 21);
            this.BaudrateComboBox.TabIndex = 6;
            // 
            // BradaliaConfigurationBindingSource
            // 
            this.BradaliaConfigurationBindingSource.DataSource = typeof(SyncTimeDevices.BradaliaConfiguration);
            // 
            // Connection101Label
            // 
            this.Connection101Label.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Connection101Label.AutoSize = true;
            this.Connection101Label.Location = new System.Drawing.Point(3, 3);
            this.Connection101Label.Name = "Connection101Label";
            this.Connection101Label.Size = new System.Drawing.Size(68, 13);
            this.Connection101Label.TabIndex = 8;
            this.Connection101Label.Text = "Соединение";
            // 
            // RefreshComPortButton
            // 
            this.RefreshComPortButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RefreshComPortButton.ForeColor = System.Drawing.Color.White;
            this.RefreshComPortButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshComPortButton.Image")));
            this.RefreshComPortButton.Location = new System.Drawing.Point(241, 23);
            this.RefreshComPortButton.Name = "RefreshComPortButton";
            this.RefreshComPortButton.Size = new System.Drawing.Size(21, 23);
            this.RefreshComPortButton.TabIndex = 14;
            this.RefreshComPortButton.UseVisualStyleBackColor = true;
            // 
            // EthernetConnectionTableLayoutPanel
            // 
            this.EthernetConnectionTableLayoutPanel.ColumnCount = 2;
            this.EthernetConnectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.EthernetConnectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            this.EthernetConnectionTableLayoutPanel.Controls.Add(this.kNumericUpDown, 1, 2);
            this.EthernetConnectionTableLayoutPanel.Controls.Add(this.IpAddressTextBox, 1, 1);
            this.EthernetConnectionTableLayoutPanel.Controls.Add(this.wLabel, 0, 3);
            this.EthernetConnectionTableLayoutPanel.Controls.Add(this.IpAddressLabel, 0, 1);
            this.EthernetConnectionTableLayoutPanel.Controls.Add(this.kLabel, 0, 2);
            this.EthernetConnectionTableLayoutPanel.Controls.Add(this.Connection104Label, 0, 0);
            this.EthernetConnectionTableLayoutPanel.Controls.Add(this.wNumericUpDown, 1, 3);
            this.EthernetConnectionTableLayoutPanel.Location = new System.Drawing.Point(3, 151);
            this.EthernetConnectionTableLayoutPanel.MinimumSize = new System.Drawing.Size(239, 100);
            this.EthernetConnectionTableLayoutPanel.Name = "EthernetConnectionTableLayoutPanel";
            this.EthernetConnectionTableLayoutPanel.RowCount = 4;
            this.EthernetConnectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.EthernetConnectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EthernetConnectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EthernetConnectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EthernetConnectionTableLayoutPanel.Size = new System.Drawing.Size(239, 100);
            this.EthernetConnectionTableLayoutPanel.TabIndex = 7;
            // 
            // kNumericUpDown
            // 
            this.kNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "k", true));
            this.kNumericUpDown.Location = new System.Drawing.Point(131, 49);
            this.kNumericUpDown.Name = "kNumericUpDown";
            this.kNumericUpDown.Size = new System.Drawing.Size(104, 20);
            this.kNumericUpDown.TabIndex = 1;
            // 
            // IpAddressTextBox
            // 
            this.IpAddressTextBox.Location = new System.Drawing.Point(131, 23);
            this.IpAddressTextBox.Name = "IpAddressTextBox";
            this.IpAddressTextBox.Size = new System.Drawing.Size(104, 20);
            this.IpAddressTextBox.TabIndex = 1;
            // 
            // wLabel
            // 
            this.wLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.wLabel.AutoSize = true;
            this.wLabel.Location = new System.Drawing.Point(3, 79);
            this.wLabel.Name = "wLabel";
            this.wLabel.Size = new System.Drawing.Size(24, 13);
            this.wLabel.TabIndex = 5;
            this.wLabel.Text = "  w:";
            // 
            // IpAddressLabel
            // 
            this.IpAddressLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.IpAddressLabel.AutoSize = true;
            this.IpAddressLabel.Location = new System.Drawing.Point(3, 26);
            this.IpAddressLabel.Name = "IpAddressLabel";
            this.IpAddressLabel.Size = new System.Drawing.Size(59, 13);
            this.IpAddressLabel.TabIndex = 2;
            this.IpAddressLabel.Text = "  IP адрес:";
            // 
            // kLabel
            // 
            this.kLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.kLabel.AutoSize = true;
            this.kLabel.Location = new System.Drawing.Point(3, 52);
            this.kLabel.Name = "kLabel";
            this.kLabel.Size = new System.Drawing.Size(25, 13);
            this.kLabel.TabIndex = 4;
            this.kLabel.Text = "   k:";
            // 
            // Connection104Label
            // 
            this.Connection104Label.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Connection104Label.AutoSize = true;
            this.Connection104Label.Location = new System.Drawing.Point(3, 3);
            this.Connection104Label.Name = "Connection104Label";
            this.Connection104Label.Size = new System.Drawing.Size(71, 13);
            this.Connection104Label.TabIndex = 8;
            this.Connection104Label.Text = "Соединение:";
            // 
            // wNumericUpDown
            // 
            this.wNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "w", true));
            this.wNumericUpDown.Location = new System.Drawing.Point(131, 75);
            this.wNumericUpDown.Name = "wNumericUpDown";
            this.wNumericUpDown.Size = new System.Drawing.Size(104, 20);
            this.wNumericUpDown.TabIndex = 9;
            // 
            // SynchModeLabel
            // 
            this.SynchModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SynchModeLabel.AutoSize = true;
            this.SynchModeLabel.Location = new System.Drawing.Point(3, 271);
            this.SynchModeLabel.Name = "SynchModeLabel";
            this.SynchModeLabel.Size = new System.Drawing.Size(125, 13);
            this.SynchModeLabel.TabIndex = 9;
            this.SynchModeLabel.Text = "Режим синхронизации:";
            // 
            // SynchModeComboBox
            // 
            this.SynchModeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SynchModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SynchModeComboBox.FormattingEnabled = true;
            this.SynchModeComboBox.Location = new System.Drawing.Point(134, 267);
            this.SynchModeComboBox.MinimumSize = new System.Drawing.Size(93, 0);
            this.SynchModeComboBox.Name = "SynchModeComboBox";
            this.SynchModeComboBox.Size = new System.Drawing.Size(104, 21);
            this.SynchModeComboBox.TabIndex = 10;
            // 
            // PeriodicSynchTableLayoutPanel
            // 
            this.PeriodicSynchTableLayoutPanel.ColumnCount = 2;
            this.PeriodicSynchTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 193F));
            this.PeriodicSynchTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.PeriodicSynchTableLayoutPanel.Controls.Add(this.TimeOffsetTimeIntervalTextBox, 1, 0);
            this.PeriodicSynchTableLayoutPanel.Controls.Add(this.TimeOffsetLabel, 0, 0);
            this.PeriodicSynchTableLayoutPanel.Controls.Add(this.SynchIntervalLabel, 0, 1);
            this.PeriodicSynchTableLayoutPanel.Controls.Add(this.SynchIntervalTimeIntervalTextBox, 1, 1);
            this.PeriodicSynchTableLayoutPanel.Location = new System.Drawing.Point(3, 304);
            this.PeriodicSynchTableLayoutPanel.MinimumSize = new System.Drawing.Size(278, 54);
            this.PeriodicSynchTableLayoutPanel.Name = "PeriodicSynchTableLayoutPanel";
            this.PeriodicSynchTableLayoutPanel.RowCount = 2;
            this.PeriodicSynchTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.PeriodicSynchTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.PeriodicSynchTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.PeriodicSynchTableLayoutPanel.Size = new System.Drawing.Size(278, 54);
            this.PeriodicSynchTableLayoutPanel.TabIndex = 11;
            // 
            // TimeOffsetTimeIntervalTextBox
            // 
            this.TimeOffsetTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BradaliaConfigurationBindingSource, "StartTime", true));
            this.TimeOffsetTimeIntervalTextBox.Location = new System.Drawing.Point(196, 3);
            this.TimeOffsetTimeIntervalTextBox.Mask = "00:00:00/000";
            this.TimeOffsetTimeIntervalTextBox.Name = "TimeOffsetTimeIntervalTextBox";
            this.TimeOffsetTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.TimeOffsetTimeIntervalTextBox.TabIndex = 18;
            // 
            // TimeOffsetLabel
            // 
            this.TimeOffsetLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.TimeOffsetLabel.AutoSize = true;
            this.TimeOffsetLabel.Location = new System.Drawing.Point(3, 6);
            this.TimeOffsetLabel.Name = "TimeOffsetLabel";
            this.TimeOffsetLabel.Size = new System.Drawing.Size(182, 13);
            this.TimeOffsetLabel.TabIndex = 2;
            this.TimeOffsetLabel.Text = "  Смещение относительно 0:00:00:";
            // 
            // SynchIntervalLabel
            // 
            this.SynchIntervalLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SynchIntervalLabel.AutoSize = true;
            this.SynchIntervalLabel.Location = new System.Drawing.Point(3, 33);
            this.SynchIntervalLabel.Name = "SynchIntervalLabel";
            this.SynchIntervalLabel.Size = new System.Drawing.Size(134, 13);
            this.SynchIntervalLabel.TabIndex = 4;
            this.SynchIntervalLabel.Text = "  Период синхронизации:";
            // 
            // SynchIntervalTimeIntervalTextBox
            // 
            this.SynchIntervalTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BradaliaConfigurationBindingSource, "Interval", true));
            this.SynchIntervalTimeIntervalTextBox.Location = new System.Drawing.Point(196, 29);
            this.SynchIntervalTimeIntervalTextBox.Mask = "00:00:00/000";
            this.SynchIntervalTimeIntervalTextBox.Name = "SynchIntervalTimeIntervalTextBox";
            this.SynchIntervalTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.SynchIntervalTimeIntervalTextBox.TabIndex = 17;
            // 
            // AddressNumericUpDown
            // 
            this.AddressNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "Address", true));
            this.AddressNumericUpDown.Location = new System.Drawing.Point(441, 3);
            this.AddressNumericUpDown.Name = "AddressNumericUpDown";
            this.AddressNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.AddressNumericUpDown.TabIndex = 4;
            // 
            // AddressLabel
            // 
            this.AddressLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.AddressLabel.AutoSize = true;
            this.AddressLabel.Location = new System.Drawing.Point(284, 7);
            this.AddressLabel.Name = "AddressLabel";
            this.AddressLabel.Size = new System.Drawing.Size(41, 13);
            this.AddressLabel.TabIndex = 3;
            this.AddressLabel.Text = "Адрес:";
            // 
            // AsduTableLayoutPanel
            // 
            this.AsduTableLayoutPanel.ColumnCount = 2;
            this.AsduTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 152F));
            this.AsduTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.AsduTableLayoutPanel.Controls.Add(this.AsduLabel, 0, 0);
            this.AsduTableLayoutPanel.Controls.Add(this.AddressParameterLengthLabellabel, 0, 3);
            this.AsduTableLayoutPanel.Controls.Add(this.CotLengthLabel, 0, 1);
            this.AsduTableLayoutPanel.Controls.Add(this.AsduAddressLengthLabel, 0, 2);
            this.AsduTableLayoutPanel.Controls.Add(this.CotLengthNumericUpDown, 1, 1);
            this.AsduTableLayoutPanel.Controls.Add(this.AsduAddressLengthNumericUpDown, 1, 2);
            this.AsduTableLayoutPanel.Controls.Add(this.AddressParameterLengthNumericUpDown, 1, 3);
            this.AsduTableLayoutPanel.Location = new System.Drawing.Point(284, 40);
            this.AsduTableLayoutPanel.MinimumSize = new System.Drawing.Size(206, 105);
            this.AsduTableLayoutPanel.Name = "AsduTableLayoutPanel";
            this.AsduTableLayoutPanel.RowCount = 4;
            this.AsduTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.AsduTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.AsduTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.AsduTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.AsduTableLayoutPanel.Size = new System.Drawing.Size(206, 105);
            this.AsduTableLayoutPanel.TabIndex = 6;
            // 
            // AsduLabel
            // 
            this.AsduLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.AsduLabel.AutoSize = true;
            this.AsduLabel.Location = new System.Drawing.Point(3, 3);
            this.AsduLabel.Name = "AsduLabel";
            this.AsduLabel.Size = new System.Drawing.Size(37, 13);
            this.AsduLabel.TabIndex = 8;
            this.AsduLabel.Text = "ASDU";
            // 
            // AddressParameterLengthLabellabel
            // 
            this.AddressParameterLengthLabellabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.AddressParameterLengthLabellabel.AutoSize = true;
            this.AddressParameterLengthLabellabel.Location = new System.Drawing.Point(3, 82);
            this.AddressParameterLengthLabellabel.Name = "AddressParameterLengthLabellabel";
            this.AddressParameterLengthLabellabel.Size = new System.Drawing.Size(146, 13);
            this.AddressParameterLengthLabellabel.TabIndex = 5;
            this.AddressParameterLengthLabellabel.Text = "  Длина адреса параметра:";
            // 
            // CotLengthLabel
            // 
            this.CotLengthLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.CotLengthLabel.AutoSize = true;
            this.CotLengthLabel.Location = new System.Drawing.Point(3, 26);
            this.CotLengthLabel.Name = "CotLengthLabel";
            this.CotLengthLabel.Size = new System.Drawing.Size(145, 13);
            this.CotLengthLabel.TabIndex = 2;
            this.CotLengthLabel.Text = "  Длина причины передачи:";
            // 
            // AsduAddressLengthLabel
            // 
            this.AsduAddressLengthLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.AsduAddressLengthLabel.AutoSize = true;
            this.AsduAddressLengthLabel.Location = new System.Drawing.Point(3, 52);
            this.AsduAddressLengthLabel.Name = "AsduAddressLengthLabel";
            this.AsduAddressLengthLabel.Size = new System.Drawing.Size(121, 13);
            this.AsduAddressLengthLabel.TabIndex = 4;
            this.AsduAddressLengthLabel.Text = "  Длина адреса ASDU:";
            // 
            // CotLengthNumericUpDown
            // 
            this.CotLengthNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "A", true));
            this.CotLengthNumericUpDown.Location = new System.Drawing.Point(155, 23);
            this.CotLengthNumericUpDown.Name = "CotLengthNumericUpDown";
            this.CotLengthNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.CotLengthNumericUpDown.TabIndex = 9;
            // 
            // AsduAddressLengthNumericUpDown
            // 
            this.AsduAddressLengthNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "B", true));
            this.AsduAddressLengthNumericUpDown.Location = new System.Drawing.Point(155, 49);
            this.AsduAddressLengthNumericUpDown.Name = "AsduAddressLengthNumericUpDown";
            this.AsduAddressLengthNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.AsduAddressLengthNumericUpDown.TabIndex = 10;
            // 
            // AddressParameterLengthNumericUpDown
            // 
            this.AddressParameterLengthNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "C", true));
            this.AddressParameterLengthNumericUpDown.Location = new System.Drawing.Point(155, 75);
            this.AddressParameterLengthNumericUpDown.Name = "AddressParameterLengthNumericUpDown";
            this.AddressParameterLengthNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.AddressParameterLengthNumericUpDown.TabIndex = 11;
            // 
            // TimeoutsTableLayoutPanel
            // 
            this.TimeoutsTableLayoutPanel.ColumnCount = 2;
            this.TimeoutsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 152F));
            this.TimeoutsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 148F));
            this.TimeoutsTableLayoutPanel.Controls.Add(this.TimeoutsLabel, 0, 0);
            this.TimeoutsTableLayoutPanel.Controls.Add(this.t3Label, 0, 3);
            this.TimeoutsTableLayoutPanel.Controls.Add(this.t1Label, 0, 1);
            this.TimeoutsTableLayoutPanel.Controls.Add(this.t2Label, 0, 2);
            this.TimeoutsTableLayoutPanel.Controls.Add(this.t1NumericUpDown, 1, 1);
            this.TimeoutsTableLayoutPanel.Controls.Add(this.t2NumericUpDown, 1, 2);
            this.TimeoutsTableLayoutPanel.Controls.Add(this.t3NumericUpDown, 1, 3);
            this.TimeoutsTableLayoutPanel.Location = new System.Drawing.Point(284, 151);
            this.TimeoutsTableLayoutPanel.MinimumSize = new System.Drawing.Size(207, 100);
            this.TimeoutsTableLayoutPanel.Name = "TimeoutsTableLayoutPanel";
            this.TimeoutsTableLayoutPanel.RowCount = 4;
            this.TimeoutsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TimeoutsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TimeoutsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TimeoutsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TimeoutsTableLayoutPanel.Size = new System.Drawing.Size(207, 100);
            this.TimeoutsTableLayoutPanel.TabIndex = 8;
            // 
            // TimeoutsLabel
            // 
            this.TimeoutsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.TimeoutsLabel.AutoSize = true;
            this.TimeoutsLabel.Location = new System.Drawing.Point(3, 3);
            this.TimeoutsLabel.Name = "TimeoutsLabel";
            this.TimeoutsLabel.Size = new System.Drawing.Size(58, 13);
            this.TimeoutsLabel.TabIndex = 8;
            this.TimeoutsLabel.Text = "Таймауты";
            // 
            // t3Label
            // 
            this.t3Label.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.t3Label.AutoSize = true;
            this.t3Label.Location = new System.Drawing.Point(3, 79);
            this.t3Label.Name = "t3Label";
            this.t3Label.Size = new System.Drawing.Size(49, 13);
            this.t3Label.TabIndex = 5;
            this.t3Label.Text = "  t3, сек:";
            // 
            // t1Label
            // 
            this.t1Label.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.t1Label.AutoSize = true;
            this.t1Label.Location = new System.Drawing.Point(3, 26);
            this.t1Label.Name = "t1Label";
            this.t1Label.Size = new System.Drawing.Size(49, 13);
            this.t1Label.TabIndex = 2;
            this.t1Label.Text = "  t1, сек:";
            // 
            // t2Label
            // 
            this.t2Label.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.t2Label.AutoSize = true;
            this.t2Label.Location = new System.Drawing.Point(3, 52);
            this.t2Label.Name = "t2Label";
            this.t2Label.Size = new System.Drawing.Size(49, 13);
            this.t2Label.TabIndex = 4;
            this.t2Label.Text = "  t2, сек:";
            // 
            // t1NumericUpDown
            // 
            this.t1NumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "t1", true));
            this.t1NumericUpDown.Location = new System.Drawing.Point(155, 23);
            this.t1NumericUpDown.Name = "t1NumericUpDown";
            this.t1NumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.t1NumericUpDown.TabIndex = 9;
            // 
            // t2NumericUpDown
            // 
            this.t2NumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "t2", true));
            this.t2NumericUpDown.Location = new System.Drawing.Point(155, 49);
            this.t2NumericUpDown.Name = "t2NumericUpDown";
            this.t2NumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.t2NumericUpDown.TabIndex = 10;
            // 
            // t3NumericUpDown
            // 
            this.t3NumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.BradaliaConfigurationBindingSource, "t3", true));
            this.t3NumericUpDown.Location = new System.Drawing.Point(155, 75);
            this.t3NumericUpDown.Name = "t3NumericUpDown";
            this.t3NumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.t3NumericUpDown.TabIndex = 11;
            // 
            // ThresholdTableLayoutPanel
            // 
            this.ThresholdTableLayoutPanel.ColumnCount = 2;
            this.ThresholdTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 193F));
            this.ThresholdTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.ThresholdTableLayoutPanel.Controls.Add(this.LowerThresholdUnSynchLabel, 0, 0);
            this.ThresholdTableLayoutPanel.Controls.Add(this.UpperThresholdUnSynchLabel, 0, 1);
            this.ThresholdTableLayoutPanel.Controls.Add(this.LowerThresholdUnSynchTimeIntervalTextBox, 1, 0);
            this.ThresholdTableLayoutPanel.Controls.Add(this.UpperThresholdUnSynchTimeIntervalTextBox, 1, 1);
            this.ThresholdTableLayoutPanel.Location = new System.Drawing.Point(3, 364);
            this.ThresholdTableLayoutPanel.MinimumSize = new System.Drawing.Size(278, 54);
            this.ThresholdTableLayoutPanel.Name = "ThresholdTableLayoutPanel";
            this.ThresholdTableLayoutPanel.RowCount = 2;
            this.ThresholdTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ThresholdTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ThresholdTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ThresholdTableLayoutPanel.Size = new System.Drawing.Size(278, 54);
            this.ThresholdTableLayoutPanel.TabIndex = 13;
            // 
            // LowerThresholdUnSynchLabel
            // 
            this.LowerThresholdUnSynchLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LowerThresholdUnSynchLabel.AutoSize = true;
            this.LowerThresholdUnSynchLabel.Location = new System.Drawing.Point(3, 6);
            this.LowerThresholdUnSynchLabel.Name = "LowerThresholdUnSynchLabel";
            this.LowerThresholdUnSynchLabel.Size = new System.Drawing.Size(186, 13);
            this.LowerThresholdUnSynchLabel.TabIndex = 2;
            this.LowerThresholdUnSynchLabel.Text = "  Нижний порог рассинхронизации:";
            // 
            // UpperThresholdUnSynchLabel
            // 
            this.UpperThresholdUnSynchLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.UpperThresholdUnSynchLabel.AutoSize = true;
            this.UpperThresholdUnSynchLabel.Location = new System.Drawing.Point(3, 33);
            this.UpperThresholdUnSynchLabel.Name = "UpperThresholdUnSynchLabel";
            this.UpperThresholdUnSynchLabel.Size = new System.Drawing.Size(177, 13);
            this.UpperThresholdUnSynchLabel.TabIndex = 4;
            this.UpperThresholdUnSynchLabel.Text = "  Верхний период синхронизации:";
            // 
            // LowerThresholdUnSynchTimeIntervalTextBox
            // 
            this.LowerThresholdUnSynchTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BradaliaConfigurationBindingSource, "Down", true));
            this.LowerThresholdUnSynchTimeIntervalTextBox.Location = new System.Drawing.Point(196, 3);
            this.LowerThresholdUnSynchTimeIntervalTextBox.Mask = "00:00:00/000";
            this.LowerThresholdUnSynchTimeIntervalTextBox.Name = "LowerThresholdUnSynchTimeIntervalTextBox";
            this.LowerThresholdUnSynchTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.LowerThresholdUnSynchTimeIntervalTextBox.TabIndex = 19;
            // 
            // UpperThresholdUnSynchTimeIntervalTextBox
            // 
            this.UpperThresholdUnSynchTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BradaliaConfigurationBindingSource, "Up", true));
            this.UpperThresholdUnSynchTimeIntervalTextBox.Location = new System.Drawing.Point(196, 29);
            this.UpperThresholdUnSynchTimeIntervalTextBox.Mask = "00:00:00/000";
            this.UpperThresholdUnSynchTimeIntervalTextBox.Name = "UpperThresholdUnSynchTimeIntervalTextBox";
            this.UpperThresholdUnSynchTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.UpperThresholdUnSynchTimeIntervalTextBox.TabIndex = 20;
            // 
            // BradaliaConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.MainTableLayoutPanel);
            this.Name = "BradaliaConfigPanel";
            this.Size = new System.Drawing.Size(500, 425);
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.MainTableLayoutPanel.PerformLayout();
            this.SerialConnectionTableLayoutPanel.ResumeLayout(false);
            this.SerialConnectionTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BradaliaConfigurationBindingSource)).EndInit();
            this.EthernetConnectionTableLayoutPanel.ResumeLayout(false);
            this.EthernetConnectionTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wNumericUpDown)).EndInit();
            this.PeriodicSynchTableLayoutPanel.ResumeLayout(false);
            this.PeriodicSynchTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AddressNumericUpDown)).EndInit();
            this.AsduTableLayoutPanel.ResumeLayout(false);
            this.AsduTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CotLengthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AsduAddressLengthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressParameterLengthNumericUpDown)).EndInit();
            this.TimeoutsTableLayoutPanel.ResumeLayout(false);
            this.TimeoutsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t1NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t2NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t3NumericUpDown)).EndInit();
            this.ThresholdTableLayoutPanel.ResumeLayout(false);
            this.ThresholdTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel MainTableLayoutPanel;
        private System.Windows.Forms.ComboBox ProtocolComboBox;
        private System.Windows.Forms.Label ProtocolLabel;
        private System.Windows.Forms.BindingSource BradaliaConfigurationBindingSource;
        private System.Windows.Forms.Label AddressLabel;
        private System.Windows.Forms.NumericUpDown AddressNumericUpDown;
        private System.Windows.Forms.TableLayoutPanel SerialConnectionTableLayoutPanel;
        private System.Windows.Forms.Label Connection101Label;
        private System.Windows.Forms.Label EvenLabel;
        private System.Windows.Forms.Label ComPortLabel;
        private System.Windows.Forms.ComboBox ComPortComboBox;
        private System.Windows.Forms.Label BaudrateLabel;
        private System.Windows.Forms.ComboBox ParityComboBox;
        private System.Windows.Forms.ComboBox BaudrateComboBox;
        private System.Windows.Forms.TableLayoutPanel AsduTableLayoutPanel;
        private System.Windows.Forms.Label AsduLabel;
        private System.Windows.Forms.Label AddressParameterLengthLabellabel;
        private System.Windows.Forms.Label CotLengthLabel;
        private System.Windows.Forms.Label AsduAddressLengthLabel;
        private System.Windows.Forms.NumericUpDown CotLengthNumericUpDown;
        private System.Windows.Forms.NumericUpDown AsduAddressLengthNumericUpDown;
        private System.Windows.Forms.NumericUpDown AddressParameterLengthNumericUpDown;
        private System.Windows.Forms.TableLayoutPanel EthernetConnectionTableLayoutPanel;
        private System.Windows.Forms.NumericUpDown kNumericUpDown;
        private System.Windows.Forms.TextBox IpAddressTextBox;
        private System.Windows.Forms.Label wLabel;
        private System.Windows.Forms.Label IpAddressLabel;
        private System.Windows.Forms.Label kLabel;
        private System.Windows.Forms.Label Connection104Label;
        private System.Windows.Forms.NumericUpDown wNumericUpDown;
        private System.Windows.Forms.TableLayoutPanel TimeoutsTableLayoutPanel;
        private System.Windows.Forms.Label TimeoutsLabel;
        private System.Windows.Forms.Label t3Label;
        private System.Windows.Forms.Label t1Label;
        private System.Windows.Forms.Label t2Label;
        private System.Windows.Forms.NumericUpDown t1NumericUpDown;
        private System.Windows.Forms.NumericUpDown t2NumericUpDown;
        private System.Windows.Forms.NumericUpDown t3NumericUpDown;
        private System.Windows.Forms.Label SynchModeLabel;
        private System.Windows.Forms.ComboBox SynchModeComboBox;
        private System.Windows.Forms.TableLayoutPanel PeriodicSynchTableLayoutPanel;
        private System.Windows.Forms.Label TimeOffsetLabel;
        private System.Windows.Forms.Label SynchIntervalLabel;
        private System.Windows.Forms.TableLayoutPanel ThresholdTableLayoutPanel;
        private System.Windows.Forms.Label LowerThresholdUnSynchLabel;
        private System.Windows.Forms.Label UpperThresholdUnSynchLabel;
        private System.Windows.Forms.Button RefreshComPortButton;
        private SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox SynchIntervalTimeIntervalTextBox;
        private SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox TimeOffsetTimeIntervalTextBox;
        private SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox LowerThresholdUnSynchTimeIntervalTextBox;
        private SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox UpperThresholdUnSynchTimeIntervalTextBox;
    }
}
