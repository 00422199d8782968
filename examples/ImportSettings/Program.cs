using System;
using USBProtection;

namespace ImportSettings
{
    /// <summary>
    /// Does the host program's part: loads the monitor settings, runs the Import settings dialog,
    /// then loads them again and prints them, so that what an import changed can be seen.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            PropertiesFile properties = new PropertiesFile();
            properties.GetAppSettReg();
            properties.GetOptionReg();

            using (Import_settings dialog = new Import_settings())
            {
                dialog.ShowDialog();
            }

            properties.GetAppSettReg();
            properties.GetOptionReg();
            Console.WriteLine("stMon  (ChooseMonitor) = " + PropertiesFile.ChooseMonitor);
            Console.WriteLine("chkUsb (ChkUsbMon)     = " + PropertiesFile.ChkUsbMon);
            Console.WriteLine("chkCd  (ChkCdMon)      = " + PropertiesFile.ChkCdMon);
            Console.WriteLine("chkLan (ChkLanMon)     = " + PropertiesFile.ChkLanMon);
            Console.WriteLine("Ba     (UsbLogSize)    = " + PropertiesFile.UsbLogSize);
        }
    }
}
