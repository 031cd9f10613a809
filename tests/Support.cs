using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using Licensing;

using Raizer2.Service;

using Xunit;

using Timer = System.Windows.Forms.Timer;

// The windows, the clipboard and the licences are shared by the whole process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Raizer2.Service.Tests
{
    static class Support
    {
        /// <summary>ApplicationData for the whole run, so saved licences land in a folder of the tests' own.</summary>
        public static readonly string ApplicationData = Path.Combine(Path.GetTempPath(), "raizer2-tests-" + Process.GetCurrentProcess().Id);
        public static string LicenseFolder => Path.Combine(ApplicationData, "Raizer2", "Licenses");

        [ModuleInitializer]
        internal static void PointApplicationDataAtTemp()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ApplicationData);
        }

        public static string Key(Feature feature, DateTime expiration) => License.GenerateKey(Machine.Info, expiration, feature);

        /// <summary>Runs the Licenses type's start-up again, as a new start of the program would.</summary>
        public static void RestartLicenses(bool keepSavedKeys = false)
        {
            if (!keepSavedKeys && Directory.Exists(LicenseFolder)) Directory.Delete(LicenseFolder, true);
            typeof(Licenses).TypeInitializer.Invoke(null, null);
        }

        /// <summary>A program start with just this feature licensed by a saved key.</summary>
        public static void Licensed(Feature feature)
        {
            RestartLicenses();
            Directory.CreateDirectory(LicenseFolder);
            File.WriteAllText(Path.Combine(LicenseFolder, "test.key"), Key(feature, DateTime.UtcNow.AddDays(1)));
            RestartLicenses(keepSavedKeys: true);
        }

        /// <summary>Starts the program through its Main, as its users do; it is then the entry assembly.</summary>
        public static Dialogs RunMain(Action<Form> answer)
        {
            using (var dialogs = new Dialogs(answer))
            {
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(ServiceTool).Assembly.Location);
                return dialogs;
            }
        }

        /// <summary>Shows the window and lets it draw, so its buttons can be clicked.</summary>
        public static T Opened<T>(this T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The image on the clipboard. Mono's X11 driver neither gives an image back through
        /// Clipboard.GetImage nor offers it to other programs; it keeps it in its own store.
        /// </summary>
        public static Image ClipboardImage()
        {
            var store = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11")?.GetField("Clipboard", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            return Clipboard.GetImage() ?? (Image)store?.GetType().GetField("image_source", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(store);
        }

        /// <summary>The window's control of that name, also on a tab page the window has taken out.</summary>
        public static T Find<T>(this Form form, string name) where T : Control => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        public static object Call(this object target, string method, params object[] arguments) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(target, arguments);

        /// <summary>Answers Mono's Open or Save As window: types the path and clicks its button.</summary>
        public static void ChooseFile(Form dialog, string path)
        {
            dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            dialog.Controls.OfType<Button>().Single(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        }

        /// <summary>Pumps this thread's messages until the condition holds; false after the timeout.</summary>
        public static bool Until(Func<bool> condition, int seconds = 10, Action eachTurn = null)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                eachTurn?.Invoke();
                if (condition()) return true;
                Thread.Sleep(20);
            }
            return false;
        }
    }

    /// <summary>
    /// While it lives, closes each message box that opens on this thread, keeping "caption: text",
    /// and hands every other window that opens to <c>answer</c>. Windows still open 20 s after it began
    /// are closed, so that a test fails rather than hangs.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<Form> Seen = new List<Form>();
        readonly Timer timer = new Timer { Interval = 100 };

        public Dialogs(Action<Form> answer = null)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var started = DateTime.Now;
            timer.Tick += (s, e) =>
            {
                if (DateTime.Now - started > TimeSpan.FromSeconds(20))
                    foreach (var form in Seen.Where(f => !f.IsDisposed).ToList()) form.Close();
                foreach (var form in Application.OpenForms.Cast<Form>().Except(before).Except(Seen).ToList())
                {
                    Seen.Add(form);
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.Close();
                    }
                    // Later, so that a window the answer opens is handled too.
                    else if (answer != null) form.BeginInvoke(answer, form);
                }
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();
    }
}
