using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Licensing;

using Newtonsoft.Json.Linq;

using Xunit;

namespace Raizer2.Service.Tests
{
    /// <summary>The service tool connected to the device stand-in that the test command starts (stubs/device).</summary>
    sealed class Connected : IDisposable
    {
        /// <summary>
        /// Set DEVICE_PORT to point the tests at another serial port.
        /// </summary>
        public static readonly string Port = Environment.GetEnvironmentVariable("DEVICE_PORT") ?? "/dev/ttyUSB0";
        public readonly ServiceTool Tool = new ServiceTool().Opened();

        public Connected()
        {
            Tool.Find<ComboBox>("ports").SelectedItem = Port;
            Tool.Find<Button>("connectDisconnect").PerformClick();
            // A non-empty SERVICE_CALL_OFF shows that the static data has been answered, not only
            // the version.
            Assert.True(Until(() => Text("version") == "Version 2.1.0" && Text("SERVICE_CALL_OFF") != ""), "no answer from the device at " + Port);
        }

        public T Find<T>(string name) where T : Control => Tool.Find<T>(name);
        public string Text(string name) => Find<Control>(name).Text;
        /// <summary>
        /// This reads the private field "port" by reflection, so renaming that field breaks every
        /// serial test.
        /// </summary>
        public SerialPort SerialPort => (SerialPort)typeof(ServiceTool).GetField("port", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tool);

        /// <summary>
        /// Pumps messages until the condition holds, raising the port's DataReceived as the Windows
        /// driver does: Mono's SerialPort never raises it.
        /// </summary>
        public bool Until(Func<bool> condition, int seconds = 10) => Support.Until(condition, seconds, () => Tool.Call("DataReceived", null, null));

        public void Dispose() => Tool.Close();
    }

    public class SerialTests
    {
        public SerialTests() => Support.RestartLicenses();

        /// <summary>Tells from the trace when a poll is under way.</summary>
        sealed class PollTrace : TraceListener
        {
            /// <summary>
            /// Written on whichever thread writes the trace, and read on the test thread.
            /// </summary>
            public volatile bool Polling;
            public override void Write(string message) { }
            /// <summary>
            /// Turns on at a line ending " - sending" and stays on until a line ending " - sent".
            /// Other lines leave it as it is.
            /// </summary>
            public override void WriteLine(string message) => Polling = message.EndsWith(" - sending") || (Polling && !message.EndsWith(" - sent"));
        }

        [Fact]
        public void ConnectOpensTheChosenPortAt115200AndDisconnectDuringAPollClosesItAndPollingGoesOnAfterReconnecting()
        {
            var trace = new PollTrace();
            Debug.Listeners.Add(trace);
            using (var device = new Connected())
            {
                var port = device.SerialPort;
                // The port must be open at 115200 baud, with 8 data bits, no parity and one stop
                // bit.
                Assert.Equal((115200, Parity.None, 8, StopBits.One, true), (port.BaudRate, port.Parity, port.DataBits, port.StopBits, port.IsOpen));
                Assert.True(device.Find<Button>("downloadLog").Enabled);
                Assert.Equal("Connected", device.Text("status"));

                Assert.True(device.Until(() => trace.Polling));
                // The Windows driver reads lines on a thread of its own, and Close waits for it: it must not wait for the window.
                Assert.True(SpinWait.SpinUntil(() => port.BytesToRead > 0, 2000));
                var reader = new Thread(() => device.Tool.Call("DataReceived", null, null));
                reader.Start();
                // This gives the reader time to get into the read before Disconnect is clicked.
                Thread.Sleep(200);
                device.Find<Button>("connectDisconnect").PerformClick();
                Assert.True(reader.Join(3000), "the line reader waits for the window");
                Assert.False(port.IsOpen);
                Assert.False(device.Find<Button>("downloadLog").Enabled);
                Assert.Equal("Connect", device.Text("connectDisconnect"));

                // Connect a second later, once the poll has met the closed port; only the poll asks for the INA readings.
                Thread.Sleep(1000);
                // Cleared so that only a fresh INA reading can fill it again.
                device.Find<Label>("ina1").Text = "";
                device.Find<Button>("connectDisconnect").PerformClick();
                Assert.True(device.Until(() => device.Text("ina1") != "", 4));
                Assert.Equal("Connected", device.Text("status"));
            }
            Debug.Listeners.Remove(trace);
        }

