using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Licensing;

using Xunit;

namespace Raizer2.Service.Tests
{
    public class LicensesDialogTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from freshly restarted
        /// licensing.
        /// </summary>
        public LicensesDialogTests() => Support.RestartLicenses();

        /// <summary>
        /// With no folder yet nothing has been saved, so this gives an empty array instead of
        /// throwing.
        /// </summary>
        static string[] SavedKeys() => Directory.Exists(Support.LicenseFolder) ? Directory.GetFiles(Support.LicenseFolder, "*.key").Select(File.ReadAllText).ToArray() : new string[0];

        /// <summary>
        /// The Dialogs capture ends before returning, so the result holds only the messages raised
        /// by this one click. Callers read them after disposal.
        /// </summary>
        static Dialogs Activate(Licenses dialog, string key)
        {
            using (var dialogs = new Dialogs())
            {
                dialog.Find<TextBox>("textBox1").Text = key;
                dialog.Find<Button>("button1").PerformClick();
                return dialogs;
            }
        }

        [Fact]
        public void OpensWithTheMachineInformationInPairsOfDigits()
        {
            using (var dialog = new Licenses())
            {
                var text = dialog.Find<TextBox>("machineInfoTextBox").Text;

                // Digits go in pairs split by single spaces, and only the last group may be a
                // single digit, for example "12 34 5".
                Assert.Matches(@"^(\d\d )*\d\d?$", text);
                // Dropping the spaces must give back the machine number, so the grouping adds
                // nothing else.
                Assert.Equal(Machine.Info.ToString(), text.Replace(" ", ""));
            }
        }

        [Fact]
        public void TheClipboardButtonCopiesTheMachineInformationAndSaysSo()
        {
            using (var dialog = new Licenses().Opened())
            using (var dialogs = new Dialogs())
            {
                dialog.Find<Button>("button2").PerformClick();

                Assert.Equal(Licenses.MachineInfo, Clipboard.GetText());
                // Messages are recorded as caption, colon and text. This one has an empty caption.
                Assert.Equal(new[] { $": {Licenses.MachineInfo} copied." }, dialogs.Messages);
            }
        }

        [Fact]
        public void ActivatingAValidKeyListsAndSavesItAndAWrongKeyStaysWithTheReason()
        {
            var expiration = DateTime.UtcNow.AddDays(40);
            var key = Support.Key(Feature.Advanced, expiration);
            using (var dialog = new Licenses().Opened())
            {
                var wrong = Activate(dialog, "not a key");
                // The caption comes from the dialog, and the text after it comes from the
                // exception Unpack throws.
                Assert.Equal(new[] { "The key is invalid.: The key must be 16 characters." }, wrong.Messages);
                Assert.Equal("not a key", dialog.Find<TextBox>("textBox1").Text);
                // This one is sixteen characters, so it gets past the length check and is refused
                // for another reason. Only the start of the message is checked.
                var mistyped = Activate(dialog, "aQ/bk/X-RmsBeAI=");
                Assert.StartsWith("The key is invalid.: ", mistyped.Messages.Single());
                Assert.Equal("aQ/bk/X-RmsBeAI=", dialog.Find<TextBox>("textBox1").Text);
                Assert.Empty(SavedKeys());

                Activate(dialog, key);
                Assert.Equal(new[] { $"{Feature.Advanced} {expiration:dd-MM-yyyy}" }, dialog.Find<ListBox>("activeLicenses").Items.Cast<string>());
                Assert.Equal(new[] { key }, SavedKeys());
                // The box is cleared only after a key is accepted. Refused keys stay in it for
                // correcting.
                Assert.Equal("", dialog.Find<TextBox>("textBox1").Text);
            }
        }

        [Fact]
        public void AnExpiredOrOlderKeyIsNeitherListedNorSavedAndALaterOneExtends()
        {
            var held = DateTime.UtcNow.AddDays(10);
            using (var dialog = new Licenses().Opened())
            {
                Activate(dialog, Support.Key(Feature.Advanced, held));
                Activate(dialog, Support.Key(Feature.Base, DateTime.UtcNow.AddDays(-1)));
                // This key ends one day before the key already held, so it must neither replace it
                // nor be saved.
                Activate(dialog, Support.Key(Feature.Advanced, held.AddDays(-1)));
                Assert.Equal(new[] { $"{Feature.Advanced} {held:dd-MM-yyyy}" }, dialog.Find<ListBox>("activeLicenses").Items.Cast<string>());
                Assert.Single(SavedKeys());

                // A later expiry replaces the listed entry, while both key files stay on disk.
                Activate(dialog, Support.Key(Feature.Advanced, held.AddDays(5)));
                Assert.Equal(new[] { $"{Feature.Advanced} {held.AddDays(5):dd-MM-yyyy}" }, dialog.Find<ListBox>("activeLicenses").Items.Cast<string>());
                Assert.Equal(2, SavedKeys().Length);
            }
        }

        [Fact]
        public void KeysSavedEarlierLoadAtStartAndAnUnreadableOrInvalidOneIsReported()
        {
            var expiration = DateTime.UtcNow.AddDays(3);
            Directory.CreateDirectory(Support.LicenseFolder);
            File.WriteAllText(Path.Combine(Support.LicenseFolder, "saved.key"), Support.Key(Feature.Advanced, expiration));
            var garbage = Path.Combine(Support.LicenseFolder, "garbage.key");
            File.WriteAllText(garbage, "this is not a key");
            var locked = Path.Combine(Support.LicenseFolder, "locked.key");
            // FileShare.None keeps the file unreadable to the loader until this stream closes.
            using (new FileStream(locked, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            using (var dialogs = new Dialogs())
            {
                Support.RestartLicenses(keepSavedKeys: true);

                // Folder order is not fixed, so the messages are sorted before comparing. The
                // garbage and locked files give the same message.
                Assert.Equal(new[] { garbage, locked }.Select(key => $"Could not read key.: The key at \"{key}\" could not be read."), dialogs.Messages.OrderBy(m => m));
            }
            Assert.Equal(Feature.Advanced, Licenses.EnabledFeatures.Single().Key);
            // UtcNow carries fractions of a second, so the loaded expiry may be off by up to a
            // second either way.
            Assert.Equal(expiration, Licenses.EnabledFeatures.Single().Value, TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void CloseAndContinueIsEnabledOnceTheBaseFeatureIsLicensedAndClosesTheDialog()
        {
            using (var dialog = new Licenses().Opened())
            {
                var closeAndContinue = dialog.Find<Button>("closeAndContinue");
                Assert.False(closeAndContinue.Enabled);

                // A Core key alone is enough to enable the button.
                Activate(dialog, Support.Key(Feature.Core, DateTime.UtcNow.AddDays(1)));
                Assert.True(closeAndContinue.Enabled);
                closeAndContinue.PerformClick();
                Assert.False(dialog.Visible);
            }
        }
    }
}
