using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace USBProtection.Tests
{
    /// <summary>
    /// Points HKEY_LOCAL_MACHINE at a fresh, empty folder before each test.
    /// </summary>
    public abstract class RegistryTest
    {
        static RegistryTest()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        protected RegistryTest()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "usbprotection-registry-" + Guid.NewGuid().ToString("N")));
            // Mono reads MONO_REGISTRY_PATH once and keeps every key that the code leaves open,
            // with its values; forget both, so that the next call starts in the new folder.
            Type keyHandler = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
            lock (keyHandler)
            {
                keyHandler.GetField("machine_store", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                foreach (string table in new[] { "key_to_handler", "dir_to_handler" })
                {
                    ((Hashtable)keyHandler.GetField(table, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
                }
            }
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