        [Fact]
        public void APortThatCannotBeOpenedSaysSo()
        {
            using (var tool = new ServiceTool().Opened())
            using (var dialogs = new Dialogs())
            {
                var ports = tool.Find<ComboBox>("ports");
                Assert.Contains(Connected.Port, ports.Items.Cast<string>());
                // Add returns the new item's index, so the unopenable port becomes the selection.
                ports.SelectedIndex = ports.Items.Add("/dev/ttyUSB-missing");
                tool.Find<Button>("connectDisconnect").PerformClick();

                Assert.Equal(new[] { ": Could not connect to /dev/ttyUSB-missing." }, dialogs.Messages);
                Assert.Equal("Connect", tool.Find<Button>("connectDisconnect").Text);
                // A failed connect must leave the port list usable.
                Assert.True(ports.Enabled);
            }
        }

        [Fact]
        public void EachLineTheDeviceSendsUpdatesItsLabelAndTheClockIsPolled()
        {
            var expected = new Dictionary<string, string>
            {
                ["version"] = "Version 2.1.0", ["temperature"] = "Temperature 24°", ["isCharging"] = "Charging on",
                ["chargeVoltage"] = "Charge Voltage 12600mV", ["chargeCurrent"] = "Charge Current 480mA", ["BAT_CAP_UAH"] = "75%",
                ["CHG_ATTACH"] = "12", ["CHG_FULL"] = "9", ["TOP_SW_CNT"] = "431", ["BOTTOM_SW_CNT"] = "428", ["OVERLOAD_UP"] = "2",
                ["OVERLOAD_DOWN"] = "0", ["BOOT_CNT"] = "57", ["KEY_PWR"] = "✔", ["ENDSTOP_UP"] = "✘", ["LEG_6"] = "✘", ["REMOTE"] = "✘",
                ["ina1"] = "Ina1 24950mV, 310mA", ["ina2"] = "Ina2 24930mV, 0mA", ["adc1"] = "Adc1 1650.4mV", ["adc16"] = "Adc16 760.2mV",
                ["VBAT"] = "3.012V", ["uid"] = "Uid: 0047003A3436510E37363838",
            };
            using (var device = new Connected())
            {
                // The message is built after Until returns, so on failure it lists the labels that
                // still differ and what they show.
                Assert.True(device.Until(() => expected.All(e => device.Text(e.Key) == e.Value)),
                    string.Join(", ", expected.Where(e => device.Text(e.Key) != e.Value).Select(e => $"{e.Key}: {device.Text(e.Key)}")));
                Assert.Matches(@"^\d\d/\d\d/\d{4}$", device.Text("SERVICE_TIME"));
                // For these only the form, a whole number, is checked.
                Assert.All(new[] { "BAT_MAX_CAP_UAH", "LIMIT_UP_MA", "LOG_MASK_FILE", "SERVICE_CALL_CNT" }, box => Assert.Matches(@"^\d+$", device.Text(box)));

                var rtc = device.Text("rtc");
                Assert.Matches(@"^RTC \d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", rtc);
                // The clock label must change within 4 seconds, which happens only if the clock
                // keeps being asked for.
                Assert.True(device.Until(() => device.Text("rtc") != rtc, 4));
            }
        }

