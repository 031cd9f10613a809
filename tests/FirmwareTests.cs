using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;

using Xunit;

namespace Raizer2.Service.Tests
{
    public class FirmwareTests : IDisposable
    {
        /// <summary>
        /// A well-formed Intel HEX file. The tests derive the other files from it by text
        /// replacement, so keep the substrings "F2" and "78" where they are.
        /// </summary>
        const string Good = ":020000040800F2\n:10000000000102030405060708090A0B0C0D0E0F78\n:00000001FF\n";
        /// <summary>
        /// A fresh folder for each test instance, since xUnit builds one per test. Dispose deletes
        /// it recursively, including any FTP tree made inside it.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "firmware-" + Guid.NewGuid())).FullName;

        public FirmwareTests()
        {
            // Flash takes the loader from the entry assembly, which the program is once its Main ran.
            if (Assembly.GetEntryAssembly() == null) Support.RunMain(form => form.Close());
        }

        static ServiceTool OnSoftwareUpdateTab(ServiceTool tool)
        {
            tool.Find<TabControl>("tabs").SelectedTab = tool.Find<TabPage>("softwareUpdate");
            return tool;
        }

        /// <summary>
        /// Mono looks for the loader in the current folder, and on PATH only when it is executable,
        /// which the copy Flash writes to the temp folder is not: the flash runs with that folder current.
        /// </summary>
        static void Flash(Connected device)
        {
            var current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetTempPath();
            try { device.Find<Button>("startFlashing").PerformClick(); }
            finally { Environment.CurrentDirectory = current; }
        }

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>Debian's pyftpdlib serving a folder at the address the tests' App.config gives.</summary>
        sealed class FtpServer : IDisposable
        {
            readonly Process server;

            public FtpServer(string root)
            {
                var port = new Uri(ConfigurationManager.AppSettings["FirmwareUrl"]).Port;
                // The port comes from the same FirmwareUrl setting the tool reads, so the tool and
                // the server meet on one address.
                server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p {port} -u ftp_user -P \"<FTP_PASSWORD>\" -d \"{root}\"") { UseShellExecute = false });
                // Polls until the port accepts a connection. Clicking before that would report an
                // unreachable server instead of the case under test.
                Assert.True(Support.Until(() =>
                {
                    try { using (new TcpClient("127.0.0.1", port)) return true; }
                    catch (SocketException) { return false; }
                }), "the FTP server did not start");
            }

