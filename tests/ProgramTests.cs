using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Licensing;

using Xunit;

namespace Raizer2.Service.Tests
{
    public class ProgramTests
    {
        public ProgramTests() => Support.RestartLicenses();

        [Fact]
        public void WithoutALicenceMainShowsTheLicensesDialogAndEndsWhenItCloses()
        {
            // Every form shown is closed at once. Only the licenses dialog may appear, so the main
            // window is never reached.
            var dialogs = Support.RunMain(form => form.Close());

            Assert.Equal(new[] { typeof(Licenses) }, dialogs.Seen.Select(f => f.GetType()));
        }

        [Fact]
        public void TheAdvancedTabShowsOnlyWithTheAdvancedFeatureAsTheLicensesMenuLeavesIt()
        {
            using (var tool = new ServiceTool())
            {
                var tabs = tool.Find<TabControl>("tabs");
                var menu = tool.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Licenses");
                Assert.DoesNotContain("Advanced", tabs.TabPages.Cast<TabPage>().Select(p => p.Text));

                // The menu shows the dialog modally, so the key is entered from inside the
                // handler, which then closes the dialog.
                using (new Dialogs(dialog =>
                {
                    dialog.Find<TextBox>("textBox1").Text = Support.Key(Feature.Advanced, DateTime.UtcNow.AddDays(1));
                    dialog.Find<Button>("button1").PerformClick();
                    dialog.Close();
                }))
                    menu.PerformClick();
                // Advanced becomes the second tab, at index 1.
                Assert.Equal("Advanced", tabs.TabPages[1].Text);

                // With licensing restarted the Advanced feature is gone, so closing the dialog
                // from the menu must take the tab away.
                Support.RestartLicenses();
                using (new Dialogs(dialog => dialog.Close()))
                    menu.PerformClick();
                Assert.DoesNotContain("Advanced", tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            }
        }

        [Fact]
        public void TheScreenshotButtonPutsTheWindowOnTheClipboard()
        {
            using (var tool = new ServiceTool().Opened())
            {
                // Text goes on the clipboard first, so an image of the right size can only come
                // from the button.
                Clipboard.SetText("before");
                tool.Find<Button>("screenshooter").PerformClick();

                // The image matches the whole window's Size, not its ClientSize.
                Assert.Equal(tool.Size, Support.ClipboardImage().Size);
            }
        }

        [Fact]
        public void TheTitleCarriesTheVersionAndADebugTraceIsWritten()
        {
            using (var tool = new ServiceTool().Opened())
            {
                var version = FileVersionInfo.GetVersionInfo(typeof(ServiceTool).Assembly.Location).ProductVersion;
                Assert.Equal("Raizer II Service Tool Version " + version, tool.Text);

                tool.Call("UIEnabled", false);
                // The newest trace file by write time is the one this run wrote to.
                var trace = Directory.GetFiles(".", "debug *.txt").OrderBy(File.GetLastWriteTime).Last();
                Assert.Matches(@"debug \d\d-\d\d-\d{4} \d\d-\d\d\.txt$", trace);
                // After "debug " come the day and a dash, then the month at characters 9 and 10.
                Assert.Equal(DateTime.Now.Month, int.Parse(Path.GetFileName(trace).Substring(9, 2)));
                Assert.Contains(" - Refresher False", File.ReadAllText(trace));
            }
        }
    }
}