        [Fact]
        public void ProcessParsesValuesAndColoursInputsAndTheBackupBattery()
        {
            using (var tool = new ServiceTool().Opened())
            {
                // Lines go in as they come off the port, ending in a carriage return.
                string Shown(string line, string label) { tool.Call("Process", line + "\r"); return tool.Find<Label>(label).Text; }
                Color Colour(string label) => tool.Find<Label>(label).ForeColor;
                var green = Color.FromArgb(0x00, 0xB0, 0x85).ToArgb();
                var red = Color.FromArgb(0xE5, 0x0E, 0x63).ToArgb();

                // Millivolts are shown as volts with trailing zeros dropped. Below 2900 the label
                // turns red, and at 2900 it is black.
                Assert.Equal("2.899V", Shown("VBAT: 2899", "VBAT"));
                Assert.Equal(red, Colour("VBAT").ToArgb());
                Assert.Equal("2.9V", Shown("VBAT: 2900", "VBAT"));
                Assert.Equal(Color.Black.ToArgb(), Colour("VBAT").ToArgb());
                // 1 shows a green tick, and 0 a red cross.
                Assert.Equal("✔", Shown("LEG_3: 1", "LEG_3"));
                Assert.Equal(green, Colour("LEG_3").ToArgb());
                Assert.Equal("✘", Shown("LEG_3: 0", "LEG_3"));
                Assert.Equal(red, Colour("LEG_3").ToArgb());
                // 2500000 showing as 50% means the percentage is taken of 5000000 here.
                Assert.Equal("50%", Shown("BAT_CAP_UAH: <2500000>", "BAT_CAP_UAH"));
                // The number is taken as Unix seconds and shown as day/month/year.
                Assert.Equal("13/01/2028", Shown("SERVICE_TIME: <1831377600>", "SERVICE_TIME"));
                // The channel number in angle brackets picks the label, so channel 16 goes to
                // adc16.
                Assert.Equal("Adc16 12.5mV", Shown("ADC Ch<16>: 12.5 mV", "adc16"));
                // This gives the charge voltage label a value, so the next line can be seen
                // clearing it.
                Shown("Charge Voltage: <12000>", "chargeVoltage");
                Assert.Equal("Charging off", Shown("Charging: <OFF>", "isCharging"));
                // Charging off empties the charge voltage label.
                Assert.Equal("", tool.Find<Label>("chargeVoltage").Text);
            }
        }

        [Fact]
        public void SilenceShowsDisconnectedAndLinesComingAgainAskForTheStaticDataAndShowConnected()
        {
            using (var device = new Connected())
            {
                // Lines stay unread: to the tool, the device is silent.
                Assert.True(Support.Until(() => device.Text("status") == "Disconnected", 8));
                // Cleared so that its return proves the static data was asked for again.
                device.Find<Label>("version").Text = "";

                Assert.True(device.Until(() => device.Text("status") == "Connected" && device.Text("version") == "Version 2.1.0"));
            }
        }

        [Fact]
        public void DownloadLogSavesTheDevicesLogWithReadableDatesAndTimes()
        {
            // A unique file name keeps runs from reading each other's downloads.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            using (var device = new Connected())
            {
                var downloadLog = device.Find<Button>("downloadLog");
                // The handler answers the save dialog with this path.
                using (var dialogs = new Dialogs(dialog => Support.ChooseFile(dialog, path)))
                {
                    downloadLog.PerformClick();
                    Assert.Empty(dialogs.Messages);
                }

                // The file is written, and the button enabled again, once the download has
                // finished.
                Assert.True(device.Until(() => File.Exists(path) && downloadLog.Enabled));
                Assert.Equal(259, device.Find<ProgressBar>("progress").Maximum);
                Assert.Equal(new[]
                {
                    "01-01-2026 00:00:00 [INFO] <main>: Boot, firmware 2.1.0",
                    "01-01-2026 00:00:01 [INFO] <charger>: Charger attached",
                    "01-01-2026 15:06:00 [WARN] <motor>: Overload going up",
                    "02-01-2026 00:00:00 [INFO] <main>: Boot, firmware 2.1.0",
                    "02-01-2026 00:02:03 [ERROR] <battery>: Backup battery low",
                }, File.ReadAllLines(path));
                File.Delete(path);
            }
        }

        [Fact]
        public void ResetSendsTheServiceDateThirteenMonthsOnAndTheClock()
        {
            using (var device = new Connected())
            {
                // The cast passes the array as one argument. A string[] given where object[]
                // arguments are expected would be taken as the whole argument list.
                device.Tool.Call("Send", (object)new[] { "clock 2020-01-01T00:00:00Z" });
                // Setting the clock far back makes the reset's own clock setting visible.
                Assert.True(device.Until(() => device.Text("rtc").StartsWith("RTC 2020-01-01")));

                device.Find<Button>("resetDaysTilService").PerformClick();
                // The service date is 13 months on from the local date, day first.
                var date = DateTime.Now.AddMonths(13).ToString("dd/MM/yyyy");
                Assert.Equal(date, device.Text("SERVICE_TIME"));
                // The reset also sets the device clock to the current UTC date.
                Assert.True(device.Until(() => device.Text("rtc").StartsWith("RTC " + DateTime.UtcNow.ToString("yyyy-MM-dd"))));

                // Cleared and asked for again, so the date must come back from the device and not
                // from the tool's own label.
                device.Find<Label>("SERVICE_TIME").Text = "";
                device.Tool.Call("SendStaticDataCommand");
                Assert.True(device.Until(() => device.Text("SERVICE_TIME") == date));
            }
        }

