using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyncTimeBRADALIA_Agent.Configuration.Controls;

namespace SyncTimeBRADALIA_Agent.Configuration
{
    partial class BkvConfigPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BkvConfigPanel));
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
            this.Connection101Label = new System.Windows.Forms.Label();
            this.RefreshComPortButton = new System.Windows.Forms.Button();
            this.SynchModeLabel = new System.Windows.Forms.Label();
            this.SynchModeComboBox = new System.Windows.Forms.ComboBox();
            this.PeriodicSynchTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TimeOffsetTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.BkvConfigurationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.TimeOffsetLabel = new System.Windows.Forms.Label();
            this.SynchIntervalLabel = new System.Windows.Forms.Label();
            this.SynchIntervalTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.ThresholdTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.LowerThresholdUnSynchLabel = new System.Windows.Forms.Label();
            this.UpperThresholdUnSynchLabel = new System.Windows.Forms.Label();
            this.LowerThresholdUnSynchTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.UpperThresholdUnSynchTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.UseSynchBoundCheckBox = new System.Windows.Forms.CheckBox();
            this.SynchBoundTimeIntervalTextBox = new SyncTimeBRADALIA_Agent.Configuration.Controls.TimeIntervalTextBox();
            this.MainTableLayoutPanel.SuspendLayout();
            this.SerialConnectionTableLayoutPanel.SuspendLayout();
            this.PeriodicSynchTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BkvConfigurationBindingSource)).BeginInit();
            this.ThresholdTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTableLayoutPanel
            // 
            this.MainTableLayoutPanel.AutoSize = true;
            this.MainTableLayoutPanel.ColumnCount = 4;
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 131F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.MainTableLayoutPanel.Controls.Add(this.ProtocolComboBox, 1, 0);
            this.MainTableLayoutPanel.Controls.Add(this.ProtocolLabel, 0, 0);
            this.MainTableLayoutPanel.Controls.Add(this.SerialConnectionTableLayoutPanel, 0, 2);
            this.MainTableLayoutPanel.Controls.Add(this.SynchModeLabel, 0, 4);
            this.MainTableLayoutPanel.Controls.Add(this.SynchModeComboBox, 1, 4);
            this.MainTableLayoutPanel.Controls.Add(this.PeriodicSynchTableLayoutPanel, 0, 6);
            this.MainTableLayoutPanel.Controls.Add(this.ThresholdTableLayoutPanel, 0, 7);
            this.MainTableLayoutPanel.Controls.Add(this.UseSynchBoundCheckBox, 0, 8);
            this.MainTableLayoutPanel.Controls.Add(this.SynchBoundTimeIntervalTextBox, 2, 8);
            this.MainTableLayoutPanel.DataBindings.Add(new System.Windows.Forms.Binding("Tag", this.BkvConfigurationBindingSource, "StartTime", true));
            this.MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            this.MainTableLayoutPanel.RowCount = 10;
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainTableLayoutPanel.Size = new System.Drawing.Size(431, 341);
            this.MainTableLayoutPanel.TabIndex = 1;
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
            this.ParityComboBox.FormattingEnabled = true;
            this.ParityComboBox.Location = new System.Drawing.Point(131, 80);
            this.ParityComboBox.Name = "ParityComboBox";
            this.ParityComboBox.Size = new System.Drawing.Size(104, 21);
            this.ParityComboBox.TabIndex = 7;
            // 
            // BaudrateComboBox
            // 
            this.BaudrateComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.BaudrateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BaudrateComboBox.FormattingEnabled = true;
            this.BaudrateComboBox.Location = new System.Drawing.Point(131, 52);
            this.BaudrateComboBox.Name = "BaudrateComboBox";
            this.BaudrateComboBox.Size = new System.Drawing.Size(104, 21);
            this.BaudrateComboBox.TabIndex = 6;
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
            // SynchModeLabel
            // 
            this.SynchModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SynchModeLabel.AutoSize = true;
            this.SynchModeLabel.Location = new System.Drawing.Point(3, 165);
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
            this.SynchModeComboBox.Location = new System.Drawing.Point(134, 161);
            this.SynchModeComboBox.MinimumSize = new System.Drawing.Size(93, 0);
            this.SynchModeComboBox.Name = "SynchModeComboBox";
            this.SynchModeComboBox.Size = new System.Drawing.Size(104, 21);
            this.SynchModeComboBox.TabIndex = 10;
            // 
            // PeriodicSynchTableLayoutPanel
            // 
            this.PeriodicSynchTableLayoutPanel.ColumnCount = 2;
            this.PeriodicSynchTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 265F));
            this.PeriodicSynchTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.PeriodicSynchTableLayoutPanel.Controls.Add(this.TimeOffsetTimeIntervalTextBox, 1, 0);
            this.PeriodicSynchTableLayoutPanel.Controls.Add(this.TimeOffsetLabel, 0, 0);
            this.PeriodicSynchTableLayoutPanel.Controls.Add(this.SynchIntervalLabel, 0, 1);
            this.PeriodicSynchTableLayoutPanel.Controls.Add(this.SynchIntervalTimeIntervalTextBox, 1, 1);
            this.PeriodicSynchTableLayoutPanel.Location = new System.Drawing.Point(3, 198);
            this.PeriodicSynchTableLayoutPanel.MinimumSize = new System.Drawing.Size(350, 54);
            this.PeriodicSynchTableLayoutPanel.Name = "PeriodicSynchTableLayoutPanel";
            this.PeriodicSynchTableLayoutPanel.RowCount = 2;
            this.PeriodicSynchTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.PeriodicSynchTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.PeriodicSynchTableLayoutPanel.Size = new System.Drawing.Size(350, 54);
            this.PeriodicSynchTableLayoutPanel.TabIndex = 11;
            // 
            // TimeOffsetTimeIntervalTextBox
            // 
            this.TimeOffsetTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BkvConfigurationBindingSource, "StartTime", true));
            this.TimeOffsetTimeIntervalTextBox.Location = new System.Drawing.Point(268, 3);
            this.TimeOffsetTimeIntervalTextBox.Mask = "00:00:00/000";
            this.TimeOffsetTimeIntervalTextBox.Name = "TimeOffsetTimeIntervalTextBox";
            this.TimeOffsetTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.TimeOffsetTimeIntervalTextBox.TabIndex = 18;
            // 
            // BkvConfigurationBindingSource
            // 
            this.BkvConfigurationBindingSource.DataSource = typeof(SyncTimeDevices.BkvConfiguration);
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
            this.SynchIntervalTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BkvConfigurationBindingSource, "Interval", true));
            this.SynchIntervalTimeIntervalTextBox.Location = new System.Drawing.Point(268, 29);
            this.SynchIntervalTimeIntervalTextBox.Mask = "00:00:00/000";
            this.SynchIntervalTimeIntervalTextBox.Name = "SynchIntervalTimeIntervalTextBox";
            this.SynchIntervalTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.SynchIntervalTimeIntervalTextBox.TabIndex = 17;
            // 
            // ThresholdTableLayoutPanel
            // 
            this.ThresholdTableLayoutPanel.ColumnCount = 2;
            this.ThresholdTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 265F));
            this.ThresholdTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.ThresholdTableLayoutPanel.Controls.Add(this.LowerThresholdUnSynchLabel, 0, 0);
            this.ThresholdTableLayoutPanel.Controls.Add(this.UpperThresholdUnSynchLabel, 0, 1);
            this.ThresholdTableLayoutPanel.Controls.Add(this.LowerThresholdUnSynchTimeIntervalTextBox, 1, 0);
            this.ThresholdTableLayoutPanel.Controls.Add(this.UpperThresholdUnSynchTimeIntervalTextBox, 1, 1);
            this.ThresholdTableLayoutPanel.Location = new System.Drawing.Point(3, 258);
            this.ThresholdTableLayoutPanel.MinimumSize = new System.Drawing.Size(350, 54);
            this.ThresholdTableLayoutPanel.Name = "ThresholdTableLayoutPanel";
            this.ThresholdTableLayoutPanel.RowCount = 3;
            this.ThresholdTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ThresholdTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ThresholdTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ThresholdTableLayoutPanel.Size = new System.Drawing.Size(350, 54);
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
            this.UpperThresholdUnSynchLabel.Location = new System.Drawing.Point(3, 32);
            this.UpperThresholdUnSynchLabel.Name = "UpperThresholdUnSynchLabel";
            this.UpperThresholdUnSynchLabel.Size = new System.Drawing.Size(177, 13);
            this.UpperThresholdUnSynchLabel.TabIndex = 4;
            this.UpperThresholdUnSynchLabel.Text = "  Верхний период синхронизации:";
            // 
            // LowerThresholdUnSynchTimeIntervalTextBox
            // 
            this.LowerThresholdUnSynchTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BkvConfigurationBindingSource, "Down", true));
            this.LowerThresholdUnSynchTimeIntervalTextBox.Location = new System.Drawing.Point(268, 3);
            this.LowerThresholdUnSynchTimeIntervalTextBox.Mask = "00:00:00/000";
            this.LowerThresholdUnSynchTimeIntervalTextBox.Name = "LowerThresholdUnSynchTimeIntervalTextBox";
            this.LowerThresholdUnSynchTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.LowerThresholdUnSynchTimeIntervalTextBox.TabIndex = 19;
            // 
            // UpperThresholdUnSynchTimeIntervalTextBox
            // 
            this.UpperThresholdUnSynchTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BkvConfigurationBindingSource, "Up", true));
            this.UpperThresholdUnSynchTimeIntervalTextBox.Location = new System.Drawing.Point(268, 29);
            this.UpperThresholdUnSynchTimeIntervalTextBox.Mask = "00:00:00/000";
            this.UpperThresholdUnSynchTimeIntervalTextBox.Name = "UpperThresholdUnSynchTimeIntervalTextBox";
            this.UpperThresholdUnSynchTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.UpperThresholdUnSynchTimeIntervalTextBox.TabIndex = 20;
            // 
            // UseSynchBoundCheckBox
            // 
            this.UseSynchBoundCheckBox.AutoSize = true;
            this.MainTableLayoutPanel.SetColumnSpan(this.UseSynchBoundCheckBox, 2);
            this.UseSynchBoundCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.BkvConfigurationBindingSource, "UseSynchBound", true));
            this.UseSynchBoundCheckBox.Location = new System.Drawing.Point(3, 318);
            this.UseSynchBoundCheckBox.Name = "UseSynchBoundCheckBox";
            this.UseSynchBoundCheckBox.Size = new System.Drawing.Size(225, 17);
            this.UseSynchBoundCheckBox.TabIndex = 14;
            this.UseSynchBoundCheckBox.Text = "Не синхронизировать при превышении";
            this.UseSynchBoundCheckBox.UseVisualStyleBackColor = true;
            // 
            // SynchBoundTimeIntervalTextBox
            // 
            this.SynchBoundTimeIntervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.BkvConfigurationBindingSource, "SynchBound", true));
            this.SynchBoundTimeIntervalTextBox.Location = new System.Drawing.Point(271, 318);
            this.SynchBoundTimeIntervalTextBox.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.SynchBoundTimeIntervalTextBox.Mask = "00:00:00/000";
            this.SynchBoundTimeIntervalTextBox.Name = "SynchBoundTimeIntervalTextBox";
            this.SynchBoundTimeIntervalTextBox.Size = new System.Drawing.Size(70, 20);
            this.SynchBoundTimeIntervalTextBox.TabIndex = 21;
            // 
            // BkvConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.MainTableLayoutPanel);
            this.Name = "BkvConfigPanel";
            this.Size = new System.Drawing.Size(431, 441);
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.MainTableLayoutPanel.PerformLayout();
            this.SerialConnectionTableLayoutPanel.ResumeLayout(false);
            this.SerialConnectionTableLayoutPanel.PerformLayout();
            this.PeriodicSynchTableLayoutPanel.ResumeLayout(false);
            this.PeriodicSynchTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BkvConfigurationBindingSource)).EndInit();
            this.ThresholdTableLayoutPanel.ResumeLayout(false);
            this.ThresholdTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TableLayoutPanel MainTableLayoutPanel;
        private ComboBox ProtocolComboBox;

        private Label ProtocolLabel;
        private TableLayoutPanel SerialConnectionTableLayoutPanel;
        private Label EvenLabel;
        private Label ComPortLabel;
        private ComboBox ComPortComboBox;
        private Label BaudrateLabel;
        private ComboBox ParityComboBox;
        private ComboBox BaudrateComboBox;
        private Label Connection101Label;
        private Button RefreshComPortButton;
        private Label SynchModeLabel;
        private ComboBox SynchModeComboBox;
        private TableLayoutPanel PeriodicSynchTableLayoutPanel;
        private TimeIntervalTextBox TimeOffsetTimeIntervalTextBox;
        private Label TimeOffsetLabel;
        private Label SynchIntervalLabel;
        private TimeIntervalTextBox SynchIntervalTimeIntervalTextBox;
        private TableLayoutPanel ThresholdTableLayoutPanel;
        private Label LowerThresholdUnSynchLabel;
        private Label UpperThresholdUnSynchLabel;
        private TimeIntervalTextBox LowerThresholdUnSynchTimeIntervalTextBox;
        private TimeIntervalTextBox UpperThresholdUnSynchTimeIntervalTextBox;
        private BindingSource BkvConfigurationBindingSource;
        private CheckBox UseSynchBoundCheckBox;
        private TimeIntervalTextBox SynchBoundTimeIntervalTextBox;
    }
}
