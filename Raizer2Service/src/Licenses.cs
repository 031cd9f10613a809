/*
 * Loads saved license keys into one feature-to-expiry map shared by all forms, and lets the user
 * view that map, activate new keys and copy the machine string. A static constructor fills the map
 * from key files before the form is first used. Loading and activation both go through AddFeature,
 * so each feature keeps its latest unexpired date. Activated keys are saved in the folder the
 * loader scans, so they load again on the next run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Licensing;
using License = Licensing.License;

namespace Raizer2.Service
{
    public class Licenses : Form
    {
        /// <summary>
        /// Per-user application data folder. The static constructor reads *.key files from here and
        /// activation writes new ones here.
        /// </summary>
        static string LicensePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Raizer2", "Licenses");
        /// <summary>
        /// Inserts a space after every two characters and trims the trailing one, so "A1B2C3"
        /// becomes "A1 B2 C3".
        /// </summary>
        public static readonly string MachineInfo = Regex.Replace(Machine.Info.ToString(), ".{2}", "$0 ").Trim();
        /// <summary>
        /// Only AddFeature changes this map. Other code sees it through the read-only view below.
        /// </summary>
        static Dictionary<Feature, DateTime> enabledFeatures = new Dictionary<Feature, DateTime>();
        public static IReadOnlyDictionary<Feature, DateTime> EnabledFeatures => enabledFeatures;

        private GroupBox groupBox1;
        private Label machineInfoLabel;
        private ListBox activeLicenses;
        private GroupBox groupBox2;
        private TextBox textBox1;
        private Button button1;
        private GroupBox groupBox3;
        private Label label2;
        private Button closeAndContinue;
        private TextBox machineInfoTextBox;
        private Button button2;
        private IContainer components = null;

        public Licenses()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the box. It shows the same
            // spaced string that the copy button puts on the clipboard.
            machineInfoTextBox.Text = MachineInfo;
            UpdateActiveLicenses();
            closeAndContinue.Click += (s, e) => Close();
        }
        /// <summary>
        /// Rebuilds the list between BeginUpdate and EndUpdate so the box redraws once. Each entry
        /// is the feature name and its expiry in day-month-year form with dashes.
        /// </summary>
        void UpdateActiveLicenses()
        {
            activeLicenses.BeginUpdate();
            activeLicenses.Items.Clear();
            foreach (var (feature, expiration) in EnabledFeatures)
                activeLicenses.Items.Add($"{feature} {expiration.ToString("dd-MM-yyyy")}");
            activeLicenses.EndUpdate();
            // Continuing needs Core; the designer starts this button disabled.
            closeAndContinue.Enabled = EnabledFeatures.ContainsKey(Feature.Core);
        }
        /// <summary>
        /// Runs once before the type is first used, so saved keys load before any window shows. A
        /// file that can't be read or isn't a key for this machine is reported and skipped; the
        /// folder itself failing ends the scan with one message.
        /// </summary>
        static Licenses()
        {
            try
            {
                // Check for licenses in AppData.
                if (Directory.Exists(LicensePath))
                {
                    foreach (var license in Directory.EnumerateFiles(LicensePath, "*.key"))
                    {
                        try
                        {
                            // AddFeature's result is ignored here, so an expired or older key file
                            // is skipped without a message and stays in the folder.
                            var (feature, expiration) = License.Unpack(File.ReadAllText(license));
                            AddFeature(feature, expiration);
                        }
                        catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is FormatException)
                        {
                            MessageBox.Show($"The key at \"{license}\" could not be read.", "Could not read key.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Could not read license keys.", "Licenses", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Keeps the latest expiry per feature. An expired key, or one expiring before the stored
        /// date, returns false and is neither listed nor saved; an equal date returns true.
        /// </summary>
        static bool AddFeature(Feature feature, DateTime expiration)
        {
            if (expiration < DateTime.UtcNow) return false;
            if (enabledFeatures.ContainsKey(feature))
            {
                // Example: with Core stored at day 10, a key for day 8 returns false here, and a
                // key for day 12 replaces the stored date.
                if (enabledFeatures[feature] > expiration) return false;
                enabledFeatures[feature] = expiration;
            }
            else
                enabledFeatures.Add(feature, expiration);
            return true;
        }
        private void AddLicenseIfValid(object sender, EventArgs e)
        {
            try
            {
                // An ArgumentException or FormatException from here goes to the catch below and
                // shows its message. AddFeature runs before anything is written, so a rejected key
                // leaves no file.
                var (feature, expiration) = License.Unpack(textBox1.Text);
                // Only store the license if it activates or extends a feature.
                if (!AddFeature(feature, expiration)) return;
                // The feature is new or extended, so store the license.
                if (!Directory.Exists(LicensePath))
                    Directory.CreateDirectory(LicensePath);
                // A fresh GUID name keeps saved keys from overwriting each other. The raw text is
                // stored so the loader can unpack it again.
                File.WriteAllText(Path.Combine(LicensePath, $"{Guid.NewGuid()}.key"), textBox1.Text);
                // If Core was just added, this also enables the close button.
                UpdateActiveLicenses();
                // Cleared only after success, so a rejected key stays in the box.
                textBox1.Text = "";
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
            {
                MessageBox.Show(ex.Message, "The key is invalid.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CopyMachineInfoToClipboard(object sender, EventArgs e)
        {
            try
            {
                // Any exception from copying or from the confirmation shows one error message
                // instead.
                Clipboard.SetText(MachineInfo, TextDataFormat.UnicodeText);
                MessageBox.Show(MachineInfo + " copied.");
            }
            catch
            {
                MessageBox.Show("Could not copy " + MachineInfo + ".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Designer components are released only on an explicit dispose. The base form then
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: the machine string and copy button at the top, the active list, key
        /// entry with Activate, and the close button, which starts disabled. The copy and Activate
        /// handlers are wired here, and the close handler is wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(Licenses));
            groupBox1 = new GroupBox();
            button2 = new Button();
            machineInfoTextBox = new TextBox();
            machineInfoLabel = new Label();
            activeLicenses = new ListBox();
            groupBox2 = new GroupBox();
            textBox1 = new TextBox();
            button1 = new Button();
            groupBox3 = new GroupBox();
            label2 = new Label();
            closeAndContinue = new Button();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            SuspendLayout();
            // groupBox1
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(button2);
            groupBox1.Controls.Add(machineInfoTextBox);
            groupBox1.Controls.Add(machineInfoLabel);
            groupBox1.Location = new Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(453, 41);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Machine information";
            // button2
            button2.Location = new Point(403, 11);
            button2.Name = "button2";
            button2.Size = new Size(44, 23);
            button2.TabIndex = 8;
            button2.Text = "📋";
            button2.UseVisualStyleBackColor = true;
            button2.Click += CopyMachineInfoToClipboard;
            // machineInfoTextBox
            machineInfoTextBox.Location = new Point(315, 13);
            machineInfoTextBox.Name = "machineInfoTextBox";
            machineInfoTextBox.ReadOnly = true;
            machineInfoTextBox.Size = new Size(81, 20);
            machineInfoTextBox.TabIndex = 7;
            machineInfoTextBox.Text = "11 22 33 44 55";
            // machineInfoLabel
            machineInfoLabel.AutoSize = true;
            machineInfoLabel.Location = new Point(6, 16);
            machineInfoLabel.Name = "machineInfoLabel";
            machineInfoLabel.Size = new Size(310, 13);
            machineInfoLabel.TabIndex = 0;
            machineInfoLabel.Text = "Please provide the following to MIRORIA when requesting a license: ";
            // activeLicenses
            activeLicenses.Dock = DockStyle.Fill;
            activeLicenses.FormattingEnabled = true;
            activeLicenses.Location = new Point(3, 16);
            activeLicenses.Name = "activeLicenses";
            activeLicenses.Size = new Size(447, 176);
            activeLicenses.TabIndex = 1;
            // groupBox2
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(activeLicenses);
            groupBox2.Location = new Point(12, 59);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(453, 195);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            groupBox2.Text = "Active licenses";
            // textBox1
            textBox1.Location = new Point(9, 32);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(357, 20);
            textBox1.TabIndex = 3;
            // button1
            button1.Location = new Point(372, 30);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 4;
            button1.Text = "Activate";
            button1.UseVisualStyleBackColor = true;
            button1.Click += AddLicenseIfValid;
            // groupBox3
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(label2);
            groupBox3.Controls.Add(button1);
            groupBox3.Controls.Add(textBox1);
            groupBox3.Location = new Point(12, 260);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(453, 63);
            groupBox3.TabIndex = 5;
            groupBox3.TabStop = false;
            groupBox3.Text = "License activation";
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(6, 16);
            label2.Name = "label2";
            label2.Size = new Size(315, 13);
            label2.TabIndex = 5;
            label2.Text = "Please enter the license key from MIRORIA here to activate a feature.";
            // closeAndContinue
            closeAndContinue.Enabled = false;
            closeAndContinue.Location = new Point(359, 334);
            closeAndContinue.Name = "closeAndContinue";
            closeAndContinue.Size = new Size(106, 23);
            closeAndContinue.TabIndex = 6;
            closeAndContinue.Text = "Close and continue";
            closeAndContinue.UseVisualStyleBackColor = true;
            // Licenses
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(477, 369);
            Controls.Add(closeAndContinue);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimumSize = new Size(493, 372);
            Name = "Licenses";
            Text = "Licenses";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
