/*
 * Tests drive the Import settings dialog as a user would: each test writes a .utp file, shows the
 * dialog modally, and runs its steps from the Shown event so that they execute on the UI thread
 * while the dialog is up. A .utp file is one Base64 line holding UTF-8 text: a header line, then
 * section header lines, each followed by name#YD#value lines. Buttons are clicked with
 * PerformClick, and the file dialog is answered by a timer. The results are checked in the
 * dialog's fields and controls, and in the fresh, empty registry that RegistryTest sets up before
 * each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace USBProtection.Tests
{
    public class ImportSettingsTests : RegistryTest
    {
        /// <summary>
        /// Section header lines as they appear in a .utp file; the dialog sorts the lines that
        /// follow each one into that section.
        /// </summary>
        const string SettApp = @"[HKEY_LOCAL_MACHINE\SOFTWARE\SYSGaurd\SettApp]";
        const string SEmail = @"[HKEY_LOCAL_MACHINE\SOFTWARE\SYSGaurd\SEmail]";
        const string FTP = @"[HKEY_LOCAL_MACHINE\SOFTWARE\SYSGaurd\FTP]";

        /// <summary>
        /// The general section's DWord values but StartMon, Ba, st and sp, which have defaults.
        /// </summary>
        static readonly string[] GeneralValues = { "AOUI#YD#0", "HAppF#YD#0", "SMenuI#YD#0", "DeskIn#YD#0", "RWinStart#YD#0", "HStart#YD#0", "Logformat#YD#0", "DiUSB#YD#0", "EnUSB#YD#1", "FupUSB#YD#0", "ReUSB#YD#0", "MonUSB#YD#1" };

        /// <summary>
        /// Writes a .utp file whose body is the Base64 of the lines.
        /// </summary>
        static string Write(params string[] lines)
        {
            // Each call gets its own file name, 32 hex digits with no hyphens, so tests never
            // share a file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".utp");
            // The lines are joined with "\n", encoded as UTF-8 and then as Base64, so the file
            // holds a single Base64 line.
            File.WriteAllText(path, Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("\n", lines))));
            return path;
        }

        static string Utp(params string[] lines)
        {
            return Write(new[] { "Config File ELTETIX SOFTWARE PVT LTD" }.Concat(lines).ToArray());
        }

        static IEnumerable<Control> Descendants(Control parent)
        {
            // Recursive and depth-first, each child followed by its own descendants; the file
            // dialog's name box and Open button sit in nested containers, not directly on the
            // form.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>
        /// Presses Open File and answers the file dialog with the path once it has listed its
        /// folder.
        /// </summary>
        static void OpenFile(Import_settings dialog, string path)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which keeps running
            // under the modal file dialog; the 3 s delay gives that dialog time to list its
            // folder. It must be started before Press, because Press does not come back until the
            // file dialog has closed.
            Timer answer = new Timer { Interval = 3000 };
            answer.Tick += delegate
            {
                // Stopped before anything else so that it answers only once and does not fire
                // again every 3 s.
                answer.Stop();
                // Takes the first open form that is not the import dialog as the file dialog.
                Form files = Application.OpenForms.Cast<Form>().First(form => !(form is Import_settings));
                // The editable (DropDown) combo box is the file name box; setting its Text is the
                // same as typing the path.
                Descendants(files).OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Descendants(files).OfType<Button>().First(button => button.Text == "Open").PerformClick();
            };
            answer.Start();
            // The assertions after OpenFile rely on this press returning only after the file has
            // been chosen and loaded.
            Press(dialog, "btn_browsefile");
        }

        static Control Find(Form dialog, string name)
        {
            // Searches all nested controls; if no control has that name, indexing [0] throws.
            return dialog.Controls.Find(name, true)[0];
        }

        static bool Ticked(Form dialog, string name)
        {
            return ((CheckBox)Find(dialog, name)).Checked;
        }

        /// <summary>
        /// Shows the dialog as the host program does, runs the steps once it is up, and closes it
        /// if they did not. Returns true when the steps closed it.
        /// </summary>
        static bool Run(Import_settings dialog, Action steps)
        {
            bool closed = false;
            // FormClosing also fires for the dialog.Close below, so closed alone cannot tell who
            // closed the dialog.
            dialog.FormClosing += delegate { closed = true; };
            bool closedBySteps = false;
            // Steps run inside Shown, so they see a visible dialog. Because RegistryTest sets
            // ThrowException mode, a failing assertion comes out of ShowDialog and fails the test.
            dialog.Shown += delegate
            {
                steps();
                // Captured before the Close below, which would also set closed to true.
                closedBySteps = closed;
                if (!closed)
                {
                    // Without this, ShowDialog would never return and the test would hang.
                    dialog.Close();
                }
            };
            dialog.ShowDialog();
            return closedBySteps;
        }

        static void Press(Form dialog, string name)
        {
            ((Button)Find(dialog, name)).PerformClick();
        }

        [Fact]
        public void Cancel_closes_the_dialog_and_writes_nothing()
        {
            using (Import_settings dialog = new Import_settings())
            {
                Assert.True(Run(dialog, () => Press(dialog, "button2")));
            }
            // Keys("") lists the top-level keys; since the registry starts empty, an empty result
            // means Cancel wrote nothing at all.
            Assert.Empty(Keys(""));
        }

        [Fact]
        public void Open_file_ticks_the_sections_that_the_file_holds()
        {
            // Has the header, the general and email sections, and no FTP section.
            string good = Utp(SettApp, "StartMon#YD#0", SEmail, "SPort#YD#587", "SSMPT#YD#smtp.example.com");
            string bad = Write(SEmail, "SPort#YD#25");
            using (Import_settings dialog = new Import_settings())
            {
                Run(dialog, () =>
                {
                    OpenFile(dialog, good);
                    Assert.Equal(good, Find(dialog, "txt_filepath").Text);
                    Assert.Equal("587", dialog.imp_s_port);
                    Assert.Equal("smtp.example.com", dialog.imp_s_smtp);
                    Assert.Equal("0", dialog.StartMon);
                    Assert.True(Ticked(dialog, "chk_General_setting") && Find(dialog, "chk_General_setting").Enabled);
                    Assert.True(Ticked(dialog, "chk_emailsetting") && Find(dialog, "chk_emailsetting").Enabled);
                    // A section missing from the file is unticked and disabled, so it cannot be
                    // chosen.
                    Assert.False(Ticked(dialog, "chk_ftpsetting") || Find(dialog, "chk_ftpsetting").Enabled);
                    Assert.True(Find(dialog, "btn_Import").Enabled);

                    // Loading a second file resets the state left by the first: every section is
                    // cleared and Import is disabled.
                    OpenFile(dialog, bad);
                    Assert.Equal(bad, Find(dialog, "txt_filepath").Text);
                    Assert.False(Ticked(dialog, "chk_General_setting") || Find(dialog, "chk_General_setting").Enabled);
                    Assert.False(Ticked(dialog, "chk_emailsetting") || Find(dialog, "chk_emailsetting").Enabled);
                    Assert.False(Find(dialog, "btn_Import").Enabled);
                });
            }
        }

        [Fact]
        public void Apply_writes_the_ticked_sections_and_sets_the_monitor_flags()
        {
            new PropertiesFile().CreateAppSettReg();
            string file = Utp(new[] { SettApp, "StartMon#YD#0", "Ba#YD#20", "st#YD#4", "sp#YD#1", SEmail, "SPort#YD#587", "SEmailLog#YD#1", "SSimage#YD#0", "SEmail_format#YD#2", FTP, "SFtpServer#YD#ftp.example.com", "SFtpLog#YD#1", "SFtpImage#YD#1", "Sftp_logformat#YD#0" }.Concat(GeneralValues).ToArray());
            using (Import_settings dialog = new Import_settings())
            {
                Run(dialog, () =>
                {
                    OpenFile(dialog, file);
                    Press(dialog, "btn_Import");
                    Assert.Equal("Your Settings have been saved.", Find(dialog, "label1").Text);
                    Assert.False(Find(dialog, "btn_Import").Enabled);
                });
            }
            Assert.Equal("587", Read(@"SOFTWARE\SYSGaurd\SEmail", "SPort"));
            Assert.Equal("ftp.example.com", Read(@"SOFTWARE\SYSGaurd\FTP", "SFtpServer"));
            // SPort comes back as the string "587", but SEmail_format comes back as the int 2, so
            // the dialog stores some values as strings and others as DWords.
            Assert.Equal(2, Read(@"SOFTWARE\SYSGaurd\SWebcamSett", "SEmail_format"));
            Assert.Equal(1, Read(@"SOFTWARE\SYSGaurd\SWebcamSett", "SFtpImage"));
            Assert.Equal(0, Read(@"SOFTWARE\SYSGaurd\SettApp", "StartMon"));
            Assert.Equal(1, Read(@"SOFTWARE\SYSGaurd\SettApp", "MonUSB"));
            Assert.Equal(20, Read(@"SOFTWARE\SYSGaurd\StwPrpt", "Ba"));
            Assert.Equal(4, Read(@"SYSTEM\CurrentControlSet\Services\UsbStor", "Start"));
            Assert.Equal(1, Read(@"SYSTEM\CurrentControlSet\Control\StorageDevicePolicies", "WriteProtect"));
            Assert.Equal(1, Read(@"SOFTWARE\SYSGaurd\SetAppStw", "chkLan"));
            Assert.Equal(1, Read(@"SOFTWARE\SYSGaurd\SetAppStw", "chkCd"));
        }

        [Fact]
        public void Apply_keeps_itself_enabled_when_a_section_fails()
        {
            // Skip(1) drops the valid AOUI line, so its only value is "yes", which is not a
            // number; the general section fails, label1 stays empty and Import stays enabled.
            string file = Utp(new[] { SettApp, "AOUI#YD#yes" }.Concat(GeneralValues.Skip(1)).ToArray());
            using (Import_settings dialog = new Import_settings())
            {
                Run(dialog, () =>
                {
                    OpenFile(dialog, file);
                    Press(dialog, "btn_Import");
                    Assert.Equal("", Find(dialog, "label1").Text);
                    Assert.True(Find(dialog, "btn_Import").Enabled);
                });
            }
        }

        [Fact]
        public void OK_imports_and_closes_the_dialog()
        {
            string file = Utp(new[] { SettApp, "Ba#YD#30" }.Concat(GeneralValues).ToArray());
            using (Import_settings dialog = new Import_settings())
            {
                Assert.True(Run(dialog, () =>
                {
                    OpenFile(dialog, file);
                    // button1 imports and then closes, so Run returns true.
                    Press(dialog, "button1");
                }));
            }
            Assert.Equal(30, Read(@"SOFTWARE\SYSGaurd\StwPrpt", "Ba"));
            // Compared case-insensitively, so the case in which a key name is stored does not
            // matter.
            Assert.DoesNotContain("setappstw", Keys(@"SOFTWARE\SYSGaurd"), StringComparer.OrdinalIgnoreCase);
        }

        [Fact]
        public void Lines_without_their_header_are_not_written_and_missing_lines_take_defaults()
        {
            // SPort is placed under the general header; the dialog still parses it, but email
            // stays unticked, so nothing is written to SEmail.
            string file = Utp(new[] { SettApp, "SPort#YD#587" }.Concat(GeneralValues).ToArray());
            using (Import_settings dialog = new Import_settings())
            {
                Run(dialog, () =>
                {
                    OpenFile(dialog, file);
                    Assert.Equal("587", dialog.imp_s_port);
                    Assert.False(Ticked(dialog, "chk_emailsetting"));
                    Press(dialog, "btn_Import");
                });
            }
            Assert.DoesNotContain("semail", Keys(@"SOFTWARE\SYSGaurd"), StringComparer.OrdinalIgnoreCase);
            // StartMon, Ba, st and sp are absent from the file, so their defaults (1, 12, 3, 0)
            // are written.
            Assert.Equal(1, Read(@"SOFTWARE\SYSGaurd\SettApp", "StartMon"));
            Assert.Equal(12, Read(@"SOFTWARE\SYSGaurd\StwPrpt", "Ba"));
            Assert.Equal(3, Read(@"SYSTEM\CurrentControlSet\Services\UsbStor", "Start"));
            Assert.Equal(0, Read(@"SYSTEM\CurrentControlSet\Control\StorageDevicePolicies", "WriteProtect"));
        }
    }
}
