using System.Windows.Forms;
using Xunit;

namespace USBProtection.Tests
{
    public class ImportSettingsTests : RegistryTest
    {
        /// <summary>
        /// Shows the dialog as the host program does, runs the steps once it is up, and closes it
        /// if they did not. Returns true when the steps closed it.
        /// </summary>
        static bool Run(Import_settings dialog, System.Action steps)
        {
            bool closed = false;
            dialog.FormClosing += delegate { closed = true; };
            bool closedBySteps = false;
            dialog.Shown += delegate
            {
                steps();
                closedBySteps = closed;
                if (!closed)
                {
                    dialog.Close();
                }
            };
            dialog.ShowDialog();
            return closedBySteps;
        }

        static void Press(Form dialog, string name)
        {
            ((Button)dialog.Controls.Find(name, true)[0]).PerformClick();
        }

        [Fact]
        public void Cancel_closes_the_dialog_and_writes_nothing()
        {
            using (Import_settings dialog = new Import_settings())
            {
                Assert.True(Run(dialog, () => Press(dialog, "button2")));
            }
            Assert.Empty(Keys(""));
        }
    }
}
