using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using USBProtection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace USBProtection.Tests
{
    /// <summary>
    /// Points this process's HKEY_LOCAL_MACHINE at a fresh folder of its own, and empties it
    /// before each test.
    /// </summary>
    public abstract class RegistryTest
    {
        static RegistryTest()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "usbprotection-registry-" + Guid.NewGuid().ToString("N")));
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        protected RegistryTest()
        {
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE", false);
            Registry.LocalMachine.DeleteSubKeyTree("SYSTEM", false);
        }

        protected static object Read(string key, string name)
        {
            using (RegistryKey opened = Registry.LocalMachine.OpenSubKey(key))
            {
                return opened == null ? null : opened.GetValue(name);
            }
        }

        protected static string[] Keys(string key)
        {
            using (RegistryKey opened = Registry.LocalMachine.OpenSubKey(key))
            {
                return opened == null ? new string[0] : opened.GetSubKeyNames();
            }
        }
    }
}
