using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using SyncTimeBRADALIA_Agent;
using SyncTimeDevices;
using Xunit;

namespace SyncTime.Tests
{
    /// <summary>
    /// The SyncTimeBRADALIA service: the licence check, activation, its program under the
    /// service-manager stand-in, and the settings step that follows the check.
    /// </summary>
    public class ServiceTests
    {
        public static bool InitSettings(SyncTimeBradaliaClass service)
        {
            return (bool)typeof(SyncTimeBradaliaClass).GetMethod("InitSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
        }

        private static string StartupFile(string name)
        {
            return Path.Combine(Application.StartupPath, name);
        }

        [Fact]
        public void LicenceRefusesEmptyAndWrongSerialAndActivationWritesTheCode()
        {
            Ui.Run(() =>
            {
                string serial = StartupFile("Serial.txt");
                try
                {
                    File.WriteAllText(serial, "");
                    Assert.False(SystemInfo.GetSecurityInfo());

                    Environment.CurrentDirectory = Application.StartupPath;
                    string code = SystemInfo.GetActivationKey(SystemInfo.GetId());
                    Assert.Equal(code, SystemInfo.GetActivationKey(SystemInfo.GetId()));
                    var form = new ActivationForm("Служба не активирована!", code);
                    form.Show();
                    Assert.Equal(code, AgentTests.Field<TextBox>(form, "ActivationTextBox").Text);
                    AgentTests.Field<TextBox>(form, "AuthorizationTextBox").Text = "1234-5678";
                    AgentTests.Field<Button>(form, "ActivationButton").PerformClick();
                    Assert.True(form.IsDisposed);
                    Assert.Equal("1234-5678", File.ReadAllLines(serial)[0]);
                    Assert.False(SystemInfo.GetSecurityInfo());
                }
                finally
                {
                    File.Delete(serial);
                }
            });
        }

        [Fact]
        public void ServiceStartsAndStopsUnderTheServiceManagerStandIn()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string log = Path.Combine(folder, "log.txt");
            File.Delete(log);
            ServiceController service = ServiceController.GetServices().Single(s => s.ServiceName == "SyncTimeBRADALIA");
            Assert.Equal(ServiceControllerStatus.Stopped, service.Status);
            service.Start();
            try
            {
                Assert.True(Wait.For(() => File.Exists(log) && File.ReadAllText(log).Contains("Функционал ограничен"), 15000));
                Assert.Equal(ServiceControllerStatus.Running, service.Status);
                string[] lines = File.ReadAllLines(log);
                Assert.StartsWith("<NOTFY|", lines[0]);
                Assert.EndsWith("|Запуск службы...>", lines[0]);
                Assert.StartsWith("<ERROR|", lines[1]);
                Assert.EndsWith("|Служба запущена! Функционал ограничен!>", lines[1]);
            }
            finally
            {
                service.Stop();
            }
            Assert.True(Wait.For(() => service.Status == ServiceControllerStatus.Stopped, 10000));
            Assert.True(Wait.For(() => File.ReadAllText(log).Contains("|Служба остановлена>"), 5000));
            Assert.Contains("|Остановка службы...>", File.ReadAllText(log));
        }

        [Fact]
        public void SettingsStepStopsTheServiceOnAMissingOrBrokenFile()
        {
            string config = StartupFile("SynchTimeConfig.json");
            string log = StartupFile("log.txt");
            File.Delete(config);
            var service = new SyncTimeBradaliaClass();
            int stops = 0;
            service.StopService += (o, e) => stops++;
            try
            {
                // the log step comes first, and the licence refuses on this machine
                Assert.False((bool)typeof(SyncTimeBradaliaClass).GetMethod("InitLog", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null));
                Assert.False(InitSettings(service));
                File.WriteAllText(config, "{ broken");
                Assert.False(InitSettings(service));
                Assert.Equal(2, stops);
                string text = File.ReadAllText(log);
                Assert.Contains("|Служба запущена! Функционал ограничен!>", text);
                Assert.Contains("|Файл настроек SynchTimeConfig.json не найден>", text);
                Assert.Contains("|Файл настроек SynchTimeConfig.json не корректен>", text);
            }
            finally
            {
                File.Delete(config);
                File.Delete(log);
                File.Delete(StartupFile("Serial.txt"));
            }
        }
    }
}