            public void Dispose()
            {
                // Waiting for the exit frees the port before the next test starts its own server.
                server.Kill();
                server.WaitForExit();
            }
        }

        [Fact]
        public void TheFirmwareFolderStartsAsTheDocumentsWithTheNewestHexAndThePickersChangeThem()
        {
            var documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var newest = Path.Combine(documents, Guid.NewGuid() + ".hex");
            var older = Path.Combine(documents, Guid.NewGuid() + ".hex");
            // Mono's file dialogs open in the folder they were last opened in, which is to stay: the temp folder.
            var picked = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".hex");
            try
            {
                File.WriteAllText(picked, Good);
                File.WriteAllText(newest, Good);
                File.WriteAllText(older, Good);
                // Both times lie a year ahead, so these files are newer than anything else in
                // Documents. The GUID names sort at random, so only the one-day gap decides which
                // file is newest.
                File.SetLastWriteTime(newest, DateTime.Now.AddYears(1));
                File.SetLastWriteTime(older, DateTime.Now.AddYears(1).AddDays(-1));
                using (var tool = OnSoftwareUpdateTab(new ServiceTool().Opened()))
                {
                    var firmwareDirectory = tool.Find<TextBox>("firmwareDirectory");
                    Assert.Equal(documents, firmwareDirectory.Text);
                    Assert.Equal(Path.GetFileName(newest), tool.Find<TextBox>("pathToFirmware").Text);

                    // Setting the text first makes the dialog open on this folder. Pressing OK
                    // without a choice must leave it unchanged.
                    firmwareDirectory.Text = folder;
                    using (new Dialogs(dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick()))
                        tool.Find<Button>("selectFirmwareDirectory").PerformClick();
                    Assert.Equal(folder, firmwareDirectory.Text);
                    firmwareDirectory.Text = Path.GetDirectoryName(picked);
                    using (new Dialogs(dialog => Support.ChooseFile(dialog, picked)))
                        tool.Find<Button>("selectFirmware").PerformClick();
                    Assert.Equal(picked, tool.Find<TextBox>("pathToFirmware").Text);
                }
            }
            finally
            {
                File.Delete(newest);
                File.Delete(older);
                File.Delete(picked);
            }
        }

        [Fact]
        public void CheckForUpdatesDownloadsTheMissingFilesWithTheServersTimesAndSelectsTheNewest()
        {
            var served = Directory.CreateDirectory(Path.Combine(folder, "ftp", "files", "RAIZER_II", "Firmware")).FullName;
            var local = Directory.CreateDirectory(Path.Combine(folder, "local")).FullName;
            File.WriteAllText(Path.Combine(served, "1.0.hex"), Good);
            // Appending a second end record makes 1.1.hex differ from 1.0.hex, so the content
            // check below proves which file was downloaded.
            File.WriteAllText(Path.Combine(served, "1.1.hex"), Good.Replace("78", "78\n:00000001FF"));
            File.SetLastWriteTimeUtc(Path.Combine(served, "1.0.hex"), new DateTime(2025, 6, 7, 8, 9, 10));
            File.SetLastWriteTimeUtc(Path.Combine(served, "1.1.hex"), new DateTime(2026, 2, 3, 4, 5, 6));
            File.WriteAllText(Path.Combine(local, "1.0.hex"), "held");
            using (new FtpServer(Path.Combine(folder, "ftp")))
            using (var tool = OnSoftwareUpdateTab(new ServiceTool().Opened()))
            using (var dialogs = new Dialogs())
            {
                tool.Find<TextBox>("firmwareDirectory").Text = local;
                tool.Find<Button>("checkForFirmwareUpdates").PerformClick();
                // The second click finds every served file already present and must report the
                // folder as up to date.
                tool.Find<Button>("checkForFirmwareUpdates").PerformClick();

                Assert.Equal(new[] { "Info: New firmware was downloaded.", "Info: Local firmware is up to date." }, dialogs.Messages);
                Assert.Equal("1.1.hex", tool.Find<TextBox>("pathToFirmware").Text);
                // A local file with a served name is kept, even when its content differs: only
                // missing files are fetched.
                Assert.Equal("held", File.ReadAllText(Path.Combine(local, "1.0.hex")));
                Assert.Equal(File.ReadAllText(Path.Combine(served, "1.1.hex")), File.ReadAllText(Path.Combine(local, "1.1.hex")));
                Assert.Equal(new DateTime(2025, 6, 7, 8, 9, 10), File.GetLastWriteTime(Path.Combine(local, "1.0.hex")));
                Assert.Equal(new DateTime(2026, 2, 3, 4, 5, 6), File.GetLastWriteTime(Path.Combine(local, "1.1.hex")));
            }
        }

        [Fact]
        public void CheckForUpdatesSaysWhenTheServerCannotBeReachedOrTheFolderWritten()
        {
            var served = Directory.CreateDirectory(Path.Combine(folder, "ftp", "files", "RAIZER_II", "Firmware")).FullName;
            File.WriteAllText(Path.Combine(served, "1.0.hex"), Good);
            var missing = Path.Combine(folder, "missing");
            using (var tool = OnSoftwareUpdateTab(new ServiceTool().Opened()))
            using (var dialogs = new Dialogs())
            {
                tool.Find<TextBox>("firmwareDirectory").Text = missing;
                // No server is running yet, so the first click tests the unreachable case. The
                // second click reaches the server but cannot write to the missing folder. Swapping
                // the two would change both messages.
                tool.Find<Button>("checkForFirmwareUpdates").PerformClick();
                using (new FtpServer(Path.Combine(folder, "ftp")))
                    tool.Find<Button>("checkForFirmwareUpdates").PerformClick();

                Assert.StartsWith(": Could not check for firmware updates", dialogs.Messages[0]);
                Assert.Equal($"Firmware not saved: Could not save the firmware to \"{missing}\".", dialogs.Messages[1]);
            }
        }

        [Fact]
        public void FlashingAGoodFileRunsTheLoaderRemovesItAndReconnects()
        {
            File.WriteAllText(Path.Combine(folder, "good.hex"), Good);
            using (var device = new Connected())
            using (var dialogs = new Dialogs())
            {
                OnSoftwareUpdateTab(device.Tool);
                device.Find<TextBox>("firmwareDirectory").Text = folder;
                device.Find<TextBox>("pathToFirmware").Text = "good.hex";
                Flash(device);

                Assert.Equal(new[] { ": Flashed successfully" }, dialogs.Messages);
                // The loader copy written to the temp folder must be removed after a flash.
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "STMFlashLoader.exe")));
                // After flashing, the tool must reopen the serial line and show the connected
                // state.
                Assert.True(device.SerialPort.IsOpen);
                Assert.Equal("Disconnect", device.Text("connectDisconnect"));
            }
        }

        [Fact]
        public void FlashRefusesNoFileOrAMissingOneAndAMalformedOneFails()
        {
            // This changes the last byte of the first record, its Intel HEX checksum, so the file
            // exists but is malformed.
            File.WriteAllText(Path.Combine(folder, "bad.hex"), Good.Replace("F2", "F3"));
            using (var device = new Connected())
            using (var dialogs = new Dialogs())
            {
                OnSoftwareUpdateTab(device.Tool);
                device.Find<TextBox>("firmwareDirectory").Text = folder;
                // A blank name counts as no firmware selected. The messages are expected in this
                // order.
                foreach (var file in new[] { " ", "missing.hex", "bad.hex" })
                {
                    device.Find<TextBox>("pathToFirmware").Text = file;
                    Flash(device);
                }

                Assert.Equal(new[]
                {
                    "No firmware selected.: Please select the firmware to flash the Raizer with.",
                    $"Could not find {Path.Combine(folder, "missing.hex")}: Firmware not found.",
                    ": Flashing failed",
                }, dialogs.Messages);
            }
        }
    }
}