        [Fact]
        public void TheServiceCheckboxesSetAndSaveTheConfigAndReadItBack()
        {
            using (var device = new Connected())
            {
                // SERVICE_CALL_CNT reads 0 while this box is checked and 30 once it is cleared.
                var onlyOnPowerOn = device.Find<CheckBox>("SERVICE_CALL_CNT_on_off");
                var serviceCallOff = device.Find<CheckBox>("SERVICE_CALL_OFF_on_off");

                onlyOnPowerOn.Checked = true;
                // The box is disabled while the change is sent, so Enabled again means the device
                // answered.
                Assert.True(device.Until(() => device.Text("SERVICE_CALL_CNT") == "0" && onlyOnPowerOn.Enabled));
                onlyOnPowerOn.Checked = false;
                Assert.True(device.Until(() => device.Text("SERVICE_CALL_CNT") == "30" && onlyOnPowerOn.Enabled));

                serviceCallOff.Checked = true;
                // Turning SERVICE_CALL_OFF on disables the other box.
                Assert.True(device.Until(() => device.Text("SERVICE_CALL_OFF") == "1" && serviceCallOff.Enabled && !onlyOnPowerOn.Enabled));
                serviceCallOff.Checked = false;
                Assert.True(device.Until(() => device.Text("SERVICE_CALL_OFF") == "0" && serviceCallOff.Enabled));
            }
        }

        [Fact]
        public void SaveChangesSetsEveryNumberBoxAndIsOffWhileOneIsNotAWholeNumberInBounds()
        {
            // The Advanced feature makes the second tab and its boxes exist.
            Support.Licensed(Feature.Advanced);
            using (var device = new Connected())
            {
                device.Find<TabControl>("tabs").SelectedIndex = 1;
                var save = device.Find<Button>("saveConfig");
                var batMin = device.Find<NumberBox>("BAT_MIN_MV");
                // 9999 and 14001 fall outside the bounds, 12x is not a whole number, and an empty
                // box counts as invalid too.
                foreach (var outOfBounds in new[] { "9999", "14001", "12x", "" })
                {
                    batMin.Text = outOfBounds;
                    Assert.False(save.Enabled, outOfBounds);
                }
                // 14000 is the top of the bounds and is still accepted.
                batMin.Text = "14000";
                device.Find<NumberBox>("AUTO_OFF_TIME_S").Text = "1234";
                Assert.True(save.Enabled);

                using (var dialogs = new Dialogs())
                {
                    save.PerformClick();
                    Assert.Equal(new[] { ": Config saved." }, dialogs.Messages);
                }
                // Emptied and asked for again, so the values must come back from the device.
                batMin.Text = "";
                device.Tool.Call("SendStaticDataCommand");
                Assert.True(device.Until(() => batMin.Text == "14000" && device.Text("AUTO_OFF_TIME_S") == "1234"));
            }
        }

        [Fact]
        public void SetDefaultsSendsEveryDefaultSavesAndResetsTheInspectionDate()
        {
            Support.Licensed(Feature.Advanced);
            // Read from the working directory. Each property name is a label, and its value is
            // what that label must show.
            var defaults = JObject.Parse(File.ReadAllText("Default.json")).Properties().ToList();
            using (var device = new Connected())
            {
                device.Find<TabControl>("tabs").SelectedIndex = 1;
                device.Find<Button>("setDefaults").PerformClick();

                // Setting defaults also resets the inspection date to 13 months from the local
                // date.
                Assert.Equal(DateTime.Now.AddMonths(13).ToString("dd/MM/yyyy"), device.Text("SERVICE_TIME"));
                Assert.True(device.Until(() => defaults.All(d => device.Text(d.Name) == d.Value.ToString())));
            }
        }
    }
}
