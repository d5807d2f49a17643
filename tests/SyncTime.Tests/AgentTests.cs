/*
 * Drives the tray agent's WinForms code directly on the UI thread. Reflection helpers reach its
 * private fields and methods, Pump lets queued messages and BeginInvoke callbacks run, and
 * StartAgent/StopAgent bring an agent up with its saved settings and then silence its timers and
 * tray icon. The tests check that the time field converts to and from TimeSpan through a binding,
 * and that the log window follows a LogClass changed on another thread. They also check that
 * devices added, edited, saved and removed in the settings tree round-trip through
 * SynchTimeConfig.json in the current directory, and that the service reads them.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SyncTimeBRADALIA_Agent;
using SyncTimeBRADALIA_Agent.Configuration;
using SyncTimeBRADALIA_Agent.Configuration.Controls;
using SyncTimeDevices;
using Xunit;

namespace SyncTime.Tests
{
    /// <summary>
    /// The tray agent: its time field, log window and settings window, through its own code.
    /// </summary>
    public class AgentTests
    {
        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, so
        /// GetValue throws NullReferenceException; a field of another type makes the cast throw.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Invokes a private parameterless instance method and returns its result, which is null
        /// for a void method.
        /// </summary>
        public static object Call(object owner, string name)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, null);
        }

        /// <summary>
        /// Processes the message queue for about the given time in place of Application.Run, so
        /// Show, layout, bindings and BeginInvoke callbacks complete. The 10 ms sleep keeps the
        /// loop from spinning.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The agent's constructor runs the message loop; an Idle handler ends it, then the test
        /// uses the instance (PLATFORM.md). Under Mono a message loop runs again only on the
        /// thread that ran the first one, so every WinForms step goes to one STA thread (Ui.Run).
        /// </summary>
        public static SyncTimeBRADALIA_Agent.SyncTimeBRADALIAAgent StartAgent()
        {
            // The handler is declared first so the lambda can refer to itself. It unsubscribes
            // before calling Exit, so it ends one loop only and leaves later loops running.
            EventHandler exit = null;
            exit = (o, e) => { Application.Idle -= exit; Application.Exit(); };
            Application.Idle += exit;
            var agent = new SyncTimeBRADALIA_Agent.SyncTimeBRADALIAAgent();
            agent.Show();
            // LoadConfig runs after Show so the tree is filled from the saved file before a test
            // reads it. With no file, the tree is left empty.
            Call(agent, "LoadConfig");
            Pump(100);
            return agent;
        }

        public static void StopAgent(SyncTimeBRADALIA_Agent.SyncTimeBRADALIAAgent agent)
        {
            // System.Timers.Timer raises Elapsed on pool threads. Stopping both timers and
            // disposing the icon keeps a finished agent from acting while the next one runs.
            Field<System.Timers.Timer>(agent, "LogAutoRefreshTimer").Stop();
            Field<System.Timers.Timer>(agent, "ServiceStatusRefreshTimer").Stop();
            Field<NotifyIcon>(agent, "m_notifyicon").Dispose();
            agent.Hide();
        }

        private static ConfigNode[] Nodes(SyncTimeBRADALIA_Agent.SyncTimeBRADALIAAgent agent)
        {
            return Field<MainConfigPanel>(agent, "mainConfigPanel").GetAllConfigNodes();
        }

        [Fact]
        public void TimeFieldShowsAndTakesTimeSpanThroughABinding()
        {
            Ui.Run(() =>
            {
                // The binding is added with formatting enabled (true), so the TimeSpan Interval is
                // turned into the string form that Text accepts and returns.
                var config = new BkvConfiguration { Interval = TimeSpan.FromMilliseconds(500) };
                var box = new TimeIntervalTextBox { Mask = "00:00:00/000" };
                var form = new Form();
                form.Controls.Add(box);
                box.DataBindings.Add(new Binding("Text", config, "Interval", true));
                form.Show();
                Pump(100);
                // A '/' in a mask shows the culture's date separator, so the display is normalised
                // back to '/' before comparing.
                string separator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                Assert.Equal("00:00:00/500", box.MaskedTextProvider.ToDisplayString().Replace(separator, "/"));

                box.Text = "00:00:30/000";
                // WriteValue pushes the control's value through the binding at once instead of
                // waiting for validation. The getter rebuilds a TimeSpan string from the mask
                // positions, which the binding parses into Interval.
                box.DataBindings["Text"].WriteValue();
                Assert.Equal(TimeSpan.FromSeconds(30), config.Interval);
                form.Close();
            });
        }

        [Fact]
        public void LogWindowShowsTheNewest500Lines()
        {
            Ui.Run(() =>
            {
                var logClass = new LogClass { ArrayStrings = Enumerable.Range(0, 620).Select(i => "line " + i).ToArray() };
                var loger = new Loger();
                loger.SetLogSource(logClass);
                loger.Show();
                Pump(100);
                Assert.Equal(500, loger.richTextBox.Lines.Length);
                Assert.Equal("line 120", loger.richTextBox.Lines[0]);

                var writer = new Thread(() => logClass.ArrayStrings = Enumerable.Range(0, 700).Select(i => "line " + i).ToArray());
                writer.Start();
                writer.Join();
                Pump(300);
                Assert.Equal("line 200", loger.richTextBox.Lines[0]);
                Assert.Equal("line 699", loger.richTextBox.Lines.Last());
                loger.Close();
            });
        }

        [Fact]
        public void SettingsSavedByTheAgentLoadBackAndTheServiceReadsThem()
        {
            Ui.Run(() =>
            {
                // The agent and the service both find SynchTimeConfig.json here. Deleting the file
                // first makes the agent start with an empty tree.
                Environment.CurrentDirectory = Application.StartupPath;
                File.Delete("SynchTimeConfig.json");
                try
                {
                    SyncTimeBRADALIA_Agent.SyncTimeBRADALIAAgent agent = StartAgent();
                    Assert.Empty(Nodes(agent));
                    // Two ЭНКС devices are added, then a БКВ. The БКВ's panel is the one shown
                    // afterwards.
                    Call(agent, "AddNewBradalia");
                    Call(agent, "AddNewBradalia");
                    Call(agent, "AddNewBkv");
                    // a field edit in the shown БКВ panel reaches its configuration
                    var panel = Field<ConfigPanel>(Field<MainConfigPanel>(agent, "mainConfigPanel"), "_currentConfigPanel");
                    Field<ComboBox>(panel, "ParityComboBox").SelectedValue = Parity.Even;
                    var interval = Field<TimeIntervalTextBox>(panel, "SynchIntervalTimeIntervalTextBox");
                    interval.Text = "00:00:45/000";
                    interval.DataBindings["Text"].WriteValue();
                    Field<ComboBox>(panel, "BaudrateComboBox").SelectedItem = 19200;
                    var port = Field<ComboBox>(panel, "ComPortComboBox");
                    // The port list is replaced with fixed names, so selecting COM7 does not
                    // depend on the ports the machine has.
                    port.DataSource = new[] { "COM4", "COM7" };
                    port.SelectedItem = "COM7";
                    // ValidateChildren commits the combo box bindings to the configuration, as
                    // leaving each field would.
                    panel.ValidateChildren();
                    // Nodes are still in the order they were added, so index 2 is the БКВ.
                    var bkv = (BkvConfiguration)Nodes(agent)[2].GetType().GetProperty("Configuration").GetValue(Nodes(agent)[2]);
                    Assert.Equal(Parity.Even, bkv.ComParity);
                    Assert.Equal(TimeSpan.FromSeconds(45), bkv.Interval);
                    Assert.Equal(19200, bkv.ComBaudrate);
                    Assert.Equal("COM7", bkv.ComPort);
                    ((BradaliaConfigNode)Nodes(agent)[1]).Configuration.Address = 7;
                    // The settings are saved, and this agent is silenced before a second agent
                    // loads the same file.
                    Call(agent, "SaveConfigurations");
                    StopAgent(agent);

                    agent = StartAgent();
                    ConfigNode[] nodes = Nodes(agent);
                    // After reloading, the БКВ comes first, so the order differs from the order of
                    // adding. The ЭНКС given address 7, the second one added, is now nodes[2].
                    Assert.Equal(new[] { "БКВ", "ЭНКС", "ЭНКС" }, nodes.Select(n => n.Name).ToArray());
                    bkv = (BkvConfiguration)nodes[0].GetType().GetProperty("Configuration").GetValue(nodes[0]);
                    Assert.Equal(Parity.Even, bkv.ComParity);
                    Assert.Equal(TimeSpan.FromSeconds(45), bkv.Interval);
                    Assert.Equal("COM7", bkv.ComPort);
                    Assert.Equal(7, ((BradaliaConfigNode)nodes[2]).Configuration.Address);
                    StopAgent(agent);

                    // The service reads the same file: two ЭНКС configurations and a single БКВ
                    // with the 45 s interval.
                    var service = new SyncTimeBradaliaClass();
                    Assert.True(ServiceTests.InitSettings(service));
                    var config = Field<SynchTimeConfiguration>(service, "config");
                    Assert.Equal(2, config.BradaliaConfigurations.Length);
                    Assert.Equal(TimeSpan.FromSeconds(45), Assert.Single(config.BkvConfigurations).Interval);
                }
                finally
                {
                    // Deleted in finally, so a failed assertion leaves no settings behind for
                    // other runs in the program folder.
                    File.Delete("SynchTimeConfig.json");
                }
            });
        }

        [Fact]
        public void SavingAnEmptyTreeLeavesNoDevice()
        {
            Ui.Run(() =>
            {
                // The temp folder keeps this test's file apart from the one in the program folder.
                Environment.CurrentDirectory = Path.GetTempPath();
                File.Delete("SynchTimeConfig.json");
                SyncTimeBRADALIA_Agent.SyncTimeBRADALIAAgent agent = StartAgent();
                Call(agent, "AddNewBkv");
                Call(agent, "SaveConfigurations");
                // The file holding a single БКВ is kept for the last step, which edits it.
                string oneBkv = File.ReadAllText("SynchTimeConfig.json");
                var tree = Field<TreeView>(Field<MainConfigPanel>(agent, "mainConfigPanel"), "treeView");
                tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1];
                // Selecting and removing the first node repeatedly empties the tree one device at
                // a time.
                while (tree.Nodes.Count > 0)
                {
                    tree.SelectedNode = tree.Nodes[0];
                    Call(agent, "RemoveDevice");
                }
                Call(agent, "SaveConfigurations");
                StopAgent(agent);
                // Once the tree is empty, the second save must no longer hold the БКВ's port.
                Assert.DoesNotContain("COM4", File.ReadAllText("SynchTimeConfig.json"));

                agent = StartAgent();
                Assert.Empty(Nodes(agent));
                StopAgent(agent);

                // a file that leaves out a device list loads with that list empty
                File.WriteAllText("SynchTimeConfig.json", oneBkv.Replace("\"BradaliaConfigurations\":[],", ""));
                // Checks that Replace really removed the empty ЭНКС list, so the load meets a file
                // without that list.
                Assert.DoesNotContain("Bradalia", File.ReadAllText("SynchTimeConfig.json"));
                agent = StartAgent();
                Assert.Equal("БКВ", Assert.Single(Nodes(agent)).Name);
                StopAgent(agent);
                File.Delete("SynchTimeConfig.json");
            });
        }
    }
}
