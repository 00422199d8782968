/*
 * Tests check that PropertiesFile's static fields round-trip through the SetAppStw and StwPrpt
 * keys, with each test starting from an empty registry. Each Get method first writes defaults if
 * its key is absent and then loads the stored values into the fields. Each Set method writes the
 * fields back, so a Set followed by a Get must give the same values. Store writes values the way
 * another program would, to show that Get picks them up.
 */
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace USBProtection.Tests
{
    public class PropertiesFileTests : RegistryTest
    {
        const string SetAppStw = @"SOFTWARE\SYSGaurd\SetAppStw";
        const string StwPrpt = @"SOFTWARE\SYSGaurd\StwPrpt";

        /// <summary>
        /// Writes values through a handle of its own, as the Import settings dialog does.
        /// </summary>
        static void Store(string key, params object[] namesAndValues)
        {
            // CreateSubKey opens the key and creates it if it is absent; the handle is disposed
            // once the values are written.
            using (RegistryKey opened = Registry.LocalMachine.CreateSubKey(key))
            {
                // Arguments come as name, value pairs; an odd count would throw on the last i + 1.
                for (int i = 0; i < namesAndValues.Length; i += 2)
                {
                    opened.SetValue((string)namesAndValues[i], namesAndValues[i + 1], RegistryValueKind.DWord);
                }
            }
        }

        static int[] MonitorFlags()
        {
            return new[] { PropertiesFile.ChooseMonitor, PropertiesFile.ChkUsbMon, PropertiesFile.ChkCdMon, PropertiesFile.ChkLanMon };
        }

        [Fact]
        public void GetAppSettReg_writes_the_defaults_first_and_then_loads_what_is_stored()
        {
            PropertiesFile properties = new PropertiesFile();
            properties.GetAppSettReg();
            // With no key yet, the defaults 1, 1, 0, 0 end up both in the fields and in the
            // registry.
            Assert.Equal(new[] { 1, 1, 0, 0 }, MonitorFlags());
            Assert.Equal(new object[] { 1, 1, 0, 0 }, new[] { "stMon", "chkUsb", "chkCd", "chkLan" }.Select(name => Read(SetAppStw, name)));

            Store(SetAppStw, "stMon", 0, "chkUsb", 0, "chkCd", 1, "chkLan", 1);
            // The key exists now, so this call loads the stored values instead of writing the
            // defaults again.
            properties.GetAppSettReg();
            Assert.Equal(new[] { 0, 0, 1, 1 }, MonitorFlags());
        }

        [Fact]
        public void SetAppSettReg_saves_the_flags_that_GetAppSettReg_loads_back()
        {
            PropertiesFile properties = new PropertiesFile();
            properties.GetAppSettReg();
            PropertiesFile.ChooseMonitor = 0;
            PropertiesFile.ChkUsbMon = 0;
            PropertiesFile.ChkCdMon = 1;
            PropertiesFile.ChkLanMon = 1;
            properties.SetAppSettReg();

            // 5 is neither 0 nor 1, so any field that GetAppSettReg fails to reload would show up
            // in the assertion.
            PropertiesFile.ChooseMonitor = PropertiesFile.ChkUsbMon = PropertiesFile.ChkCdMon = PropertiesFile.ChkLanMon = 5;
            properties.GetAppSettReg();
            Assert.Equal(new[] { 0, 0, 1, 1 }, MonitorFlags());
        }

        [Fact]
        public void GetOptionReg_writes_the_defaults_first_and_then_loads_what_is_stored()
        {
            PropertiesFile properties = new PropertiesFile();
            properties.GetOptionReg();
            Assert.Equal(12, PropertiesFile.UsbLogSize);
            Assert.Equal(Read(StwPrpt, "Ba"), PropertiesFile.UsbLogSize);
            Assert.Equal(10, Read(StwPrpt, "Bb"));

            // Store leaves UsbLogImage's value alone, yet 7 becomes 0: GetOptionReg reloads every
            // field, not only the values that were changed.
            PropertiesFile.UsbLogImage = 7;
            Store(StwPrpt, "Ba", 20, "Bc", 15);
            properties.GetOptionReg();
            Assert.Equal(20, PropertiesFile.UsbLogSize);
            Assert.Equal(15, PropertiesFile.LanLogSize);
            Assert.Equal(0, PropertiesFile.UsbLogImage);
        }

        [Fact]
        public void SetOptionReg_saves_the_options_that_GetOptionReg_loads_back()
        {
            PropertiesFile properties = new PropertiesFile();
            properties.GetOptionReg();
            PropertiesFile.UsbBackUpPath = "/backup/usb";
            PropertiesFile.UsbLogSize = 30;
            // Above int.MaxValue (2147483647), so the round trip checks that UsbLogNum keeps a
            // value that needs 64 bits.
            PropertiesFile.UsbLogNum = 3000000000;
            PropertiesFile.UsbLogImage = 2;
            PropertiesFile.CDLogNum = 6;
            PropertiesFile.LanLogCurrSize = 9;
            properties.SetOptionReg();

            // Cleared, so each assertion below holds only if GetOptionReg really reloaded that
            // field.
            PropertiesFile.UsbBackUpPath = null;
            PropertiesFile.UsbLogSize = PropertiesFile.CDLogNum = 0;
            PropertiesFile.UsbLogNum = PropertiesFile.UsbLogImage = PropertiesFile.LanLogCurrSize = 0;
            properties.GetOptionReg();
            Assert.Equal("/backup/usb", PropertiesFile.UsbBackUpPath);
            Assert.Equal(30, PropertiesFile.UsbLogSize);
            Assert.Equal(3000000000, PropertiesFile.UsbLogNum);
            Assert.Equal(2, PropertiesFile.UsbLogImage);
            Assert.Equal(6, PropertiesFile.CDLogNum);
            Assert.Equal(9, PropertiesFile.LanLogCurrSize);
        }

        [Fact]
        public void SetOptionReg_without_the_key_creates_it_and_writes_the_options_over_the_defaults()
        {
            // GetOptionReg is never called, so StwPrpt does not exist until SetOptionReg creates
            // it. All three paths are the same, so Ac is not tied to any one of them.
            PropertiesFile.UsbBackUpPath = PropertiesFile.CdromBackupPath = PropertiesFile.LanBackupPath = "/backup";
            PropertiesFile.UsbLogSize = 40;
            PropertiesFile.UsbLogImage = 1;
            new PropertiesFile().SetOptionReg();
            Assert.Equal(40, Read(StwPrpt, "Ba"));
            // UsbLogImage is stored under Ei as the string "1", while Ba is stored as the DWord
            // 40.
            Assert.Equal("1", Read(StwPrpt, "Ei"));
            Assert.Equal("/backup", Read(StwPrpt, "Ac"));
        }
    }
}
