/*
 * A Windows Forms service window that talks to a device over a serial line in text commands and
 * shows its replies. Main runs a licence check before the window opens. The constructor sets up
 * two timers: one polls live readings every half second, and the other watches the time of the
 * last received line to show Connected or Disconnected. Incoming bytes arrive on the serial port's
 * event thread, are split into lines in DataReceived and routed by prefix in Process, and control
 * updates are passed through OnUIThread. The same port is used to download the device log to a
 * file, write configuration values, and hand the port over to an external flash loader after
 * sending "update". Firmware files can also be fetched over FTP into a chosen folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using Licensing;

using Newtonsoft.Json.Linq;

using static Raizer2.Service.DateTimeExtensions;
using static Raizer2.Service.ControlExtensions;

using Timer = System.Timers.Timer;

namespace Raizer2.Service
{
    /// <summary>
    /// Main window; holds the open serial port, the log download counters and the two polling
    /// timers shared by all handlers below.
    /// </summary>
    public class ServiceTool : Form
    {
        /// <summary>
        /// Colour for an input that reads "1" in OnOrOff.
        /// </summary>
        static readonly Color pantone3405pc = Color.FromArgb(0xFF, 0x00, 0xB0, 0x85);
        /// <summary>
        /// Colour for an input that does not read "1", and for a backup battery voltage below 2900
        /// in Process.
        /// </summary>
        static readonly Color pantone206pc = Color.FromArgb(0xFF, 0xE5, 0x0E, 0x63);

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for dialogs and the
        /// clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Without the upgrade feature the licence dialog is shown first, so the user can enter
            // a licence before the tool starts.
            if (!Licenses.EnabledFeatures.ContainsKey(Feature.SoftwareUpgrades)) new Licenses().ShowDialog();
            // The feature is checked again because the dialog may have enabled it; if it still is
            // missing, Main returns and the process ends without a window.
            if (Licenses.EnabledFeatures.ContainsKey(Feature.SoftwareUpgrades)) Application.Run(new ServiceTool());
        }

        /// <summary>
        /// Shows the advanced tab at index 1, right after the overview, only while that feature is
        /// licensed, and removes it otherwise. The IndexOf checks keep repeated calls from
        /// inserting the tab twice or removing it when it is absent.
        /// </summary>
        private void EnableLicensedFeatures()
        {
            if (Licenses.EnabledFeatures.ContainsKey(Feature.Advanced) && tabs.TabPages.IndexOf(advanced) == -1) tabs.TabPages.Insert(1, advanced);
            else if (!Licenses.EnabledFeatures.ContainsKey(Feature.Advanced) && tabs.TabPages.IndexOf(advanced) != -1) tabs.TabPages.Remove(advanced);
        }

        /// <summary>
        /// Matches streamed log lines such as "123.45 [INFO] &lt;main&gt;:", meaning
        /// seconds.fraction, a bracketed word, then an angle-bracketed word and a colon.
        /// </summary>
        Regex logPattern = new Regex(@"\d+\.\d+ \[[a-zA-Z]+\] <[a-zA-Z]+>:", RegexOptions.Compiled);
        /// <summary>
        /// logSize is the total byte count summed from "RLOG" replies. logBytesRead counts the
        /// bytes of log lines received so far; the two are equal when a download completes.
        /// </summary>
        int logSize, logBytesRead;
        /// <summary>
        /// Target file for the current log download, set in SaveLog.
        /// </summary>
        string logPath;
        /// <summary>
        /// Collects reformatted log lines until the whole log has arrived, then it is written out
        /// and cleared.
        /// </summary>
        StringBuilder log = new StringBuilder();
        /// <summary>
        /// Null while disconnected; ConnectOrDisconnect decides whether to open or close by testing
        /// this field.
        /// </summary>
        SerialPort port;
        /// <summary>
        /// Refreshed on every received line; activityTracker compares it with the current time to
        /// detect a silent device.
        /// </summary>
        DateTime lastCommunicationTimeStamp;
        /// <summary>
        /// System.Timers timers raise Elapsed on pool threads, so their handlers must not touch
        /// controls directly.
        /// </summary>
        System.Timers.Timer refresher = new Timer();
        System.Timers.Timer activityTracker = new Timer();
        /// <summary>
        /// Left null here; Dispose only disposes it when set.
        /// </summary>
        IContainer components = null;

        public ServiceTool()
        {
            {
                // Must run first, since every following line touches designer controls.
                InitializeComponent();
                Text += " Version " + Version();
                //For logging to file. 
                // The listener is not kept referenced, but Trace keeps a reference to it. 
                Debug.Listeners.Add(new DelimitedListTraceListener($"debug {DateTime.Now.ToInvariantCultureString("dd-MM-yyyy HH-mm")}.txt"));
                // Flushing on each write keeps the debug file complete even if the process stops
                // abruptly.
                Debug.AutoFlush = true;


                status.Text = "";
                progress.Visible = false;
                RefreshPorts();
                // Guard captured by the refresher closure. Send pauses 100 ms per command, so the
                // seven commands take about 700 ms, which is longer than the 500 ms interval. A
                // tick that arrives while a send is still running is skipped.
                bool isSending = false;
                refresher.Interval = 500;
                refresher.Elapsed += (sender, e) => 
                {
                    if (!isSending)
                    {
                        isSending = true;
                        try
                        {
                            Debug.WriteLine($"{DateTime.Now} - sending");
                            Send
                            (
                                "clock",
                                "adc temp",
                                "charger",
                                "input read",
                                "ina read",
                                "adc read 1",
                                "adc read 16"
                            );
                            Debug.WriteLine($"{DateTime.Now} - sent");
                        }
                        finally
                        {
                            // Cleared in finally so an exception from Send, for example with the
                            // port already closed, does not block later ticks.
                            isSending = false;
                        }
                    }
                };

                
                // Checked once a second. It is enabled together with the refresher in UIEnabled
                // and on its own during a log download.
                activityTracker.Interval = 1000;

                activityTracker.Elapsed += (sender, e) =>
                {
                    // A gap of more than 4 s since the last line shows Disconnected. When lines
                    // flow again and the label says something else, the static data is requested
                    // again before the label is set back to Connected.
                    if (DateTime.Now - lastCommunicationTimeStamp > TimeSpan.FromSeconds(4)) { Debug.WriteLine($"{DateTime.Now} - Waiting for response."); OnUIThread(() => status.Text = "Disconnected"); }
                    else if (status.Text != "Connected")
                    {
                        SendStaticDataCommand();
                        OnUIThread(() => status.Text = "Connected");
                    }
                };
            }
            // The firmware folder defaults to the user's Personal (Documents) folder.
            firmwareDirectory.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Picks the newest .hex file in that folder without showing a message.
            SelectNewestFirmware(false);


            EnableLicensedFeatures();
        }

        /// <summary>
        /// Fills the port list once. The connect button is disabled when no port exists, because
        /// ConnectOrDisconnect reads the selected item.
        /// </summary>
        private void RefreshPorts()
        {
            ports.Items.Clear();
            ports.Items.AddRange(SerialPort.GetPortNames());
            if (ports.Items.Count != 0)
            {
                connectDisconnect.Enabled = true;
                ports.SelectedIndex = 0;
            }
            else connectDisconnect.Enabled = false;
        }

        /// <summary>
        /// Starts a log download. The reply lines are handled in Process, which finishes the file
        /// and re-enables the UI.
        /// </summary>
        private void SaveLog(object sender, EventArgs e)
        {
            var sfd = new SaveFileDialog();
            sfd.Filter = "Text File | *.txt";
            sfd.FileName = $"Raizer II Log {DateTime.Now.ToInvariantCultureString("dd-MM-yyyy HH-mm")}.txt";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // UIEnabled(false) stops the refresher so poll replies don't mix with log lines.
                // The activity tracker is then restarted so a lost connection still shows during
                // the download.
                UIEnabled(false);
                activityTracker.Enabled = true;
                status.Text = "Reading";
                progress.Visible = true;
                progress.Value = 0;
                // Counters are reset here because Process accepts log lines only while logSize is
                // greater than logBytesRead.
                logSize = 0;
                logBytesRead = 0;
                logPath = sfd.FileName;
                // The listing answers with "RLOG" lines whose sizes are summed into logSize. It is
                // sent before the history command, so the total is known before log lines arrive.
                Send("ls LT/LOG");
                Send("log appender hist all");
            }
        }

        private void Flash(object sender, EventArgs e)
        {
            #region Validation

            if (string.IsNullOrWhiteSpace(pathToFirmware.Text))
            {
                MessageBox.Show($"Please select the firmware to flash the Raizer with.", $"No firmware selected.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // pathToFirmware holds either a bare file name (from SelectNewestFirmware) or a full
            // path (from SelectFirmware). Path.Combine returns a rooted second argument unchanged,
            // so both forms work.
            var flashFilePath = Path.Combine(firmwareDirectory.Text, pathToFirmware.Text);
            if (!File.Exists(flashFilePath))
            {
                MessageBox.Show($"Firmware not found.", $"Could not find {flashFilePath}", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            #endregion

            // Stops both timers so no further poll commands are queued while the port is handed
            // over.
            UIEnabled(false);
            Debug.WriteLine("Writing remaining commands");
            while (port.BytesToWrite != 0) Thread.Sleep(50);

            Debug.WriteLine("Reading remaining data");
            while (port.BytesToRead != 0) port.ReadExisting();
            // The flash loader takes a port number, not a name; for example "COM7" becomes "7".
            var portNumber = Regex.Match(port.PortName, @"\d+").Value;

            Send("update");

            // The port is closed and nulled so the external loader can open it, and so the later
            // ConnectOrDisconnect call reopens it.
            port.Close();
            port = null;
            Dictionary<string, string> files = null;
            try
            {
                var assembly = Assembly.GetEntryAssembly();
                // Maps each embedded .dll, .exe or .STmap resource to a temp file. The namespace
                // prefix is stripped from the name, and map files go into a Map subfolder; for
                // example "<prefix>.Maps.A.STmap" becomes "<temp>\Map\A.STmap".
                files = assembly
                    .GetManifestResourceNames()
                    .Where(n => n.EndsWith(".dll") || n.EndsWith(".exe") || n.EndsWith(".STmap"))
                    .ToDictionary
                    (
                        r => r,
                        r => Path.Combine(Path.GetTempPath(), r.EndsWith(".STmap") ? "Map" : "", r.Substring((r.EndsWith(".STmap") ? "Raizer2.Service.Flashing.Maps." : "Raizer2.Service.Flashing.").Length))
                    );

                foreach (var (sourceName, file) in files)
                {
                    var dir = Path.GetDirectoryName(file);
                    // Creates the Map subfolder when needed before writing into it.
                    if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                    using (var s = assembly.GetManifestResourceStream(sourceName))
                    using (var stream = File.Create(file))
                    {
                        s.CopyTo(stream);
                    }
                }

                using (var p = new Process())
                {
                    // The loader is given the extracted port number, 115200 baud, a 10000 timeout,
                    // the device map, the firmware file and the start address. It runs from the
                    // temp folder so it finds the files extracted beside it.
                    p.StartInfo = new ProcessStartInfo("STMFlashLoader.exe", $@"-c --pn {portNumber} --br 115200 --to 10000 -i STM32F3_03_02_512K -e --all -d --fn ""{flashFilePath}"" --v -r --a 08000000");
                    p.StartInfo.WorkingDirectory = Path.GetTempPath();
                    var started = p.Start();
                    if (!started) MessageBox.Show("Could not start STMFlashLoader.exe");
                    else
                    {
                        // Blocks the UI thread until flashing ends; an exit code of 0 is reported
                        // as success.
                        p.WaitForExit();
                        if (p.ExitCode == 0) MessageBox.Show("Flashed successfully");
                        else MessageBox.Show("Flashing failed");
                    }
                }
            }
            catch (Win32Exception)
            {
                MessageBox.Show("Could not find STMFlashLoader.exe");
            }
            finally
            {
                // The extracted files are removed even after a failure. The port is then reopened,
                // and the UI is re-enabled.
                if (files != null)
                    foreach (var file in files.Values)
                    {
                        if (File.Exists(file)) File.Delete(file);
                    }
                ConnectOrDisconnect(null, null);
                UIEnabled(true);
            }
        }

        /// <summary>
        /// Sets the next service date to 13 months from now and sends it as a UTC ISO 8601 value.
        /// It also sets the device clock to the current UTC time, and the label shows the local
        /// date.
        /// </summary>
        private void SetDaysTilService(object sender, EventArgs e)
        {
            var date = DateTime.Now.AddMonths(13);
            Send($"service {date.ToUniversalTime().ToInvariantCultureString("yyyy-MM-ddTHH:mm:ssZ")}");
            Send($"clock {DateTime.UtcNow.ToInvariantCultureString("yyyy-MM-ddTHH:mm:ssZ")}");
            SERVICE_TIME.Text = date.ToInvariantCultureString("dd/MM/yyyy");
        }

        /// <summary>
        /// Toggles the connection based on whether port is null. The button is disabled during the
        /// switch so a second click can't start another toggle midway.
        /// </summary>
        private void ConnectOrDisconnect(object sender, EventArgs e)
        {
            connectDisconnect.Enabled = false;
            if (port == null)
            {
                ports.Enabled = false;
                try
                {
                    // Opens the port at 115200 baud, 8 data bits, no parity, one stop bit and no
                    // handshake.
                    port = new SerialPort(ports.SelectedItem.ToString(), 115200, Parity.None, 8, StopBits.One);
                    port.Handshake = Handshake.None;
                    // A 100 ms write timeout makes a blocked write throw TimeoutException, which
                    // Send turns into false.
                    port.WriteTimeout = 100;
                    port.DataReceived += DataReceived;
                    port.Open();
                    // Resets the timestamp so the activity tracker does not report Disconnected on
                    // its first tick.
                    lastCommunicationTimeStamp = DateTime.Now;
                    UIEnabled(true);
                    connectDisconnect.Text = "Disconnect";
                    status.Text = "Connected";
                    status.Visible = true;
                    SendStaticDataCommand();
                }
                catch (IOException ex)
                {
                    Debug.WriteLine(ex.Message);
                    ConnectOrDisconnect(null, null);
                    MessageBox.Show($"Could not connect to {ports.SelectedItem}.");
                }
                catch (UnauthorizedAccessException ex)
                {
                    Debug.WriteLine(ex.Message);
                    ConnectOrDisconnect(null, null);
                    MessageBox.Show($"Could not access {ports.SelectedItem}. Are you connected to the port in another program?");
                }
            }
            else
            {
                UIEnabled(false);
                port.Close();
                port.Dispose();
                port = null;
                ports.Enabled = true;
                connectDisconnect.Text = "Connect";
                status.Visible = false;
            }
            // Re-enabled in both branches, including after a failed open.
            connectDisconnect.Enabled = true;
        }
        
        /// <summary>
        /// Requests the values that are only read once per connection: version, uid, clock,
        /// charger, counters, config and battery. At 100 ms per command this blocks for about 800
        /// ms.
        /// </summary>
        private void SendStaticDataCommand()
        {
            Send
            (
                "ver",
                "uid",
                "clock",
                "charger",
                "telem list",
                "config list",
                "adc vbat",
                "adc temp"
            );
        }

        /// <summary>
        /// Called from the UI thread as well as from serial and timer threads. The timers are
        /// switched directly, and each control change goes through OnUIThread. The progress bar is
        /// hidden both when enabling and when disabling.
        /// </summary>
        private void UIEnabled(bool state) 
        {
            Debug.WriteLine($"{DateTime.Now} - {state}");
            EnableRefresher(state);
            activityTracker.Enabled = state;
            OnUIThread(() => resetDaysTilService.Enabled = state);
            OnUIThread(() => downloadLog.Enabled = state);
            OnUIThread(() => saveConfig.Enabled = state);
            OnUIThread(() => setDefaults.Enabled = state);
            OnUIThread(() => BAT_MAX_CAP_UAH.Enabled = state);
            OnUIThread(() => BAT_MIN_MV.Enabled = state);
            OnUIThread(() => LIMIT_UP_MA.Enabled = state);
            OnUIThread(() => LIMIT_DOWN_MA.Enabled = state);
            OnUIThread(() =>  REMOTE_CALL_S.Enabled = state);
            OnUIThread(() => REMOTE_CALL_CNT.Enabled = state);
            OnUIThread(() => AUTO_OFF_TIME_S.Enabled = state);
            OnUIThread(() => LOG_MASK_SHELL.Enabled = state);
            OnUIThread(() => LOG_MASK_FILE.Enabled = state);
            OnUIThread(() => SERVICE_CALL_S.Enabled = state);
            OnUIThread(() => SERVICE_CALL_CNT.Enabled = state);
            OnUIThread(() => SERVICE_CALL_CNT_on_off.Enabled = state);
            OnUIThread(() => SERVICE_CALL_OFF_on_off.Enabled = state);
            OnUIThread(() => startFlashing.Enabled = state);
            OnUIThread(() => progress.Visible = false);
        }

        /// <summary>
        /// Runs on the serial port's event thread and reads whole lines while bytes remain.
        /// ReadLine waits for the rest of a partial line, and any parse failure inside Process is
        /// only logged here.
        /// </summary>
        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                while (port.BytesToRead != 0)
                {
                    var line = port.ReadLine();
                    if (line != null)
                    {
                        // Only a received line counts as activity for the disconnect check.
                        lastCommunicationTimeStamp = DateTime.Now;
                        Debug.Write($"{DateTime.Now} - Line read - {line}");
                        Process(line);
                    }
                }
            }
            catch (TimeoutException) { } // Do nothing
            catch (Exception ex) { Debug.Write(ex.Message); }
        }

        private void Process(string line)
        {
            // Routes a reply by its prefix, and the first match wins. For this reason
            // "REMOTE_CALL_S" and "REMOTE_CALL_CNT" are tested before the bare "REMOTE" further
            // down. The RTC branch takes the 19 characters from index 5 ("yyyy-MM-ddTHH:mm:ss")
            // and replaces the T with a space.
            if (line.StartsWith("sw-ver")) OnUIThread(() => version.Text = "Version "+ExtractBracketed(line));
            else if (line.StartsWith("RTC")) OnUIThread(() => rtc.Text = "RTC "+line.Substring(5, 19).Replace('T', ' '));
            else if (line.StartsWith("BAT_CAP_UAH")) 
            {
                string read = ExtractBracketed(line);
                // Microamp-hours become milliamp-hours by integer division, then a percentage of
                // 5000; for example "<2500000>" gives 2500 and then 50%.
                int val = int.Parse(read) / 1000;
                float percentage = val / 5000f * 100f;
                OnUIThread(() => BAT_CAP_UAH.Text = $"{percentage}%");
            }
            else if (line.StartsWith("SERVICE_TIME"))
            {
                var read = ExtractBracketed(line);
                // The value is seconds since the Unix epoch, shown as a local date.
                var serviceTime = DateTimeOffset.FromUnixTimeSeconds(long.Parse(read)).ToLocalTime();
                var date = serviceTime.ToString("dd/MM/yyyy");
                OnUIThread(() => SERVICE_TIME.Text = date);
            }
            else if (line.StartsWith("CHG_ATTACH")) OnUIThread(() => CHG_ATTACH.Text = ExtractBracketed(line));
            else if (line.StartsWith("CHG_FULL")) OnUIThread(() => CHG_FULL.Text = ExtractBracketed(line));
            else if (line.StartsWith("TOP_SW_CNT")) OnUIThread(() => TOP_SW_CNT.Text = ExtractBracketed(line));
            else if (line.StartsWith("BOTTOM_SW_CNT")) OnUIThread(() => BOTTOM_SW_CNT.Text = ExtractBracketed(line));
            else if (line.StartsWith("OVERLOAD_UP")) OnUIThread(() => OVERLOAD_UP.Text = ExtractBracketed(line));
            else if (line.StartsWith("OVERLOAD_DOWN")) OnUIThread(() => OVERLOAD_DOWN.Text = ExtractBracketed(line));
            else if (line.StartsWith("BOOT_CNT")) OnUIThread(() => BOOT_CNT.Text = ExtractBracketed(line));
            else if (line.StartsWith("VBAT")) 
            {
                // Reads the first run of digits, in millivolts; for example 2850 is shown as
                // "2.85V".
                var value = ExtractInteger(line);
                OnUIThread(() =>
                {
                    VBAT.Text = $"{value / 1000f}V";
                    // Values below 2900 are drawn in the alarm colour.
                    VBAT.ForeColor = value < 2900 ? pantone206pc : Color.Black;
                });
            }
            else if (line.StartsWith("Tempature")) OnUIThread(() => temperature.Text = $"Temperature {ExtractInteger(line)}°"); 
            else if (line.StartsWith("KEY_UP")) OnUIThread(() => OnOrOff(KEY_UP, line));
            else if (line.StartsWith("KEY_DOWN")) OnUIThread(() => OnOrOff(KEY_DOWN, line));
            else if (line.StartsWith("KEY_PWR")) OnUIThread(() => OnOrOff(KEY_PWR, line));
            else if (line.StartsWith("ENDSTOP_UP")) OnUIThread(() => OnOrOff(ENDSTOP_UP, line));
            else if (line.StartsWith("ENDSTOP_DOWN")) OnUIThread(() => OnOrOff(ENDSTOP_DOWN, line));
            else if (line.StartsWith("EMERGENCY")) OnUIThread(() => OnOrOff(EMERGENCY, line));
            else if (line.StartsWith("LEG_1")) OnUIThread(() => OnOrOff(LEG_1, line));
            else if (line.StartsWith("LEG_2")) OnUIThread(() => OnOrOff(LEG_2, line));
            else if (line.StartsWith("LEG_3")) OnUIThread(() => OnOrOff(LEG_3, line));
            else if (line.StartsWith("LEG_4")) OnUIThread(() => OnOrOff(LEG_4, line));
            else if (line.StartsWith("LEG_5")) OnUIThread(() => OnOrOff(LEG_5, line));
            else if (line.StartsWith("LEG_6")) OnUIThread(() => OnOrOff(LEG_6, line));
            else if (line.StartsWith("Charging"))
            {
                // The value is lowercased so "OFF" also clears the charge voltage and current
                // labels.
                var state = ExtractBracketed(line).ToLower();
                OnUIThread(() =>
                {
                    isCharging.Text = "Charging " + state;
                    if (state == "off")
                    {
                        chargeCurrent.Text = "";
                        chargeVoltage.Text = "";
                    }
                });
            }
            else if (line.StartsWith("Charge Voltage")) OnUIThread(() => chargeVoltage.Text = "Charge Voltage " + ExtractBracketed(line) + "mV");
            else if (line.StartsWith("Charge Current")) OnUIThread(() => chargeCurrent.Text = "Charge Current " + ExtractBracketed(line) + "mA");
            else if (line.StartsWith("INA1") || line.StartsWith("INA2")) 
            {
                // Dropping the first four characters removes the digit in "INA1"/"INA2", so
                // ExtractInteger finds the readings. For example ": 12000mV, 350mA" is split at
                // the comma into 12000 and 350.
                var values = line.Substring(4).Split(',');
                string voltage = $"{ExtractInteger(values[0])}mV";
                string current = $"{ExtractInteger(values[1])}mA";

                // The same parsed values go to the label that matches the sensor prefix.
                if (line.StartsWith("INA1")) OnUIThread(() => ina1.Text = "Ina1 " + voltage + ", " + current);
                else OnUIThread(() => ina2.Text = "Ina2 " + voltage + ", " + current);
            }
            else if (line.StartsWith("ADC Ch<1>")) OnUIThread(() => adc1.Text = $"Adc1 {ExtractFloat(line.Substring(10))}mV");
            else if (line.StartsWith("ADC Ch<16>")) OnUIThread(() => adc16.Text = $"Adc16 {ExtractFloat(line.Substring(10))}mV");
            else if (line.StartsWith("BAT_MAX_CAP_UAH")) OnUIThread(() => BAT_MAX_CAP_UAH.Text = ExtractBracketed(line));
            else if (line.StartsWith("BAT_MIN_MV")) OnUIThread(() => BAT_MIN_MV.Text = ExtractBracketed(line));
            else if (line.StartsWith("LIMIT_UP_MA")) OnUIThread(() => LIMIT_UP_MA.Text = ExtractBracketed(line));
            else if (line.StartsWith("LIMIT_DOWN_MA")) OnUIThread(() => LIMIT_DOWN_MA.Text = ExtractBracketed(line));
            else if (line.StartsWith("REMOTE_CALL_S")) OnUIThread(() => REMOTE_CALL_S.Text = ExtractBracketed(line));
            else if (line.StartsWith("REMOTE_CALL_CNT")) OnUIThread(() => REMOTE_CALL_CNT.Text = ExtractBracketed(line));
            else if (line.StartsWith("AUTO_OFF_TIME_S")) OnUIThread(() => AUTO_OFF_TIME_S.Text = ExtractBracketed(line));
            else if (line.StartsWith("LOG_MASK_SHELL")) OnUIThread(() => LOG_MASK_SHELL.Text = ExtractBracketed(line));
            else if (line.StartsWith("LOG_MASK_FILE")) OnUIThread(() => LOG_MASK_FILE.Text = ExtractBracketed(line));
            else if (line.StartsWith("SERVICE_CALL_S")) OnUIThread(() => SERVICE_CALL_S.Text = ExtractBracketed(line));
            else if (line.StartsWith("SERVICE_CALL_CNT"))
            {
                // The change handler is detached while Checked is set from the device value, so a
                // reply is not written back as a user change. The box is checked when the count is
                // "0".
                OnUIThread(() =>
                {
                    SERVICE_CALL_CNT_on_off.CheckedChanged -= SERVICE_CALL_CNT_on_off_CheckedChanged;
                    string value = ExtractBracketed(line);
                    SERVICE_CALL_CNT.Text = value;
                    SERVICE_CALL_CNT_on_off.Checked = value == "0";
                    // It stays disabled while the OFF box is checked, matching the rule applied in
                    // the SERVICE_CALL_OFF branch.
                    if (!SERVICE_CALL_OFF_on_off.Checked) SERVICE_CALL_CNT_on_off.Enabled = true;
                    SERVICE_CALL_CNT_on_off.CheckedChanged += SERVICE_CALL_CNT_on_off_CheckedChanged;
                });
            }
            else if (line.StartsWith("SERVICE_CALL_OFF"))
            {
                OnUIThread(() =>
                {
                    // Same detach-and-reattach as above; the box is checked when the value is "1".
                    SERVICE_CALL_OFF_on_off.CheckedChanged -= SERVICE_CALL_OFF_on_off_CheckedChanged;

                    string value = ExtractBracketed(line);
                    SERVICE_CALL_OFF.Text = value;
                    SERVICE_CALL_OFF_on_off.Checked = value == "1";
                    SERVICE_CALL_OFF_on_off.Enabled = true;
                    // While indication is switched off, the power-on notification box cannot be
                    // changed.
                    if (SERVICE_CALL_OFF_on_off.Checked) SERVICE_CALL_CNT_on_off.Enabled = false;

                    SERVICE_CALL_OFF_on_off.CheckedChanged += SERVICE_CALL_OFF_on_off_CheckedChanged;
                });
            }
            else if (line.StartsWith("uid:")) OnUIThread(() => uid.Text = "Uid: " + ExtractBracketed(line));
            else if (line.StartsWith("REMOTE")) OnUIThread(() => OnOrOff(REMOTE, line));

            else if (line.StartsWith("RLOG")) 
            {
                // Skips the first 8 characters before the first digit run. Sizes from several RLOG
                // lines are added together, and the progress maximum follows the total.
                logSize += 
                    ExtractInteger(line.Substring(8));
                OnUIThread(()=>progress.Maximum = logSize);
            }
            else if(logSize > logBytesRead && logPattern.IsMatch(line))
            {
                // The +1 counts the newline that ReadLine removed.
                logBytesRead += line.Length + 1;
                // Clamped so progress never exceeds its maximum and the equality check below can
                // fire.
                if (logSize < logBytesRead) logBytesRead = logSize;
                Debug.Write($"Bytes {logBytesRead} of {logSize}");
                OnUIThread(() => progress.Value = logBytesRead);
                // Only the whole seconds before ".fraction [" are used, counted from 1970-01-01;
                // for example 3661 becomes 01:01:01 on that first day.
                var dateTime = new DateTime(1970, 1, 1).AddSeconds(int.Parse(Regex.Match(line, @"\d+(?=\.\d+ \[)").Value));
                var time = dateTime.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                // The original seconds field is dropped up to the first space, the readable time
                // is put in its place, and trailing whitespace is trimmed.
                log.AppendLine($"{time} {line.Substring(line.IndexOf(' ') + 1).TrimEnd()}");
                // When every announced byte has arrived, the file is written from this serial
                // thread, the buffer is cleared and the controls come back.
                if (logSize == logBytesRead)
                {
                    OnUIThread(() => status.Text = "Connected");
                    OnUIThread(() => progress.Visible = false);
                    File.WriteAllText(logPath, log.ToString());
                    log.Clear();
                    UIEnabled(true);
                }
            }
            else Debug.Write($"{DateTime.Now} - ignore - {line}");
        }

        private void OnUIThread(Action action)
        {
            // BeginInvoke queues the action and returns at once, so callers on other threads do
            // not wait for the UI.
            if (InvokeRequired) BeginInvoke(new MethodInvoker(() => { action.Invoke(); }));
            else action.Invoke();
        }

        /// <summary>
        /// Shows a tick in the "on" colour when the value after the colon is "1", and a cross in
        /// the alarm colour otherwise.
        /// </summary>
        private static void OnOrOff(Label label, string line) 
        {
            if (Property(line) == "1")
            {
                label.Text = "✔";
                label.ForeColor = pantone3405pc;
            }
            else
            {
                label.Text = "✘";
                label.ForeColor = pantone206pc;
            }
        }

        private static string Property(string line)
        {
            // Returns the trimmed text after the first colon. When there is no colon, IndexOf
            // gives -1 and the whole trimmed line is returned.
            return line.Substring(line.IndexOf(':') + 1).Trim();
        }

        /// <summary>
        /// Writes every NumberBox on the advanced tab, using the control Name as the device key.
        /// This is why those designer names match the config names.
        /// </summary>
        private void SaveConfig(object sender, EventArgs e)
        {
            var sent = true;
            foreach (var control in advanced.RecursiveControls<NumberBox>())
                sent &= Send($"config set {control.Name} {control.Text}");
            // "config save" is only sent when every set succeeded, because of the short-circuit
            // &&.
            if (sent && Send("config save")) MessageBox.Show("Config saved.");
            else MessageBox.Show("Could not save config.");
        }

        private static string ExtractBracketed(string value)
        {
            // Returns the text between the first '<' and the first '>'. Without '<' it starts at
            // index 0, and without '>' Substring throws, which DataReceived logs.
            var start = value.IndexOf('<') + 1;
            return value.Substring(start, value.IndexOf('>') - start);
        }

        /// <summary>
        /// Skips to the first digit and returns that run of digits; for example "Tempature: 23 C"
        /// gives 23.
        /// </summary>
        private static int ExtractInteger(string line)
        {
            int i = 0;
            while (!char.IsDigit(line[i])) i++;
            int start = i;
            while (char.IsDigit(line[i])) i++;
            return int.Parse(line.Substring(start, i - start));
        }

        /// <summary>
        /// Like ExtractInteger, but dots are also accepted; for example "1234.5mV" gives 1234.5.
        /// </summary>
        private static float ExtractFloat(string line)
        {
            int i = 0;
            while (!char.IsDigit(line[i])) i++;
            int start = i;
            while (char.IsDigit(line[i]) || line[i] == '.') i++;
            return float.Parse(line.Substring(start, i - start));
        }

        private static string Version()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // Reads the product version stamped in the executable file's version resource.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            return fvi.ProductVersion;
        }

        private void EnableRefresher(bool state)
        {
            Debug.WriteLine($"{DateTime.Now} - Refresher {state}");
            refresher.Enabled = state;
        }

        /// <summary>
        /// Closes an open port through the normal disconnect path when the window closes.
        /// </summary>
        private void ClosePortIfPortIsOpen(object sender, FormClosingEventArgs e)
        {
            if (port != null) ConnectOrDisconnect(null, null);
        }

        /// <summary>
        /// Writes each command with the port's NewLine and pauses 100 ms after each one. A write
        /// timeout stops the remaining commands and returns false, while other exceptions, such as
        /// a null port, reach the caller.
        /// </summary>
        private bool Send(params string[] commands)
        {
            try
            {
                foreach (var command in commands)
                {
                    port.WriteLine(command);
                    // The pause spaces commands apart, and it is the reason the polling guard and
                    // the blocking notes above exist.
                    Thread.Sleep(100);
                }
            }
            catch(TimeoutException) { return false; }
            return true;
        }

        /// <summary>
        /// Reads Default.json from the working directory as one JSON object and sends each property
        /// as "config set NAME VALUE". It then saves, resets the service date and reads everything
        /// back.
        /// </summary>
        private void SetDefaults(object sender, EventArgs e)
        {
            var defaults = JToken.Parse(File.ReadAllText("Default.json"));
            foreach (dynamic d in defaults) Send($"config set {d.Name} {d.Value}");
            Send("config save");
            SetDaysTilService(null, null);
            SendStaticDataCommand();
        }

        private void ValidateNumberInput(object sender, EventArgs e)
        {
            // Save stays disabled while any NumberBox reports a value outside its Min/Max.
            saveConfig.Enabled = advanced.RecursiveControls<NumberBox>().All(n => !n.OutOfBounds);
        }

        private void SaveScreenshotToClipboard(object sender, EventArgs e)
        {
            // Captures the whole window at its outer size, borders included, and puts the image on
            // the clipboard.
            var bitmap = new Bitmap(Width, Height);
            DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            Clipboard.SetImage(bitmap);
        }

        private void SelectFirmwareDirectory(object sender, EventArgs e)
        {
            var fbd = new FolderBrowserDialog();
            fbd.Description = "Select the directory that you want to use for the firmware file.";
            fbd.ShowNewFolderButton = true;

            // Starts the browser in the current folder when it still exists.
            if (Directory.Exists(firmwareDirectory.Text)) fbd.SelectedPath = firmwareDirectory.Text;

            if (fbd.ShowDialog() == DialogResult.OK) firmwareDirectory.Text = fbd.SelectedPath;
        }

        private void CheckForFirmwareUpdates(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(firmwareDirectory.Text))
            {
                MessageBox.Show($"Please select a directory to store firmware in.", $"No firmware directory selected.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Disabled while the blocking FTP calls run, and re-enabled at the end after success
            // or a caught error.
            checkForFirmwareUpdates.Enabled = false;
            // The server URL comes from the FirmwareUrl app setting.
            var url = ConfigurationManager.AppSettings["FirmwareUrl"];
            var credentials = new NetworkCredential("ftp_user", "<FTP_PASSWORD>");
            var request = (FtpWebRequest)WebRequest.Create(url);
            request.Credentials = credentials;
            // Lists the remote folder. Active mode and no proxy are used for every request in this
            // method.
            request.Method = WebRequestMethods.Ftp.ListDirectory;
            request.UseBinary = true;
            request.KeepAlive = false;
            request.UsePassive = false;
            request.Proxy = null;
            try
            {
                List<string> fileNames = new List<string>();
                using (var sr = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    // The listing is split on CRLF into one file name per entry, with empty
                    // entries dropped.
                    fileNames.AddRange(sr.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                }

                foreach(var fileName in fileNames)
                {
                    // Names with invalid file-name characters, such as path separators, are
                    // skipped, and so are names that would resolve outside the firmware folder.
                    if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) continue;
                    var localFilePath = Path.Combine(firmwareDirectory.Text, fileName);
                    if (!IsInsideDirectory(firmwareDirectory.Text, localFilePath)) continue;

                    request = (FtpWebRequest)WebRequest.Create(url + "/" + fileName);
                    request.Credentials = credentials;
                    request.Method = WebRequestMethods.Ftp.GetDateTimestamp;
                    request.UseBinary = true;
                    request.KeepAlive = true;
                    request.UsePassive = false;
                    request.Proxy = null;
                    using (var rsp = (FtpWebResponse)request.GetResponse())
                    {
                        // The timestamp reply has the form "213 yyyyMMddHHmmss", so the 14
                        // characters from index 4 are parsed.
                        var date = DateTime.ParseExact(rsp.StatusDescription.Substring(4, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);

                        // Existing files are not downloaded again; only their timestamps are reset
                        // below.
                        if (!File.Exists(localFilePath))
                        {
                            request = (FtpWebRequest)WebRequest.Create(url + "/" + fileName);
                            request.Credentials = credentials;
                            request.Method = WebRequestMethods.Ftp.DownloadFile;
                            request.UseBinary = true;
                            request.KeepAlive = true;
                            request.UsePassive = false;
                            request.Proxy = null;
                            using (var fs = File.Create(localFilePath))
                            using (var s = request.GetResponse().GetResponseStream())
                            {
                                s.CopyTo(fs);
                            }
                        }
                        // Local times are set to the server time so SelectNewestFirmware orders
                        // files by their server modification time.
                        File.SetCreationTime(localFilePath, date);
                        File.SetLastWriteTime(localFilePath, date);
                        File.SetLastAccessTime(localFilePath, date);
                    }
                }
                // Shows whether the newest file changed compared with the current selection.
                SelectNewestFirmware(true);
            }
            catch(IOException)
            {
                MessageBox.Show($"Could not save the firmware to \"{firmwareDirectory.Text}\".", $"Firmware not saved", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (WebException ex)
            {
                // An FTP response, when present, supplies the status code and the server's
                // message.
                var error = ex.Response as FtpWebResponse;
                if (error == null) MessageBox.Show($"Could not check for firmware updates: {ex.Message}");
                else MessageBox.Show($"Could not check for firmware updates due to FTP error {(int)error.StatusCode}. The server said the following: {error.StatusDescription}");
            }
            checkForFirmwareUpdates.Enabled = true;
        }

        private static bool IsInsideDirectory(string directory, string path)
        {
            // A trailing separator is added so that, for example, "C:\fw" does not accept
            // "C:\fw2\x"; the comparison ignores case.
            var basePath = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void SelectNewestFirmware(bool showMessage) 
        {
            // Takes the .hex file with the latest write time and keeps only its name; Flash
            // combines it with the folder again.
            var newFirmwareName = Directory.EnumerateFiles(firmwareDirectory.Text, "*.hex").OrderByDescending(p => File.GetLastWriteTime(p)).Select(p => Path.GetFileName(p)).FirstOrDefault();
            if (newFirmwareName == null) { if (showMessage) MessageBox.Show("Could not find any firmware.", "Info"); return; }

            if (showMessage) {
                // Compared before the assignment, so a different name reports a new download.
                if (pathToFirmware.Text != newFirmwareName) MessageBox.Show("New firmware was downloaded.", "Info");
                else MessageBox.Show("Local firmware is up to date.", "Info");
            }

            pathToFirmware.Text = newFirmwareName;
        }

        private void SelectFirmware(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(firmwareDirectory.Text))
            {
                MessageBox.Show($"Please select a directory to store firmware in.", $"No firmware directory selected.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var ofd = new OpenFileDialog();
            ofd.Filter = "Raizer2 Firmware | *.hex";
            ofd.InitialDirectory = firmwareDirectory.Text;
            if (ofd.ShowDialog() != DialogResult.OK) return;
            // Stores a full path; Flash's Path.Combine then uses it unchanged.
            pathToFirmware.Text = ofd.FileName;
        }

        private void OpenLicenses(object sender, EventArgs e)
        {
            // After the modal licence dialog closes, the advanced tab is shown or hidden to match
            // the new licence.
            new Licenses().ShowDialog();
            EnableLicensedFeatures();
        }

        /// <summary>
        /// A user toggle writes 0 when checked and 30 when unchecked, then saves. The box stays
        /// disabled until the SERVICE_CALL_CNT reply from the re-read enables it again in Process.
        /// </summary>
        private void SERVICE_CALL_CNT_on_off_CheckedChanged(object sender, EventArgs e)
        {
            SERVICE_CALL_CNT_on_off.Enabled = false;
            Send($"config set SERVICE_CALL_CNT {(SERVICE_CALL_CNT_on_off.Checked ? "0" : "30")}", "config save");
            SendStaticDataCommand();
        }

        private void SERVICE_CALL_OFF_on_off_CheckedChanged(object sender, EventArgs e)
        {
            // Writes 1 when checked and 0 when unchecked. The box is re-enabled by the
            // SERVICE_CALL_OFF reply handled in Process.
            SERVICE_CALL_OFF_on_off.Enabled = false;
            Send($"config set SERVICE_CALL_OFF {(SERVICE_CALL_OFF_on_off.Checked ? "1" : "0")}", "config save");
            SendStaticDataCommand();
        }

        /// <summary>
        /// Standard form disposal; components is only disposed when it was assigned.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        private ComboBox ports;
        private Button connectDisconnect;
        private Label version;
        private Button downloadLog;
        private PictureBox pictureBox1;
        private GroupBox inputGroup;
        private TabControl tabs;
        private TabPage overview;
        /// <summary>
        /// Added to or removed from the tab control by EnableLicensedFeatures.
        /// </summary>
        private TabPage advanced;
        private Button resetDaysTilService;
        private Label rtc;
        private Label temperature;
        private Label LEG_3;
        private Label LEG_2;
        private Label LEG_4;
        private Label LEG_1;
        private Label LEG_5;
        private Label LEG_6;
        private Label REMOTE;
        private Label EMERGENCY;
        private Label ENDSTOP_DOWN;
        private Label ENDSTOP_UP;
        private Label KEY_PWR;
        private Label KEY_DOWN;
        private Label KEY_UP;
        private Label label1;
        private Label label2;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label8;
        private Label label10;
        private Label label9;
        private Label label12;
        private Label label11;
        private Label label13;
        private Label isCharging;
        private Label label14;
        private Label BAT_CAP_UAH;
        private Label CHG_ATTACH;
        private Label label15;
        private Label label16;
        private Label CHG_FULL;
        private Label label17;
        private Label SERVICE_TIME;
        private Label label18;
        private Label TOP_SW_CNT;
        private Label label19;
        private Label BOTTOM_SW_CNT;
        private Label label20;
        private Label OVERLOAD_UP;
        private Label OVERLOAD_DOWN;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label BOOT_CNT;
        private Label VBAT;
        private Label chargeVoltage;
        private Label chargeCurrent;
        private Label label29;
        private Label label28;
        private Label label27;
        private Label label26;
        private Label label25;
        private Label label24;
        /// <summary>
        /// The NumberBox names double as device config keys in SaveConfig.
        /// </summary>
        private NumberBox AUTO_OFF_TIME_S;
        private NumberBox REMOTE_CALL_CNT;
        private NumberBox REMOTE_CALL_S;
        private NumberBox LIMIT_DOWN_MA;
        private NumberBox LIMIT_UP_MA;
        private NumberBox BAT_MIN_MV;
        private Button saveConfig;
        private ProgressBar progress;
        private Label status;
        private Button setDefaults;
        private NumberBox BAT_MAX_CAP_UAH;
        private Label label30;
        private NumberBox SERVICE_CALL_CNT;
        private Label label34;
        private NumberBox SERVICE_CALL_S;
        private Label label33;
        private NumberBox LOG_MASK_FILE;
        private Label label32;
        private NumberBox LOG_MASK_SHELL;
        private Label label31;
        private Panel powerPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox powerGroupBox;
        private Label ina2;
        private Label ina1;
        private Label adc16;
        private Label adc1;
        private Button screenshooter;
        private TabPage softwareUpdate;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TextBox firmwareDirectory;
        private Button selectFirmwareDirectory;
        private Label labelDestinationDirForFirmware;
        private Button checkForFirmwareUpdates;
        private Button startFlashing;
        private TextBox pathToFirmware;
        private Button selectFirmware;
        private Label labelSelectFileToFlash;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem licensesToolStripMenuItem;
        private Label uid;
        /// <summary>
        /// Its change handler is detached by Process while the device value is applied.
        /// </summary>
        private CheckBox SERVICE_CALL_CNT_on_off;
        private Label label36;
        private PictureBox pictureBox2;
        private CheckBox SERVICE_CALL_OFF_on_off;
        private Label label37;
        private NumberBox SERVICE_CALL_OFF;
        private Label label35;

        /// <summary>
        /// Designer layout. It also wires the button and menu handlers, the TextChanged validation
        /// of the NumberBoxes with their Min/Max bounds, and FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceTool));
            ports = new ComboBox();
            connectDisconnect = new Button();
            version = new Label();
            label34 = new Label();
            label33 = new Label();
            label32 = new Label();
            label31 = new Label();
            label30 = new Label();
            saveConfig = new Button();
            label29 = new Label();
            label28 = new Label();
            label27 = new Label();
            label26 = new Label();
            label25 = new Label();
            label24 = new Label();
            downloadLog = new Button();
            pictureBox1 = new PictureBox();
            inputGroup = new GroupBox();
            label13 = new Label();
            label12 = new Label();
            label11 = new Label();
            label10 = new Label();
            label9 = new Label();
            label8 = new Label();
            label7 = new Label();
            label6 = new Label();
            label5 = new Label();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            REMOTE = new Label();
            EMERGENCY = new Label();
            ENDSTOP_DOWN = new Label();
            ENDSTOP_UP = new Label();
            KEY_PWR = new Label();
            KEY_DOWN = new Label();
            KEY_UP = new Label();
            LEG_5 = new Label();
            LEG_6 = new Label();
            LEG_4 = new Label();
            LEG_1 = new Label();
            LEG_2 = new Label();
            LEG_3 = new Label();
            tabs = new TabControl();
            overview = new TabPage();
            SERVICE_CALL_CNT_on_off = new CheckBox();
            label36 = new Label();
            VBAT = new Label();
            label23 = new Label();
            BOOT_CNT = new Label();
            label22 = new Label();
            label21 = new Label();
            OVERLOAD_DOWN = new Label();
            OVERLOAD_UP = new Label();
            label20 = new Label();
            BOTTOM_SW_CNT = new Label();
            label19 = new Label();
            TOP_SW_CNT = new Label();
            label18 = new Label();
            SERVICE_TIME = new Label();
            label17 = new Label();
            CHG_FULL = new Label();
            label16 = new Label();
            label15 = new Label();
            CHG_ATTACH = new Label();
            BAT_CAP_UAH = new Label();
            label14 = new Label();
            resetDaysTilService = new Button();
            advanced = new TabPage();
            label35 = new Label();
            SERVICE_CALL_OFF_on_off = new CheckBox();
            label37 = new Label();
            uid = new Label();
            powerGroupBox = new GroupBox();
            ina2 = new Label();
            ina1 = new Label();
            adc16 = new Label();
            adc1 = new Label();
            setDefaults = new Button();
            softwareUpdate = new TabPage();
            groupBox2 = new GroupBox();
            startFlashing = new Button();
            pathToFirmware = new TextBox();
            selectFirmware = new Button();
            labelSelectFileToFlash = new Label();
            groupBox1 = new GroupBox();
            checkForFirmwareUpdates = new Button();
            firmwareDirectory = new TextBox();
            selectFirmwareDirectory = new Button();
            labelDestinationDirForFirmware = new Label();
            rtc = new Label();
            temperature = new Label();
            isCharging = new Label();
            chargeVoltage = new Label();
            chargeCurrent = new Label();
            progress = new ProgressBar();
            status = new Label();
            powerPanel = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            screenshooter = new Button();
            menuStrip1 = new MenuStrip();
            licensesToolStripMenuItem = new ToolStripMenuItem();
            pictureBox2 = new PictureBox();
            SERVICE_CALL_OFF = new NumberBox();
            SERVICE_CALL_CNT = new NumberBox();
            SERVICE_CALL_S = new NumberBox();
            LOG_MASK_FILE = new NumberBox();
            LOG_MASK_SHELL = new NumberBox();
            BAT_MAX_CAP_UAH = new NumberBox();
            BAT_MIN_MV = new NumberBox();
            LIMIT_UP_MA = new NumberBox();
            LIMIT_DOWN_MA = new NumberBox();
            AUTO_OFF_TIME_S = new NumberBox();
            REMOTE_CALL_S = new NumberBox();
            REMOTE_CALL_CNT = new NumberBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            inputGroup.SuspendLayout();
            tabs.SuspendLayout();
            overview.SuspendLayout();
            advanced.SuspendLayout();
            powerGroupBox.SuspendLayout();
            softwareUpdate.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            powerPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            menuStrip1.SuspendLayout();
            ((ISupportInitialize)pictureBox2).BeginInit();
            SuspendLayout();
            // ports
            ports.DropDownStyle = ComboBoxStyle.DropDownList;
            ports.FormattingEnabled = true;
            ports.Location = new Point(14, 30);
            ports.Name = "ports";
            ports.Size = new Size(121, 21);
            ports.TabIndex = 1;
            // connectDisconnect
            connectDisconnect.Location = new Point(141, 29);
            connectDisconnect.Name = "connectDisconnect";
            connectDisconnect.Size = new Size(75, 23);
            connectDisconnect.TabIndex = 2;
            connectDisconnect.Text = "Connect";
            connectDisconnect.UseVisualStyleBackColor = true;
            connectDisconnect.Click += ConnectOrDisconnect;
            // version
            version.AutoSize = true;
            version.Location = new Point(237, 51);
            version.Name = "version";
            version.Size = new Size(42, 13);
            version.TabIndex = 4;
            version.Text = "Version";
            // label34
            label34.AutoSize = true;
            label34.Location = new Point(7, 280);
            label34.Name = "label34";
            label34.Size = new Size(113, 13);
            label34.TabIndex = 21;
            label34.Text = "SERVICE_CALL_CNT";
            // label33
            label33.AutoSize = true;
            label33.Location = new Point(7, 254);
            label33.Name = "label33";
            label33.Size = new Size(98, 13);
            label33.TabIndex = 19;
            label33.Text = "SERVICE_CALL_S";
            // label32
            label32.AutoSize = true;
            label32.Location = new Point(7, 228);
            label32.Name = "label32";
            label32.Size = new Size(93, 13);
            label32.TabIndex = 17;
            label32.Text = "LOG_MASK_FILE";
            // label31
            label31.AutoSize = true;
            label31.Location = new Point(6, 202);
            label31.Name = "label31";
            label31.Size = new Size(105, 13);
            label31.TabIndex = 15;
            label31.Text = "LOG_MASK_SHELL";
            // label30
            label30.AutoSize = true;
            label30.Location = new Point(7, 19);
            label30.Name = "label30";
            label30.Size = new Size(113, 13);
            label30.TabIndex = 13;
            label30.Text = "BAT_MAX_CAP_UAH";
            // saveConfig
            saveConfig.Enabled = false;
            saveConfig.Location = new Point(6, 338);
            saveConfig.Name = "saveConfig";
            saveConfig.Size = new Size(87, 23);
            saveConfig.TabIndex = 12;
            saveConfig.Text = "Save Changes";
            saveConfig.UseVisualStyleBackColor = true;
            saveConfig.Click += SaveConfig;
            // label29
            label29.AutoSize = true;
            label29.Location = new Point(7, 150);
            label29.Name = "label29";
            label29.Size = new Size(113, 13);
            label29.TabIndex = 5;
            label29.Text = "REMOTE_CALL_CNT";
            // label28
            label28.AutoSize = true;
            label28.Location = new Point(6, 176);
            label28.Name = "label28";
            label28.Size = new Size(108, 13);
            label28.TabIndex = 4;
            label28.Text = "AUTO_OFF_TIME_S";
            // label27
            label27.AutoSize = true;
            label27.Location = new Point(7, 124);
            label27.Name = "label27";
            label27.Size = new Size(98, 13);
            label27.TabIndex = 3;
            label27.Text = "REMOTE_CALL_S";
            // label26
            label26.AutoSize = true;
            label26.Location = new Point(6, 98);
            label26.Name = "label26";
            label26.Size = new Size(98, 13);
            label26.TabIndex = 2;
            label26.Text = "LIMIT_DOWN_MA";
            // label25
            label25.AutoSize = true;
            label25.Location = new Point(7, 72);
            label25.Name = "label25";
            label25.Size = new Size(78, 13);
            label25.TabIndex = 1;
            label25.Text = "LIMIT_UP_MA";
            // label24
            label24.AutoSize = true;
            label24.Location = new Point(7, 45);
            label24.Name = "label24";
            label24.Size = new Size(76, 13);
            label24.TabIndex = 0;
            label24.Text = "BAT_MIN_MV";
            // downloadLog
            downloadLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            downloadLog.Enabled = false;
            downloadLog.Location = new Point(808, 522);
            downloadLog.Name = "downloadLog";
            downloadLog.Size = new Size(90, 23);
            downloadLog.TabIndex = 9;
            downloadLog.Text = "Download Log";
            downloadLog.UseVisualStyleBackColor = true;
            downloadLog.Click += SaveLog;
            // pictureBox1
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(163, 39);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(163, 258);
            pictureBox1.TabIndex = 12;
            pictureBox1.TabStop = false;
            // inputGroup
            inputGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            inputGroup.Controls.Add(label13);
            inputGroup.Controls.Add(label12);
            inputGroup.Controls.Add(label11);
            inputGroup.Controls.Add(label10);
            inputGroup.Controls.Add(label9);
            inputGroup.Controls.Add(label8);
            inputGroup.Controls.Add(label7);
            inputGroup.Controls.Add(label6);
            inputGroup.Controls.Add(label5);
            inputGroup.Controls.Add(label4);
            inputGroup.Controls.Add(label3);
            inputGroup.Controls.Add(label2);
            inputGroup.Controls.Add(label1);
            inputGroup.Controls.Add(REMOTE);
            inputGroup.Controls.Add(EMERGENCY);
            inputGroup.Controls.Add(ENDSTOP_DOWN);
            inputGroup.Controls.Add(ENDSTOP_UP);
            inputGroup.Controls.Add(KEY_PWR);
            inputGroup.Controls.Add(KEY_DOWN);
            inputGroup.Controls.Add(KEY_UP);
            inputGroup.Controls.Add(LEG_5);
            inputGroup.Controls.Add(LEG_6);
            inputGroup.Controls.Add(LEG_4);
            inputGroup.Controls.Add(LEG_1);
            inputGroup.Controls.Add(LEG_2);
            inputGroup.Controls.Add(LEG_3);
            inputGroup.Controls.Add(pictureBox1);
            inputGroup.Location = new Point(0, 3);
            inputGroup.Name = "inputGroup";
            inputGroup.Size = new Size(386, 405);
            inputGroup.TabIndex = 13;
            inputGroup.TabStop = false;
            inputGroup.Text = "Input";
            // label13
            label13.AutoSize = true;
            label13.Location = new Point(152, 304);
            label13.Name = "label13";
            label13.Size = new Size(40, 13);
            label13.TabIndex = 51;
            label13.Text = "LEG_4";
            // label12
            label12.AutoSize = true;
            label12.Location = new Point(286, 303);
            label12.Name = "label12";
            label12.Size = new Size(40, 13);
            label12.TabIndex = 50;
            label12.Text = "LEG_2";
            // label11
            label11.AutoSize = true;
            label11.Location = new Point(331, 164);
            label11.Name = "label11";
            label11.Size = new Size(40, 13);
            label11.TabIndex = 49;
            label11.Text = "LEG_1";
            // label10
            label10.AutoSize = true;
            label10.Location = new Point(316, 86);
            label10.Name = "label10";
            label10.Size = new Size(76, 13);
            label10.TabIndex = 48;
            label10.Text = "BACKREST_1";
            // label9
            label9.AutoSize = true;
            label9.Location = new Point(128, 78);
            label9.Name = "label9";
            label9.Size = new Size(76, 13);
            label9.TabIndex = 47;
            label9.Text = "BACKREST_2";
            // label8
            label8.AutoSize = true;
            label8.Location = new Point(136, 164);
            label8.Name = "label8";
            label8.Size = new Size(40, 13);
            label8.TabIndex = 46;
            label8.Text = "LEG_3";
            // label7
            label7.AutoSize = true;
            label7.Location = new Point(16, 130);
            label7.Margin = new Padding(3);
            label7.Name = "label7";
            label7.Size = new Size(53, 13);
            label7.TabIndex = 45;
            label7.Text = "REMOTE";
            // label6
            label6.AutoSize = true;
            label6.Location = new Point(15, 111);
            label6.Margin = new Padding(3);
            label6.Name = "label6";
            label6.Size = new Size(75, 13);
            label6.TabIndex = 44;
            label6.Text = "EMERGENCY";
            // label5
            label5.AutoSize = true;
            label5.Location = new Point(15, 92);
            label5.Margin = new Padding(3);
            label5.Name = "label5";
            label5.Size = new Size(100, 13);
            label5.TabIndex = 43;
            label5.Text = "ENDSTOP_DOWN";
            // label4
            label4.AutoSize = true;
            label4.Location = new Point(15, 73);
            label4.Margin = new Padding(3);
            label4.Name = "label4";
            label4.Size = new Size(80, 13);
            label4.TabIndex = 42;
            label4.Text = "ENDSTOP_UP";
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(15, 54);
            label3.Margin = new Padding(3);
            label3.Name = "label3";
            label3.Size = new Size(60, 13);
            label3.TabIndex = 41;
            label3.Text = "KEY_PWR";
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(15, 35);
            label2.Margin = new Padding(3);
            label2.Name = "label2";
            label2.Size = new Size(69, 13);
            label2.TabIndex = 40;
            label2.Text = "KEY_DOWN";
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(15, 16);
            label1.Margin = new Padding(3);
            label1.Name = "label1";
            label1.Size = new Size(49, 13);
            label1.TabIndex = 39;
            label1.Text = "KEY_UP";
            // REMOTE
            REMOTE.AutoSize = true;
            REMOTE.Location = new Point(4, 130);
            REMOTE.Margin = new Padding(3);
            REMOTE.Name = "REMOTE";
            REMOTE.Size = new Size(16, 13);
            REMOTE.TabIndex = 38;
            REMOTE.Text = "✘";
            // EMERGENCY
            EMERGENCY.AutoSize = true;
            EMERGENCY.Location = new Point(3, 111);
            EMERGENCY.Margin = new Padding(3);
            EMERGENCY.Name = "EMERGENCY";
            EMERGENCY.Size = new Size(16, 13);
            EMERGENCY.TabIndex = 37;
            EMERGENCY.Text = "✘";
            // ENDSTOP_DOWN
            ENDSTOP_DOWN.AutoSize = true;
            ENDSTOP_DOWN.Location = new Point(3, 92);
            ENDSTOP_DOWN.Margin = new Padding(3);
            ENDSTOP_DOWN.Name = "ENDSTOP_DOWN";
            ENDSTOP_DOWN.Size = new Size(16, 13);
            ENDSTOP_DOWN.TabIndex = 36;
            ENDSTOP_DOWN.Text = "✘";
            // ENDSTOP_UP
            ENDSTOP_UP.AutoSize = true;
            ENDSTOP_UP.Location = new Point(3, 73);
            ENDSTOP_UP.Margin = new Padding(3);
            ENDSTOP_UP.Name = "ENDSTOP_UP";
            ENDSTOP_UP.Size = new Size(16, 13);
            ENDSTOP_UP.TabIndex = 35;
            ENDSTOP_UP.Text = "✘";
            // KEY_PWR
            KEY_PWR.AutoSize = true;
            KEY_PWR.Location = new Point(3, 54);
            KEY_PWR.Margin = new Padding(3);
            KEY_PWR.Name = "KEY_PWR";
            KEY_PWR.Size = new Size(16, 13);
            KEY_PWR.TabIndex = 34;
            KEY_PWR.Text = "✘";
            // KEY_DOWN
            KEY_DOWN.AutoSize = true;
            KEY_DOWN.Location = new Point(3, 35);
            KEY_DOWN.Margin = new Padding(3);
            KEY_DOWN.Name = "KEY_DOWN";
            KEY_DOWN.Size = new Size(16, 13);
            KEY_DOWN.TabIndex = 33;
            KEY_DOWN.Text = "✘";
            // KEY_UP
            KEY_UP.AutoSize = true;
            KEY_UP.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            KEY_UP.Location = new Point(3, 16);
            KEY_UP.Margin = new Padding(3);
            KEY_UP.Name = "KEY_UP";
            KEY_UP.Size = new Size(16, 13);
            KEY_UP.TabIndex = 32;
            KEY_UP.Text = "✘";
            // LEG_5
            LEG_5.AutoSize = true;
            LEG_5.Location = new Point(304, 87);
            LEG_5.Name = "LEG_5";
            LEG_5.Size = new Size(16, 13);
            LEG_5.TabIndex = 31;
            LEG_5.Text = "✘";
            // LEG_6
            LEG_6.AutoSize = true;
            LEG_6.Location = new Point(319, 164);
            LEG_6.Name = "LEG_6";
            LEG_6.Size = new Size(16, 13);
            LEG_6.TabIndex = 30;
            LEG_6.Text = "✘";
            // LEG_4
            LEG_4.AutoSize = true;
            LEG_4.Location = new Point(274, 303);
            LEG_4.Name = "LEG_4";
            LEG_4.Size = new Size(16, 13);
            LEG_4.TabIndex = 29;
            LEG_4.Text = "✘";
            // LEG_1
            LEG_1.AutoSize = true;
            LEG_1.Location = new Point(140, 303);
            LEG_1.Name = "LEG_1";
            LEG_1.Size = new Size(16, 13);
            LEG_1.TabIndex = 28;
            LEG_1.Text = "✘";
            // LEG_2
            LEG_2.AutoSize = true;
            LEG_2.Location = new Point(116, 78);
            LEG_2.Name = "LEG_2";
            LEG_2.Size = new Size(16, 13);
            LEG_2.TabIndex = 27;
            LEG_2.Text = "✘";
            // LEG_3
            LEG_3.AutoSize = true;
            LEG_3.Location = new Point(124, 164);
            LEG_3.Name = "LEG_3";
            LEG_3.Size = new Size(16, 13);
            LEG_3.TabIndex = 26;
            LEG_3.Text = "✘";
            // tabs
            tabs.Controls.Add(overview);
            tabs.Controls.Add(advanced);
            tabs.Controls.Add(softwareUpdate);
            tabs.Dock = DockStyle.Fill;
            tabs.Location = new Point(3, 3);
            tabs.Name = "tabs";
            tabs.SelectedIndex = 0;
            tabs.Size = new Size(499, 408);
            tabs.TabIndex = 14;
            // overview
            overview.Controls.Add(SERVICE_CALL_CNT_on_off);
            overview.Controls.Add(label36);
            overview.Controls.Add(VBAT);
            overview.Controls.Add(label23);
            overview.Controls.Add(BOOT_CNT);
            overview.Controls.Add(label22);
            overview.Controls.Add(label21);
            overview.Controls.Add(OVERLOAD_DOWN);
            overview.Controls.Add(OVERLOAD_UP);
            overview.Controls.Add(label20);
            overview.Controls.Add(BOTTOM_SW_CNT);
            overview.Controls.Add(label19);
            overview.Controls.Add(TOP_SW_CNT);
            overview.Controls.Add(label18);
            overview.Controls.Add(SERVICE_TIME);
            overview.Controls.Add(label17);
            overview.Controls.Add(CHG_FULL);
            overview.Controls.Add(label16);
            overview.Controls.Add(label15);
            overview.Controls.Add(CHG_ATTACH);
            overview.Controls.Add(BAT_CAP_UAH);
            overview.Controls.Add(label14);
            overview.Controls.Add(resetDaysTilService);
            overview.Location = new Point(4, 22);
            overview.Name = "overview";
            overview.Padding = new Padding(3);
            overview.Size = new Size(491, 382);
            overview.TabIndex = 0;
            overview.Text = "Overview";
            overview.UseVisualStyleBackColor = true;
            // SERVICE_CALL_CNT_on_off
            SERVICE_CALL_CNT_on_off.AutoSize = true;
            SERVICE_CALL_CNT_on_off.Enabled = false;
            SERVICE_CALL_CNT_on_off.Location = new Point(300, 34);
            SERVICE_CALL_CNT_on_off.Name = "SERVICE_CALL_CNT_on_off";
            SERVICE_CALL_CNT_on_off.Size = new Size(15, 14);
            SERVICE_CALL_CNT_on_off.TabIndex = 32;
            SERVICE_CALL_CNT_on_off.UseVisualStyleBackColor = true;
            SERVICE_CALL_CNT_on_off.CheckedChanged += SERVICE_CALL_CNT_on_off_CheckedChanged;
            // label36
            label36.AutoSize = true;
            label36.Location = new Point(6, 34);
            label36.Margin = new Padding(3);
            label36.Name = "label36";
            label36.Size = new Size(223, 13);
            label36.TabIndex = 30;
            label36.Text = "Audible service notification - only on power-on";
            // VBAT
            VBAT.AutoSize = true;
            VBAT.Location = new Point(300, 206);
            VBAT.Margin = new Padding(3);
            VBAT.Name = "VBAT";
            VBAT.Size = new Size(13, 13);
            VBAT.TabIndex = 29;
            VBAT.Text = "0";
            // label23
            label23.AutoSize = true;
            label23.Location = new Point(6, 206);
            label23.Margin = new Padding(3);
            label23.Name = "label23";
            label23.Size = new Size(117, 13);
            label23.TabIndex = 28;
            label23.Text = "Backup battery voltage";
            // BOOT_CNT
            BOOT_CNT.AutoSize = true;
            BOOT_CNT.Location = new Point(300, 187);
            BOOT_CNT.Margin = new Padding(3);
            BOOT_CNT.Name = "BOOT_CNT";
            BOOT_CNT.Size = new Size(13, 13);
            BOOT_CNT.TabIndex = 27;
            BOOT_CNT.Text = "0";
            // label22
            label22.AutoSize = true;
            label22.Location = new Point(6, 187);
            label22.Margin = new Padding(3);
            label22.Name = "label22";
            label22.Size = new Size(219, 13);
            label22.TabIndex = 26;
            label22.Text = "Number of times the system has been booted";
            // label21
            label21.AutoSize = true;
            label21.Location = new Point(6, 168);
            label21.Margin = new Padding(3);
            label21.Name = "label21";
            label21.Size = new Size(212, 13);
            label21.TabIndex = 25;
            label21.Text = "Number of overloads registered going down";
            // OVERLOAD_DOWN
            OVERLOAD_DOWN.AutoSize = true;
            OVERLOAD_DOWN.Location = new Point(300, 168);
            OVERLOAD_DOWN.Margin = new Padding(3);
            OVERLOAD_DOWN.Name = "OVERLOAD_DOWN";
            OVERLOAD_DOWN.Size = new Size(13, 13);
            OVERLOAD_DOWN.TabIndex = 24;
            OVERLOAD_DOWN.Text = "0";
            // OVERLOAD_UP
            OVERLOAD_UP.AutoSize = true;
            OVERLOAD_UP.Location = new Point(300, 149);
            OVERLOAD_UP.Margin = new Padding(3);
            OVERLOAD_UP.Name = "OVERLOAD_UP";
            OVERLOAD_UP.Size = new Size(13, 13);
            OVERLOAD_UP.TabIndex = 23;
            OVERLOAD_UP.Text = "0";
            // label20
            label20.AutoSize = true;
            label20.Location = new Point(6, 149);
            label20.Margin = new Padding(3);
            label20.Name = "label20";
            label20.Size = new Size(198, 13);
            label20.TabIndex = 22;
            label20.Text = "Number of overloads registered going up";
            // BOTTOM_SW_CNT
            BOTTOM_SW_CNT.AutoSize = true;
            BOTTOM_SW_CNT.Location = new Point(300, 130);
            BOTTOM_SW_CNT.Margin = new Padding(3);
            BOTTOM_SW_CNT.Name = "BOTTOM_SW_CNT";
            BOTTOM_SW_CNT.Size = new Size(13, 13);
            BOTTOM_SW_CNT.TabIndex = 21;
            BOTTOM_SW_CNT.Text = "0";
            // label19
            label19.AutoSize = true;
            label19.Location = new Point(6, 130);
            label19.Margin = new Padding(3);
            label19.Name = "label19";
            label19.Size = new Size(265, 13);
            label19.TabIndex = 20;
            label19.Text = "Number of times the bottom switch has been registered";
            // TOP_SW_CNT
            TOP_SW_CNT.AutoSize = true;
            TOP_SW_CNT.Location = new Point(300, 111);
            TOP_SW_CNT.Margin = new Padding(3);
            TOP_SW_CNT.Name = "TOP_SW_CNT";
            TOP_SW_CNT.Size = new Size(13, 13);
            TOP_SW_CNT.TabIndex = 19;
            TOP_SW_CNT.Text = "0";
            // label18
            label18.AutoSize = true;
            label18.Location = new Point(6, 111);
            label18.Margin = new Padding(3);
            label18.Name = "label18";
            label18.Size = new Size(248, 13);
            label18.TabIndex = 18;
            label18.Text = "Number of times the top switch has been registered";
            // SERVICE_TIME
            SERVICE_TIME.AutoSize = true;
            SERVICE_TIME.Location = new Point(300, 11);
            SERVICE_TIME.Name = "SERVICE_TIME";
            SERVICE_TIME.Size = new Size(61, 13);
            SERVICE_TIME.TabIndex = 17;
            SERVICE_TIME.Text = "11-11-2011";
            // label17
            label17.AutoSize = true;
            label17.Location = new Point(6, 11);
            label17.Name = "label17";
            label17.Size = new Size(138, 13);
            label17.TabIndex = 16;
            label17.Text = "Next inspection at the latest";
            // CHG_FULL
            CHG_FULL.AutoSize = true;
            CHG_FULL.Location = new Point(300, 92);
            CHG_FULL.Margin = new Padding(3);
            CHG_FULL.Name = "CHG_FULL";
            CHG_FULL.Size = new Size(13, 13);
            CHG_FULL.TabIndex = 15;
            CHG_FULL.Text = "0";
            // label16
            label16.AutoSize = true;
            label16.Location = new Point(6, 92);
            label16.Margin = new Padding(3);
            label16.Name = "label16";
            label16.Size = new Size(246, 13);
            label16.TabIndex = 14;
            label16.Text = "Number of times the battery has been fully charged";
            // label15
            label15.AutoSize = true;
            label15.Location = new Point(6, 73);
            label15.Margin = new Padding(3);
            label15.Name = "label15";
            label15.Size = new Size(241, 13);
            label15.TabIndex = 13;
            label15.Text = "Number of times the charger has been connected";
            // CHG_ATTACH
            CHG_ATTACH.AutoSize = true;
            CHG_ATTACH.Location = new Point(300, 73);
            CHG_ATTACH.Margin = new Padding(3);
            CHG_ATTACH.Name = "CHG_ATTACH";
            CHG_ATTACH.Size = new Size(13, 13);
            CHG_ATTACH.TabIndex = 12;
            CHG_ATTACH.Text = "0";
            // BAT_CAP_UAH
            BAT_CAP_UAH.AutoSize = true;
            BAT_CAP_UAH.Location = new Point(300, 54);
            BAT_CAP_UAH.Margin = new Padding(3);
            BAT_CAP_UAH.Name = "BAT_CAP_UAH";
            BAT_CAP_UAH.Size = new Size(13, 13);
            BAT_CAP_UAH.TabIndex = 11;
            BAT_CAP_UAH.Text = "0";
            // label14
            label14.AutoSize = true;
            label14.Location = new Point(6, 54);
            label14.Margin = new Padding(3);
            label14.Name = "label14";
            label14.Size = new Size(76, 13);
            label14.TabIndex = 10;
            label14.Text = "Battery charge";
            // resetDaysTilService
            resetDaysTilService.Enabled = false;
            resetDaysTilService.Location = new Point(371, 6);
            resetDaysTilService.Name = "resetDaysTilService";
            resetDaysTilService.Size = new Size(75, 23);
            resetDaysTilService.TabIndex = 9;
            resetDaysTilService.Text = "Reset";
            resetDaysTilService.UseVisualStyleBackColor = true;
            resetDaysTilService.Click += SetDaysTilService;
            // advanced
            advanced.Controls.Add(label35);
            advanced.Controls.Add(SERVICE_CALL_OFF_on_off);
            advanced.Controls.Add(label37);
            advanced.Controls.Add(uid);
            advanced.Controls.Add(powerGroupBox);
            advanced.Controls.Add(label34);
            advanced.Controls.Add(label30);
            advanced.Controls.Add(setDefaults);
            advanced.Controls.Add(label24);
            advanced.Controls.Add(label33);
            advanced.Controls.Add(label25);
            advanced.Controls.Add(label26);
            advanced.Controls.Add(label32);
            advanced.Controls.Add(label27);
            advanced.Controls.Add(label28);
            advanced.Controls.Add(label31);
            advanced.Controls.Add(label29);
            advanced.Controls.Add(saveConfig);
            advanced.Controls.Add(SERVICE_CALL_OFF);
            advanced.Controls.Add(SERVICE_CALL_CNT);
            advanced.Controls.Add(SERVICE_CALL_S);
            advanced.Controls.Add(LOG_MASK_FILE);
            advanced.Controls.Add(LOG_MASK_SHELL);
            advanced.Controls.Add(BAT_MAX_CAP_UAH);
            advanced.Controls.Add(BAT_MIN_MV);
            advanced.Controls.Add(LIMIT_UP_MA);
            advanced.Controls.Add(LIMIT_DOWN_MA);
            advanced.Controls.Add(AUTO_OFF_TIME_S);
            advanced.Controls.Add(REMOTE_CALL_S);
            advanced.Controls.Add(REMOTE_CALL_CNT);
            advanced.Location = new Point(4, 22);
            advanced.Name = "advanced";
            advanced.Padding = new Padding(3);
            advanced.Size = new Size(491, 382);
            advanced.TabIndex = 1;
            advanced.Text = "Advanced";
            advanced.UseVisualStyleBackColor = true;
            // label35
            label35.AutoSize = true;
            label35.Location = new Point(260, 145);
            label35.Name = "label35";
            label35.Size = new Size(127, 13);
            label35.TabIndex = 35;
            label35.Text = "Disable service indication";
            // SERVICE_CALL_OFF_on_off
            SERVICE_CALL_OFF_on_off.AutoSize = true;
            SERVICE_CALL_OFF_on_off.Enabled = false;
            SERVICE_CALL_OFF_on_off.Location = new Point(438, 145);
            SERVICE_CALL_OFF_on_off.Name = "SERVICE_CALL_OFF_on_off";
            SERVICE_CALL_OFF_on_off.Size = new Size(15, 14);
            SERVICE_CALL_OFF_on_off.TabIndex = 34;
            SERVICE_CALL_OFF_on_off.UseVisualStyleBackColor = true;
            SERVICE_CALL_OFF_on_off.CheckedChanged += SERVICE_CALL_OFF_on_off_CheckedChanged;
            // label37
            label37.AutoSize = true;
            label37.Location = new Point(7, 306);
            label37.Name = "label37";
            label37.Size = new Size(111, 13);
            label37.TabIndex = 24;
            label37.Text = "SERVICE_CALL_OFF";
            // uid
            uid.AutoSize = true;
            uid.Location = new Point(260, 124);
            uid.Name = "uid";
            uid.Size = new Size(26, 13);
            uid.TabIndex = 23;
            uid.Text = "Uid:";
            // powerGroupBox
            powerGroupBox.Controls.Add(ina2);
            powerGroupBox.Controls.Add(ina1);
            powerGroupBox.Controls.Add(adc16);
            powerGroupBox.Controls.Add(adc1);
            powerGroupBox.Location = new Point(260, 16);
            powerGroupBox.Name = "powerGroupBox";
            powerGroupBox.Size = new Size(193, 99);
            powerGroupBox.TabIndex = 7;
            powerGroupBox.TabStop = false;
            powerGroupBox.Text = "Power";
            // ina2
            ina2.AutoSize = true;
            ina2.Location = new Point(6, 75);
            ina2.Margin = new Padding(3);
            ina2.Name = "ina2";
            ina2.Size = new Size(28, 13);
            ina2.TabIndex = 9;
            ina2.Text = "Ina2";
            // ina1
            ina1.AutoSize = true;
            ina1.Location = new Point(6, 56);
            ina1.Margin = new Padding(3);
            ina1.Name = "ina1";
            ina1.Size = new Size(28, 13);
            ina1.TabIndex = 8;
            ina1.Text = "Ina1";
            // adc16
            adc16.AutoSize = true;
            adc16.Location = new Point(6, 38);
            adc16.Margin = new Padding(3);
            adc16.Name = "adc16";
            adc16.Size = new Size(38, 13);
            adc16.TabIndex = 7;
            adc16.Text = "Adc16";
            // adc1
            adc1.AutoSize = true;
            adc1.Location = new Point(6, 19);
            adc1.Margin = new Padding(3);
            adc1.Name = "adc1";
            adc1.Size = new Size(32, 13);
            adc1.TabIndex = 6;
            adc1.Text = "Adc1";
            // setDefaults
            setDefaults.AccessibleRole = AccessibleRole.None;
            setDefaults.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            setDefaults.Enabled = false;
            setDefaults.Location = new Point(410, 338);
            setDefaults.Name = "setDefaults";
            setDefaults.Size = new Size(75, 23);
            setDefaults.TabIndex = 22;
            setDefaults.Text = "Set Defaults";
            setDefaults.UseVisualStyleBackColor = true;
            setDefaults.Click += SetDefaults;
            // softwareUpdate
            softwareUpdate.Controls.Add(groupBox2);
            softwareUpdate.Controls.Add(groupBox1);
            softwareUpdate.Location = new Point(4, 22);
            softwareUpdate.Name = "softwareUpdate";
            softwareUpdate.Size = new Size(491, 382);
            softwareUpdate.TabIndex = 2;
            softwareUpdate.Text = "Software update";
            softwareUpdate.UseVisualStyleBackColor = true;
            // groupBox2
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(startFlashing);
            groupBox2.Controls.Add(pathToFirmware);
            groupBox2.Controls.Add(selectFirmware);
            groupBox2.Controls.Add(labelSelectFileToFlash);
            groupBox2.Location = new Point(3, 98);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(451, 98);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Target upgrade";
            // startFlashing
            startFlashing.Enabled = false;
            startFlashing.Location = new Point(8, 61);
            startFlashing.Name = "startFlashing";
            startFlashing.Size = new Size(126, 23);
            startFlashing.TabIndex = 15;
            startFlashing.Text = "Start firmware upgrade";
            startFlashing.UseVisualStyleBackColor = true;
            startFlashing.Click += Flash;
            // pathToFirmware
            pathToFirmware.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pathToFirmware.Enabled = false;
            pathToFirmware.Location = new Point(9, 35);
            pathToFirmware.Name = "pathToFirmware";
            pathToFirmware.Size = new Size(399, 20);
            pathToFirmware.TabIndex = 14;
            // selectFirmware
            selectFirmware.Anchor = AnchorStyles.Right;
            selectFirmware.Location = new Point(414, 33);
            selectFirmware.Name = "selectFirmware";
            selectFirmware.Size = new Size(31, 22);
            selectFirmware.TabIndex = 13;
            selectFirmware.Text = "...";
            selectFirmware.UseVisualStyleBackColor = true;
            selectFirmware.Click += SelectFirmware;
            // labelSelectFileToFlash
            labelSelectFileToFlash.AutoSize = true;
            labelSelectFileToFlash.Location = new Point(6, 16);
            labelSelectFileToFlash.Name = "labelSelectFileToFlash";
            labelSelectFileToFlash.Size = new Size(188, 13);
            labelSelectFileToFlash.TabIndex = 6;
            labelSelectFileToFlash.Text = "Select firmware to flash to target board";
            // groupBox1
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(checkForFirmwareUpdates);
            groupBox1.Controls.Add(firmwareDirectory);
            groupBox1.Controls.Add(selectFirmwareDirectory);
            groupBox1.Controls.Add(labelDestinationDirForFirmware);
            groupBox1.Location = new Point(3, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(451, 89);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Fileupgrade - requires web access.";
            // checkForFirmwareUpdates
            checkForFirmwareUpdates.Location = new Point(8, 58);
            checkForFirmwareUpdates.Name = "checkForFirmwareUpdates";
            checkForFirmwareUpdates.Size = new Size(126, 23);
            checkForFirmwareUpdates.TabIndex = 13;
            checkForFirmwareUpdates.Text = "Check for new firmware";
            checkForFirmwareUpdates.UseVisualStyleBackColor = true;
            checkForFirmwareUpdates.Click += CheckForFirmwareUpdates;
            // firmwareDirectory
            firmwareDirectory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            firmwareDirectory.Enabled = false;
            firmwareDirectory.Location = new Point(9, 32);
            firmwareDirectory.Name = "firmwareDirectory";
            firmwareDirectory.Size = new Size(399, 20);
            firmwareDirectory.TabIndex = 12;
            // selectFirmwareDirectory
            selectFirmwareDirectory.Anchor = AnchorStyles.Right;
            selectFirmwareDirectory.Location = new Point(414, 31);
            selectFirmwareDirectory.Name = "selectFirmwareDirectory";
            selectFirmwareDirectory.Size = new Size(31, 22);
            selectFirmwareDirectory.TabIndex = 2;
            selectFirmwareDirectory.Text = "...";
            selectFirmwareDirectory.UseVisualStyleBackColor = true;
            selectFirmwareDirectory.Click += SelectFirmwareDirectory;
            // labelDestinationDirForFirmware
            labelDestinationDirForFirmware.AutoSize = true;
            labelDestinationDirForFirmware.Location = new Point(6, 16);
            labelDestinationDirForFirmware.Name = "labelDestinationDirForFirmware";
            labelDestinationDirForFirmware.Size = new Size(183, 13);
            labelDestinationDirForFirmware.TabIndex = 11;
            labelDestinationDirForFirmware.Text = "Destination directory for new firmware";
            // rtc
            rtc.AutoSize = true;
            rtc.Location = new Point(236, 33);
            rtc.Name = "rtc";
            rtc.Size = new Size(29, 13);
            rtc.TabIndex = 15;
            rtc.Text = "RTC";
            // temperature
            temperature.AutoSize = true;
            temperature.Location = new Point(376, 33);
            temperature.Name = "temperature";
            temperature.Size = new Size(67, 13);
            temperature.TabIndex = 16;
            temperature.Text = "Temperature";
            // isCharging
            isCharging.AutoSize = true;
            isCharging.Location = new Point(527, 33);
            isCharging.Name = "isCharging";
            isCharging.Size = new Size(49, 13);
            isCharging.TabIndex = 17;
            isCharging.Text = "Charging";
            // chargeVoltage
            chargeVoltage.AutoSize = true;
            chargeVoltage.Location = new Point(527, 51);
            chargeVoltage.Name = "chargeVoltage";
            chargeVoltage.Size = new Size(80, 13);
            chargeVoltage.TabIndex = 18;
            chargeVoltage.Text = "Charge Voltage";
            // chargeCurrent
            chargeCurrent.AutoSize = true;
            chargeCurrent.Location = new Point(527, 68);
            chargeCurrent.Name = "chargeCurrent";
            chargeCurrent.Size = new Size(78, 13);
            chargeCurrent.TabIndex = 19;
            chargeCurrent.Text = "Charge Current";
            // progress
            progress.Location = new Point(14, 56);
            progress.Name = "progress";
            progress.Size = new Size(121, 23);
            progress.Step = 1;
            progress.TabIndex = 20;
            // status
            status.AutoSize = true;
            status.Location = new Point(141, 66);
            status.Name = "status";
            status.Size = new Size(35, 13);
            status.TabIndex = 21;
            status.Text = "status";
            // powerPanel
            powerPanel.Controls.Add(inputGroup);
            powerPanel.Dock = DockStyle.Fill;
            powerPanel.Location = new Point(508, 3);
            powerPanel.Name = "powerPanel";
            powerPanel.Size = new Size(389, 408);
            powerPanel.TabIndex = 23;
            // tableLayoutPanel1
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 395F));
            tableLayoutPanel1.Controls.Add(tabs, 0, 0);
            tableLayoutPanel1.Controls.Add(powerPanel, 1, 0);
            tableLayoutPanel1.Location = new Point(12, 104);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(900, 414);
            tableLayoutPanel1.TabIndex = 24;
            // screenshooter
            screenshooter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            screenshooter.Location = new Point(675, 522);
            screenshooter.Name = "screenshooter";
            screenshooter.Size = new Size(128, 23);
            screenshooter.TabIndex = 25;
            screenshooter.Text = "Screenshot to clipboard";
            screenshooter.UseVisualStyleBackColor = true;
            screenshooter.Click += SaveScreenshotToClipboard;
            // menuStrip1
            menuStrip1.Items.AddRange(new ToolStripItem[] { licensesToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(912, 24);
            menuStrip1.TabIndex = 26;
            menuStrip1.Text = "menuStrip1";
            // licensesToolStripMenuItem
            licensesToolStripMenuItem.Name = "licensesToolStripMenuItem";
            licensesToolStripMenuItem.Size = new Size(63, 20);
            licensesToolStripMenuItem.Text = "Licenses";
            licensesToolStripMenuItem.Click += OpenLicenses;
            // pictureBox2
            pictureBox2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox2.Image = (Image)resources.GetObject("pictureBox2.Image");
            pictureBox2.Location = new Point(773, 27);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(133, 68);
            pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox2.TabIndex = 33;
            pictureBox2.TabStop = false;
            // SERVICE_CALL_OFF
            SERVICE_CALL_OFF.Enabled = false;
            SERVICE_CALL_OFF.Location = new Point(154, 303);
            SERVICE_CALL_OFF.Max = 60;
            SERVICE_CALL_OFF.Min = 0;
            SERVICE_CALL_OFF.Name = "SERVICE_CALL_OFF";
            SERVICE_CALL_OFF.Size = new Size(100, 20);
            SERVICE_CALL_OFF.TabIndex = 25;
            // SERVICE_CALL_CNT
            SERVICE_CALL_CNT.Enabled = false;
            SERVICE_CALL_CNT.Location = new Point(154, 277);
            SERVICE_CALL_CNT.Max = 60;
            SERVICE_CALL_CNT.Min = 0;
            SERVICE_CALL_CNT.Name = "SERVICE_CALL_CNT";
            SERVICE_CALL_CNT.Size = new Size(100, 20);
            SERVICE_CALL_CNT.TabIndex = 22;
            SERVICE_CALL_CNT.TextChanged += ValidateNumberInput;
            // SERVICE_CALL_S
            SERVICE_CALL_S.Enabled = false;
            SERVICE_CALL_S.Location = new Point(154, 251);
            SERVICE_CALL_S.Max = 60;
            SERVICE_CALL_S.Min = 0;
            SERVICE_CALL_S.Name = "SERVICE_CALL_S";
            SERVICE_CALL_S.Size = new Size(100, 20);
            SERVICE_CALL_S.TabIndex = 20;
            SERVICE_CALL_S.TextChanged += ValidateNumberInput;
            // LOG_MASK_FILE
            LOG_MASK_FILE.Enabled = false;
            LOG_MASK_FILE.Location = new Point(154, 225);
            LOG_MASK_FILE.Max = 256;
            LOG_MASK_FILE.Min = 0;
            LOG_MASK_FILE.Name = "LOG_MASK_FILE";
            LOG_MASK_FILE.Size = new Size(100, 20);
            LOG_MASK_FILE.TabIndex = 18;
            LOG_MASK_FILE.TextChanged += ValidateNumberInput;
            // LOG_MASK_SHELL
            LOG_MASK_SHELL.Enabled = false;
            LOG_MASK_SHELL.Location = new Point(154, 199);
            LOG_MASK_SHELL.Max = 256;
            LOG_MASK_SHELL.Min = 0;
            LOG_MASK_SHELL.Name = "LOG_MASK_SHELL";
            LOG_MASK_SHELL.Size = new Size(100, 20);
            LOG_MASK_SHELL.TabIndex = 16;
            LOG_MASK_SHELL.TextChanged += ValidateNumberInput;
            // BAT_MAX_CAP_UAH
            BAT_MAX_CAP_UAH.Enabled = false;
            BAT_MAX_CAP_UAH.Location = new Point(153, 16);
            BAT_MAX_CAP_UAH.Max = 5000000;
            BAT_MAX_CAP_UAH.Min = 0;
            BAT_MAX_CAP_UAH.Name = "BAT_MAX_CAP_UAH";
            BAT_MAX_CAP_UAH.Size = new Size(100, 20);
            BAT_MAX_CAP_UAH.TabIndex = 14;
            BAT_MAX_CAP_UAH.TextChanged += ValidateNumberInput;
            // BAT_MIN_MV
            BAT_MIN_MV.Enabled = false;
            BAT_MIN_MV.ForeColor = SystemColors.WindowText;
            BAT_MIN_MV.Location = new Point(154, 42);
            BAT_MIN_MV.Max = 14000;
            BAT_MIN_MV.Min = 10000;
            BAT_MIN_MV.Name = "BAT_MIN_MV";
            BAT_MIN_MV.Size = new Size(100, 20);
            BAT_MIN_MV.TabIndex = 6;
            BAT_MIN_MV.Text = "10000";
            BAT_MIN_MV.TextChanged += ValidateNumberInput;
            // LIMIT_UP_MA
            LIMIT_UP_MA.Enabled = false;
            LIMIT_UP_MA.Location = new Point(154, 69);
            LIMIT_UP_MA.Max = 13000;
            LIMIT_UP_MA.Min = 1000;
            LIMIT_UP_MA.Name = "LIMIT_UP_MA";
            LIMIT_UP_MA.Size = new Size(100, 20);
            LIMIT_UP_MA.TabIndex = 7;
            LIMIT_UP_MA.TextChanged += ValidateNumberInput;
            // LIMIT_DOWN_MA
            LIMIT_DOWN_MA.Enabled = false;
            LIMIT_DOWN_MA.Location = new Point(154, 95);
            LIMIT_DOWN_MA.Max = 13000;
            LIMIT_DOWN_MA.Min = 1000;
            LIMIT_DOWN_MA.Name = "LIMIT_DOWN_MA";
            LIMIT_DOWN_MA.Size = new Size(100, 20);
            LIMIT_DOWN_MA.TabIndex = 8;
            LIMIT_DOWN_MA.TextChanged += ValidateNumberInput;
            // AUTO_OFF_TIME_S
            AUTO_OFF_TIME_S.Enabled = false;
            AUTO_OFF_TIME_S.Location = new Point(154, 173);
            AUTO_OFF_TIME_S.Max = 6000;
            AUTO_OFF_TIME_S.Min = 0;
            AUTO_OFF_TIME_S.Name = "AUTO_OFF_TIME_S";
            AUTO_OFF_TIME_S.Size = new Size(100, 20);
            AUTO_OFF_TIME_S.TabIndex = 11;
            AUTO_OFF_TIME_S.TextChanged += ValidateNumberInput;
            // REMOTE_CALL_S
            REMOTE_CALL_S.Enabled = false;
            REMOTE_CALL_S.Location = new Point(154, 121);
            REMOTE_CALL_S.Max = 60;
            REMOTE_CALL_S.Min = 0;
            REMOTE_CALL_S.Name = "REMOTE_CALL_S";
            REMOTE_CALL_S.Size = new Size(100, 20);
            REMOTE_CALL_S.TabIndex = 9;
            REMOTE_CALL_S.TextChanged += ValidateNumberInput;
            // REMOTE_CALL_CNT
            REMOTE_CALL_CNT.Enabled = false;
            REMOTE_CALL_CNT.Location = new Point(154, 147);
            REMOTE_CALL_CNT.Max = 60;
            REMOTE_CALL_CNT.Min = 0;
            REMOTE_CALL_CNT.Name = "REMOTE_CALL_CNT";
            REMOTE_CALL_CNT.Size = new Size(100, 20);
            REMOTE_CALL_CNT.TabIndex = 10;
            REMOTE_CALL_CNT.TextChanged += ValidateNumberInput;
            // ServiceTool
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(912, 548);
            Controls.Add(pictureBox2);
            Controls.Add(screenshooter);
            Controls.Add(connectDisconnect);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(status);
            Controls.Add(ports);
            Controls.Add(progress);
            Controls.Add(chargeCurrent);
            Controls.Add(chargeVoltage);
            Controls.Add(isCharging);
            Controls.Add(temperature);
            Controls.Add(rtc);
            Controls.Add(downloadLog);
            Controls.Add(version);
            Controls.Add(menuStrip1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            MinimumSize = new Size(928, 587);
            Name = "ServiceTool";
            Text = "Raizer II Service Tool";
            FormClosing += ClosePortIfPortIsOpen;
            ((ISupportInitialize)pictureBox1).EndInit();
            inputGroup.ResumeLayout(false);
            inputGroup.PerformLayout();
            tabs.ResumeLayout(false);
            overview.ResumeLayout(false);
            overview.PerformLayout();
            advanced.ResumeLayout(false);
            advanced.PerformLayout();
            powerGroupBox.ResumeLayout(false);
            powerGroupBox.PerformLayout();
            softwareUpdate.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            powerPanel.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((ISupportInitialize)pictureBox2).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
