// Stand-in for the Windows Script Host's COM library (IWshRuntimeLibrary), which has no COM
// server off Windows. It holds only the members that Import_settings calls, and writes a
// shortcut as plain text (target, description, icon location) instead of a .lnk file.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }

        string Description { get; set; }

        string IconLocation { get; set; }

        void Save();
    }

    public class WshShellClass
    {
        /// <summary>
        /// Builds the shortcut in memory only; nothing reaches disk until Save.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }

        class WshShortcut : IWshShortcut
        {
            readonly string _path;

            public WshShortcut(string path)
            {
                _path = path;
            }

            public string TargetPath { get; set; }

            public string Description { get; set; }

            public string IconLocation { get; set; }

            public void Save()
            {
                File.WriteAllLines(_path, new[] { TargetPath, Description, IconLocation });
            }
        }
    }
}
