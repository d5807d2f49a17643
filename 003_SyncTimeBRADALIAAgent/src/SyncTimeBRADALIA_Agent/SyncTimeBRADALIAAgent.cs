/*
 * A tray agent that watches and controls the Windows service named SyncTimeBRADALIA, shows its
 * log.txt, and edits BRADALIA and BKV device settings stored as JSON. The constructor builds the
 * form and tray icon, wires the handlers, starts two System.Timers timers and then runs the
 * message loop itself, so it returns only after Application.Exit. One timer polls the service
 * every 300 ms and swaps the tray icon when the status changes. The other reloads the log every
 * 500 ms while the log window is open. This form is the settings window: LoadConfig fills its
 * MainConfigPanel on Load, and SaveConfigurations writes the nodes back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.ServiceProcess;
using SyncTimeDevices;
using System.Runtime.Serialization.Json;
using System.Text;
using SyncTimeBRADALIA_Agent.Configuration;
using Timer = System.Timers.Timer;

namespace SyncTimeBRADALIA_Agent
{
    public class SyncTimeBRADALIAAgent : Form
    {
        ContextMenu m_menu;
        NotifyIcon m_notifyicon;
        /// <summary>
        /// Starts as a Loger that is never shown, so the Visible checks in LogShow and the log
        /// timer work before the log is first opened.
        /// </summary>
        Loger log = new Loger();
        FileInfo logFile;
        LogClass logClass = new LogClass();
        /// <summary>
        /// Starts at DateTime.MinValue, so the first tick with the log window open always reloads
        /// the file.
        /// </summary>
        DateTime lastWriteTime = new DateTime();
        private Timer LogAutoRefreshTimer;
        private Timer ServiceStatusRefreshTimer;

        /// <summary>
        /// Defaults to 0, which is not a ServiceControllerStatus member (Stopped is 1), so the
        /// first RefreshServiceStatus always sets an icon.
        /// </summary>
        ServiceControllerStatus lastStatus;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel;
        private MainConfigPanel mainConfigPanel;
        private Button AddNewBradaliaButton;
        private Button AddNewBkvButton;
        private Button RemoveDeviceButton;
        private Button SaveConfigurationsButton;
        private ImageList imageList;

        /// <summary>
        /// InitializeComponent must run first, because CreateNotification sets the icon from
        /// imageList. CreateMenu must run before CreateNotification, which attaches m_menu to the
        /// tray icon.
        /// </summary>
        public SyncTimeBRADALIAAgent()
        {
            InitializeComponent();
            CreateMenu();
            CreateNotification();
            AddNewBradaliaButton.Click += (o, e) => AddNewBradalia();
            AddNewBkvButton.Click += (o, e) => AddNewBkv();
            RemoveDeviceButton.Click += (o, e) => RemoveDevice();
            SaveConfigurationsButton.Click += (o, e) => SaveConfigurations();
            Load += (o, e) => LoadConfig();
            // Elapsed is raised on a thread-pool thread, not on the UI thread.
            LogAutoRefreshTimer = new Timer();
            LogAutoRefreshTimer.Elapsed += (o, e) => LogAutoRefreshTimerTick();
            LogAutoRefreshTimer.Interval = 500;
            LogAutoRefreshTimer.Start();
            ServiceStatusRefreshTimer = new Timer();
            ServiceStatusRefreshTimer.Elapsed += (o, e) => ServiceStatusRefreshTimerTick();
            ServiceStatusRefreshTimer.Interval = 300;
            ServiceStatusRefreshTimer.Start();

            logFile = LogLoad();
            log.SetLogSource(logClass);

            // No form is passed, so the window stays hidden at start and only the tray icon
            // appears. The loop runs until CloseAgent calls Application.Exit.
            Application.Run();
        }
        void CreateMenu()
        {
            this.m_menu = new System.Windows.Forms.ContextMenu();
            // MenuRefresh toggles items 0 and 1 by index, so start and stop must keep these two
            // positions.
            this.m_menu.MenuItems.Add(new MenuItem("Запустить службу", (o, e) => ServiceStart()));
            this.m_menu.MenuItems.Add(new MenuItem("Остановить службу", (o, e) => ServiceStop()));
            this.m_menu.MenuItems.Add(new MenuItem("-"));
            // Shows this form modally as the settings window; its Load event triggers LoadConfig.
            this.m_menu.MenuItems.Add(new MenuItem("Настройки", (o, e) => ShowDialog()));
            this.m_menu.MenuItems.Add(new MenuItem("Просмотр лога", (o, e) => LogShow()));
            this.m_menu.MenuItems.Add(new MenuItem("-"));
            this.m_menu.MenuItems.Add(new MenuItem("О программе", (o, e) => AboutShow()));
            this.m_menu.MenuItems.Add(new MenuItem("Выход", (o, e) => CloseAgent()));
            this.m_menu.Popup += (o, e) => MenuRefresh();
        }

        void CreateNotification()
        {
            this.m_notifyicon = new System.Windows.Forms.NotifyIcon();
            this.m_notifyicon.Text = "Правый клик для вызова контекстного меню";

            this.m_notifyicon.Visible = true;
            // Runs once here so the tray icon has an image before the first timer tick.
            RefreshServiceStatus();
            this.m_notifyicon.ContextMenu = this.m_menu;
            this.m_notifyicon.MouseMove += (o, e) => ServiceStateShow();
            this.m_notifyicon.DoubleClick += (o, e) => LogShow();

        }

        void CloseAgent()
        {
            // Disposing the NotifyIcon removes it from the tray at once. Application.Exit then
            // ends the loop started in the constructor.
            m_notifyicon.Dispose();
            this.Close();
            Application.Exit();
        }
        void AboutShow()
        {
            MessageBox.Show(String.Format("{0}\nВерсия: {1}", Application.ProductName, Application.ProductVersion), "О программе");
        }
        void ServiceStateShow()
        {


            // NotifyIcon.Text accepts at most 63 characters. The fixed part is 33, and the longest
            // status name, ContinuePending, adds 15, for 48.
            m_notifyicon.Text = "SyncTimeBRADALIAAgent\nСостояние: " + GetServiceStatus();

        }
        void LogShow()
        {
            // If the window is already open, it is brought to the front instead of being opened a
            // second time.
            if (log.Visible)
            {
                log.Activate();
                return;
            }
            // Encoding.Default is the system ANSI code page, so log.txt is read as single-byte
            // text in that code page.
            logClass.ArrayStrings = File.ReadAllLines(Application.StartupPath + "//log.txt", Encoding.Default);
            // A shown form that has been closed is disposed, so a fresh Loger is created each time
            // the log is opened.
            log = new Loger();
            log.SetLogSource(logClass);
            log.Show();
            log.richTextBox.SelectionStart = log.richTextBox.TextLength;
            log.richTextBox.ScrollToCaret();
        }

        private FileInfo LogLoad()
        {
            // Creates an empty log.txt when none exists, so the FileInfo and later reads have a
            // file to work with.
            if (!File.Exists(Application.StartupPath + "//log.txt"))
            {
                using (StreamWriter sw = new StreamWriter(Application.StartupPath + "//log.txt")) { }
            }
            return new FileInfo(Application.StartupPath + "//log.txt");
        }

        private void LogAutoRefreshTimerTick()
        {
            if (!log.Visible)
                return;
            // FileInfo caches its attributes, so a new one is built on each tick to see a current
            // LastWriteTime.
            logFile = LogLoad();
            // The file is re-read only when its write time differs from the last one seen.
            if (lastWriteTime != logFile.LastWriteTime && log.Visible)
            {
                lastWriteTime = logFile.LastWriteTime;
                logClass.ArrayStrings = File.ReadAllLines(Application.StartupPath + "//log.txt", Encoding.Default);
                // Scrolling touches the RichTextBox, so it is marshalled to the window's thread,
                // because this tick runs on a pool thread.
                log.BeginInvoke((Action)(() =>
                {
                    log.richTextBox.SelectionStart = log.richTextBox.TextLength;
                    log.richTextBox.ScrollToCaret();
                }));
            }
        }

        private void ServiceStatusRefreshTimerTick()
        {
            RefreshServiceStatus();
        }


        void RefreshServiceStatus()
        {
            ServiceControllerStatus currentStatus = GetServiceStatus();
            // The icon is replaced only when the status changes, not on every 300 ms poll.
            if (lastStatus != currentStatus)
            {
                lastStatus = currentStatus;
                // Image 0 (time.ico) is shown when the service is running. Image 1 (timeGrey.ico)
                // covers every other status and a missing service.
                if (currentStatus == ServiceControllerStatus.Running)
                    m_notifyicon.Icon = System.Drawing.Icon.FromHandle(((System.Drawing.Bitmap)imageList.Images[0]).GetHicon());
                else
                    m_notifyicon.Icon = System.Drawing.Icon.FromHandle(((System.Drawing.Bitmap)imageList.Images[1]).GetHicon());
            }
        }

        /// <summary>
        /// Returns Stopped when no service named SyncTimeBRADALIA is installed, so a missing service
        /// looks the same as a stopped one.
        /// </summary>
        ServiceControllerStatus GetServiceStatus()
        {
            ServiceController[] scServices = ServiceController.GetServices();
            for (int i = 0; i < scServices.Length; i++)
            {
                if (scServices[i].ServiceName == "SyncTimeBRADALIA")
                {
                    return scServices[i].Status;
                }
            }
            return ServiceControllerStatus.Stopped;

        }
        void MenuRefresh()
        {
            // Enables only the action that applies: Stop while running, Start in any other state,
            // including pending ones.
            if (GetServiceStatus() == ServiceControllerStatus.Running)
            {
                m_menu.MenuItems[1].Enabled = true;
                m_menu.MenuItems[0].Enabled = false;
            }
            else
            {
                m_menu.MenuItems[1].Enabled = false;
                m_menu.MenuItems[0].Enabled = true;
            }
        }
        void ServiceStart()
        {
            Cursor.Current = Cursors.WaitCursor;


            ServiceController[] scServices = ServiceController.GetServices();


            for (int i = 0; i < scServices.Length; i++)
            {
                if (scServices[i].ServiceName == "SyncTimeBRADALIA")
                {
                    try
                    {
                        // If the first check fails, an ActivationForm is shown with a key derived
                        // from SystemInfo.GetId(). The check then runs again, and the method
                        // returns unless it now passes.
                        if (!SystemInfo.GetSecurityInfo())
                        {
                            ActivationForm af = new ActivationForm("Служба не активирована!", SystemInfo.GetActivationKey(SystemInfo.GetId()));
                            af.Show();
                            if (!SystemInfo.GetSecurityInfo())
                                return;
                        }
                        // Start is called only from Stopped; Paused or pending states are left
                        // alone.
                        if (scServices[i].Status == ServiceControllerStatus.Stopped)
                        {
                            scServices[i].Start();
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors from the activation check or from Start are reported in a message
                        // box instead of being thrown.
                        MessageBox.Show(String.Format("Не удалось запустить службу: {0}", e.Message), "SyncTimeBRADALIAAgent");
                    }
                    // Only the first service with a matching name is handled; if there is none,
                    // nothing happens.
                    break;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        void ServiceStop()
        {
            Cursor.Current = Cursors.WaitCursor;
            ServiceController[] scServices = ServiceController.GetServices();
            for (int i = 0; i < scServices.Length; i++)
            {
                if (scServices[i].ServiceName == "SyncTimeBRADALIA")
                {
                    try
                    {
                        // Stop is called only when the service is Running; other states are left
                        // unchanged.
                        if (scServices[i].Status == ServiceControllerStatus.Running)
                        {
                            scServices[i].Stop();
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(String.Format("Не удалось остановить службу: {0}", e.Message), "SyncTimeBRADALIAAgent");
                    }
                    break;
                }
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Wraps a configuration read from the file. AddNewBradalia instead wraps a new default
        /// BradaliaConfiguration.
        /// </summary>
        private void AddBradalia(BradaliaConfiguration bradaliaConfig)
        {
            BradaliaConfigNode ecn = new BradaliaConfigNode();
            ecn.Configuration = bradaliaConfig;
            mainConfigPanel.AddConfigNode(ecn);
        }
        private void AddNewBradalia()
        {
            BradaliaConfiguration bradaliaConfig = new BradaliaConfiguration();
            BradaliaConfigNode ecn = new BradaliaConfigNode();
            ecn.Configuration = bradaliaConfig;
            mainConfigPanel.AddConfigNode(ecn);
        }

        /// <summary>
        /// Same pattern as AddBradalia for BKV nodes: AddBkv wraps a loaded configuration, and
        /// AddNewBkv a new default one.
        /// </summary>
        private void AddBkv(BkvConfiguration bkvConfig)
        {
            BkvConfigNode bkvNode = new BkvConfigNode();
            bkvNode.Configuration = bkvConfig;
            mainConfigPanel.AddConfigNode(bkvNode);
        }
        private void AddNewBkv()
        {
            BkvConfiguration bkvConfig = new BkvConfiguration();
            BkvConfigNode bkvNode = new BkvConfigNode();
            bkvNode.Configuration = bkvConfig;
            mainConfigPanel.AddConfigNode(bkvNode);
        }
        private void RemoveDevice()
        {
            mainConfigPanel.RemoveCurrentConfigNode();
        }

        private void SaveConfigurations()
        {
            SynchTimeConfiguration synchTimeConfiguration = new SynchTimeConfiguration();
            ConfigNode[] cn = mainConfigPanel.GetAllConfigNodes();
            // The filter compares exact runtime types, so only nodes whose type is exactly
            // BradaliaConfigNode or BkvConfigNode are saved.
            synchTimeConfiguration.BradaliaConfigurations = cn.Where(e => e.GetType() == typeof(BradaliaConfigNode)).Select(e => (e as BradaliaConfigNode).Configuration).ToArray();
            synchTimeConfiguration.BkvConfigurations = cn.Where(e => e.GetType() == typeof(BkvConfigNode)).Select(e => (e as BkvConfigNode).Configuration).ToArray();

            MemoryStream mem = new MemoryStream();
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(SynchTimeConfiguration));
            ser.WriteObject(mem, synchTimeConfiguration);
            // File.OpenWrite does not truncate, so deleting first keeps bytes from a longer
            // earlier file out of the new JSON. The relative path resolves against the current
            // directory, not Application.StartupPath as log.txt does.
            File.Delete("SynchTimeConfig.json");
            FileStream fs = File.OpenWrite("SynchTimeConfig.json");
            fs.Write(mem.ToArray(), 0, mem.ToArray().Length);
            fs.Close();
        }

        private void LoadConfig()
        {
            // Clearing first keeps a repeated Load from adding the same devices twice.
            mainConfigPanel.ClearConfigNode();
            SynchTimeConfiguration synchTimeConfiguration;
            try
            {
                // Reads the whole file into memory. Any failure to open, read or deserialize lands
                // in the catch below.
                FileStream fstream = File.OpenRead("SynchTimeConfig.json");
                byte[] data = new byte[fstream.Length];
                fstream.Read(data, 0, (int)fstream.Length);
                fstream.Close();
                MemoryStream mem = new MemoryStream(data);
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(SynchTimeConfiguration));
                mem.Position = 0;
                synchTimeConfiguration = (SynchTimeConfiguration)ser.ReadObject(mem);
            }
            catch
            {
                // A missing file means a first start; a file that cannot be read is reported, since
                // a later save replaces it.
                if (File.Exists("SynchTimeConfig.json"))
                    MessageBox.Show("Файл настроек SynchTimeConfig.json не корректен", "SyncTimeBRADALIAAgent");
                synchTimeConfiguration = new SynchTimeConfiguration();
            }
            AddDeviceFromConfig(synchTimeConfiguration);
        }

        void AddDeviceFromConfig(SynchTimeConfiguration config)
        {
            // BKV devices are added before BRADALIA devices. The panel order after a load therefore
            // need not match the order before saving.
            foreach (BkvConfiguration bkv in config.BkvConfigurations)
                AddBkv(bkv);
            foreach (BradaliaConfiguration bradalia in config.BradaliaConfigurations)
                AddBradalia(bradalia);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns imageList, which is created with this container, so it is disposed
            // here along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out four buttons in row 1 of a four-column table above the MainConfigPanel. It also
        /// loads imageList from the form's resources, where index 0 is the running icon and index 1
        /// is the grey one.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncTimeBRADALIAAgent));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.RemoveDeviceButton = new System.Windows.Forms.Button();
            this.AddNewBradaliaButton = new System.Windows.Forms.Button();
            this.AddNewBkvButton = new System.Windows.Forms.Button();
            this.SaveConfigurationsButton = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.mainConfigPanel = new SyncTimeBRADALIA_Agent.Configuration.MainConfigPanel();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.Controls.Add(this.RemoveDeviceButton, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.AddNewBradaliaButton, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.AddNewBkvButton, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.SaveConfigurationsButton, 3, 1);
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(631, 30);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // RemoveDeviceButton
            // 
            this.RemoveDeviceButton.Location = new System.Drawing.Point(207, 3);
            this.RemoveDeviceButton.Name = "RemoveDeviceButton";
            this.RemoveDeviceButton.Size = new System.Drawing.Size(126, 23);
            this.RemoveDeviceButton.TabIndex = 3;
            this.RemoveDeviceButton.Text = "Удалить устройство";
            this.RemoveDeviceButton.UseVisualStyleBackColor = true;
            // 
            // AddNewBradaliaButton
            // 
            this.AddNewBradaliaButton.Location = new System.Drawing.Point(3, 3);
            this.AddNewBradaliaButton.Name = "AddNewBradaliaButton";
            this.AddNewBradaliaButton.Size = new System.Drawing.Size(96, 23);
            this.AddNewBradaliaButton.TabIndex = 1;
            this.AddNewBradaliaButton.Text = "Добавить Энкс";
            this.AddNewBradaliaButton.UseVisualStyleBackColor = true;
            // 
            // AddNewBkvButton
            // 
            this.AddNewBkvButton.Location = new System.Drawing.Point(105, 3);
            this.AddNewBkvButton.Name = "AddNewBkvButton";
            this.AddNewBkvButton.Size = new System.Drawing.Size(96, 23);
            this.AddNewBkvButton.TabIndex = 2;
            this.AddNewBkvButton.Text = "Добавить БКВ";
            this.AddNewBkvButton.UseVisualStyleBackColor = true;
            // 
            // SaveConfigurationsButton
            // 
            this.SaveConfigurationsButton.Location = new System.Drawing.Point(339, 3);
            this.SaveConfigurationsButton.Name = "SaveConfigurationsButton";
            this.SaveConfigurationsButton.Size = new System.Drawing.Size(75, 23);
            this.SaveConfigurationsButton.TabIndex = 3;
            this.SaveConfigurationsButton.Text = "Сохранить";
            this.SaveConfigurationsButton.UseVisualStyleBackColor = true;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "time.ico");
            this.imageList.Images.SetKeyName(1, "timeGrey.ico");
            // 
            // mainConfigPanel
            // 
            this.mainConfigPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainConfigPanel.AutoScroll = true;
            this.mainConfigPanel.AutoSize = true;
            this.mainConfigPanel.BackColor = System.Drawing.SystemColors.Control;
            this.mainConfigPanel.Location = new System.Drawing.Point(0, 32);
            this.mainConfigPanel.Name = "mainConfigPanel";
            this.mainConfigPanel.Size = new System.Drawing.Size(630, 300);
            this.mainConfigPanel.TabIndex = 0;
            // 
            // SyncTimeBRADALIAAgent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 337);
            this.Controls.Add(this.mainConfigPanel);
            this.Controls.Add(this.tableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(650, 150);
            this.Name = "SyncTimeBRADALIAAgent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SyncTimeBRADALIAAgent";
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
