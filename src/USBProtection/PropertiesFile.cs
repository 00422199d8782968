/*
 * Keeps the program's settings in static properties and loads or saves them from two keys under
 * HKEY_LOCAL_MACHINE\SOFTWARE\SYSGaurd. SetAppStw holds four monitor switches, and StwPrpt holds a
 * backup path and three log numbers for each of the USB, CD-ROM and LAN groups. Each Get method
 * opens its key, creates it with defaults through the matching Create method when it is absent,
 * and copies the values into the statics. Each Set method writes the statics back. Because the
 * state is static, every PropertiesFile instance shares the same values, so calling Get before the
 * matching Set ensures the string paths are filled before they are written.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.AccessControl;
using System;
using iTuner;

namespace USBProtection
{
    public class PropertiesFile
    {
        //application settimg
        private static int _chooseMonitor;

        /// <summary>
        /// Mirrors the stMon value in SetAppStw. GetAppSettReg gives it 1 when the key is absent
        /// and 0 when only the value is missing.
        /// </summary>
        public static int ChooseMonitor
        {
          get { return PropertiesFile._chooseMonitor; }
          set { PropertiesFile._chooseMonitor = value; }
        }

        private static int _chkUsbMon;

        /// <summary>
        /// Mirrors chkUsb. Like ChkCdMon (chkCd) and ChkLanMon (chkLan), it is seeded with 1 or 0,
        /// and only USB starts at 1.
        /// </summary>
        public static int ChkUsbMon
        {
          get { return PropertiesFile._chkUsbMon; }
          set { PropertiesFile._chkUsbMon = value; }
        }

        private static int _chkCdMon;

        public static int ChkCdMon
        {
          get { return PropertiesFile._chkCdMon; }
          set { PropertiesFile._chkCdMon = value; }
        }

        private static int _chkLanMon;

        public static int ChkLanMon
        {
          get { return PropertiesFile._chkLanMon; }
          set { PropertiesFile._chkLanMon = value; }
        }

        //usb monitor settings
        private bool _usbStatus;

        /// <summary>
        /// Unlike the other settings, this and IsUsbReadOnly belong to each instance, and no method
        /// here loads or saves them, so a new PropertiesFile starts with both false.
        /// </summary>
        public bool UsbStatus
        {
          get { return _usbStatus; }
          set { _usbStatus = value; }
        }

        private bool _usbReadOnly;

        public bool IsUsbReadOnly
        {
          get { return _usbReadOnly; }
          set { _usbReadOnly = value; }
        }

        private static string _usbBackUpPath;

        /// <summary>
        /// Loaded from the Aa value, which CreateOptionReg seeds with Application.StartupPath.
        /// SetOptionReg writes it back, and RegistryKey.SetValue rejects a null value, so it must
        /// be set before saving.
        /// </summary>
        public static string UsbBackUpPath
        {
            get { return PropertiesFile._usbBackUpPath; }
            set { PropertiesFile._usbBackUpPath = value; }
        }

        private static string _usbBackupFullPath;

        /// <summary>
        /// No method in this class loads or saves this path, so it stays null until assigned.
        /// </summary>
        public static string UsbBackupFullPath
        {
          get { return PropertiesFile._usbBackupFullPath; }
          set { PropertiesFile._usbBackupFullPath = value; }
        }
        public const string UsbBackupFolder = "UsbBackup";

        private static int _usbLogSize;

        /// <summary>
        /// Read with Convert.ToInt16, so a stored value above 32767 makes GetOptionReg throw
        /// OverflowException instead of loading it. The default is 12.
        /// </summary>
        public static int UsbLogSize
        {
          get { return PropertiesFile._usbLogSize; }
          set { PropertiesFile._usbLogSize = value; }
        }

        private static long _usbLogNum;

        /// <summary>
        /// Declared long, unlike CDLogNum and LanLogNum, and read with Convert.ToInt64 from Ca. The
        /// default is 1.
        /// </summary>
        public static long UsbLogNum
        {
          get { return PropertiesFile._usbLogNum; }
          set { PropertiesFile._usbLogNum = value; }
        }

        private static long _usbLogCurrSize;

        /// <summary>
        /// Typed long but read with Convert.ToInt32, so a stored value above 2147483647 throws
        /// during loading. The default is 4.
        /// </summary>
        public static long UsbLogCurrSize
        {
          get { return PropertiesFile._usbLogCurrSize; }
          set { PropertiesFile._usbLogCurrSize = value; }
        }

        private static string _usbLogFolder;

        /// <summary>
        /// This, UsbLogImageFolder and UsbLogFilePath are plain holders that no method here fills.
        /// The constants beside them are fixed folder names.
        /// </summary>
        public static string UsbLogFolder
        {
          get { return PropertiesFile._usbLogFolder; }
          set { PropertiesFile._usbLogFolder = value; }
        }

        private static string _UsbLogImageFolder;

        public static string UsbLogImageFolder
        {
            get { return PropertiesFile._UsbLogImageFolder; }
            set { PropertiesFile._UsbLogImageFolder = value; }
        }
        public const string UsbLogFolderName = "UsbLogs";
        public const string UsbLogImageFolderName = "UsbImage";

        private static string _usbLogFilePath;

        public static string UsbLogFilePath
        {
          get { return PropertiesFile._usbLogFilePath; }
          set { PropertiesFile._usbLogFilePath = value; }
        }

        //cdrom monitor settings
        private static string _cdromBackupPath;

        /// <summary>
        /// Loaded from Ab. The CD-ROM group follows the USB group with value names ending in b and
        /// a default log size of 10 instead of 12.
        /// </summary>
        public static string CdromBackupPath
        {
          get { return PropertiesFile._cdromBackupPath; }
          set { PropertiesFile._cdromBackupPath = value; }
        }

        private static string _cdBackupFullPath;

        public static string CdBackupFullPath
        {
          get { return PropertiesFile._cdBackupFullPath; }
          set { PropertiesFile._cdBackupFullPath = value; }
        }

        public const string CdromBackupFolder = "CDRomBackup";
        
        private static int _cdromLogSize;

        public static int CdromLogSize
        {
          get { return PropertiesFile._cdromLogSize; }
          set { PropertiesFile._cdromLogSize = value; }
        }

        private static int _cdLogNum;

        /// <summary>
        /// Typed int but read with Convert.ToInt16 from Cb, so a value outside -32768 to 32767
        /// throws during loading.
        /// </summary>
        public static int CDLogNum
        {
          get { return PropertiesFile._cdLogNum; }
          set { PropertiesFile._cdLogNum = value; }
        }

        private static long _cdLogCurrSize;

        public static long CdLogCurrSize
        {
          get { return PropertiesFile._cdLogCurrSize; }
          set { PropertiesFile._cdLogCurrSize = value; }
        }

        private static string _cdromDirPath;

        public static string CdromDirPath
        {
          get { return PropertiesFile._cdromDirPath; }
          set { PropertiesFile._cdromDirPath = value; }
        }
        public const string CdromLogFolder = "CDRomLogs";

        //lan device monitor settings
        private static string _lanBackupPath;

        /// <summary>
        /// Loaded from Ac. The LAN group uses value names ending in c and the same defaults as the
        /// CD-ROM group: 10, 1 and 4.
        /// </summary>
        public static string LanBackupPath
        {
          get { return PropertiesFile._lanBackupPath; }
          set { PropertiesFile._lanBackupPath = value; }
        }

        private static int _lanLogSize;

        public static int LanLogSize
        {
          get { return PropertiesFile._lanLogSize; }
          set { PropertiesFile._lanLogSize = value; }
        }

        private static int _lanLogNum;

        public static int LanLogNum
        {
          get { return PropertiesFile._lanLogNum; }
          set { PropertiesFile._lanLogNum = value; }
        }

        private static long _lanLogCurrSize;

        public static long LanLogCurrSize
        {
          get { return PropertiesFile._lanLogCurrSize; }
          set { PropertiesFile._lanLogCurrSize = value; }
        }

        private static string  _lanLogDirPath;

        public static string LanLogDirPath
        {
          get { return PropertiesFile._lanLogDirPath; }
          set { PropertiesFile._lanLogDirPath = value; }
        }
        public const string LanDevLogFolder = "LanDevLogs";

        private static long _UsbLogImage;

        /// <summary>
        /// Stored under Ei, which CreateOptionReg never writes, so on a freshly created key
        /// GetValue returns null and this reads as 0. When the whole key is missing, GetOptionReg
        /// leaves this value unchanged.
        /// </summary>
        public static long UsbLogImage
        {
            get 
            {
                return PropertiesFile._UsbLogImage;
            }
            set
            {
                PropertiesFile._UsbLogImage = value;
            }
        }

        private static string _frm_usblog_cbvalue;

        /// <summary>
        /// No method in this class reads or writes this string.
        /// </summary>
        public static string frm_usblog_cbvalue
        {
            get { return PropertiesFile._frm_usblog_cbvalue; }
            set { PropertiesFile._frm_usblog_cbvalue = value; }
        }
        

        /// <summary>
        /// create application setting Registry
        /// </summary>
        public void CreateAppSettReg()
        {
            // CreateSubKey opens the key if it already exists, so calling this again resets all
            // four values to their defaults. Any failure is only shown in a message box, and the
            // caller carries on.
            try
            {
                //create reg object
                RegistryKey CreateAppStw = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYSGaurd\SetAppStw");
                //create values
                CreateAppStw.SetValue("stMon", 1, RegistryValueKind.DWord);
                CreateAppStw.SetValue("chkUsb", 1, RegistryValueKind.DWord);
                CreateAppStw.SetValue("chkCd", 0, RegistryValueKind.DWord);
                CreateAppStw.SetValue("chkLan", 0, RegistryValueKind.DWord);

                CreateAppStw.Close();

            }
            catch (Exception Create_Reg_Err)
            {
                MessageBox.Show("Exception : in CreateAppSettReg() in properties class \n" + Create_Reg_Err.Message);
            }
        }
        /// <summary>
        /// get application setting registry
        /// </summary>
        public void GetAppSettReg()
        {
            // A null result means the whole key is absent. Individual missing values are handled
            // in the else branch.
            RegistryKey GetAppStw = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\SetAppStw", true);
            //check reg exist or not
            if (GetAppStw == null)
            {
                //create call
                CreateAppSettReg();
                // These are assigned directly rather than read back, so the statics get the
                // defaults even when CreateAppSettReg failed and only showed its message.
                PropertiesFile.ChooseMonitor = 1;
                PropertiesFile.ChkUsbMon = 1;
                PropertiesFile.ChkCdMon = 0;
                PropertiesFile.ChkLanMon = 0;
            }
            else
            {
                // A missing value comes back as null and Convert turns it into 0, so a missing
                // value reads as the monitor being off.
                PropertiesFile.ChooseMonitor = Convert.ToInt16(GetAppStw.GetValue("stMon", null));
                PropertiesFile.ChkUsbMon = Convert.ToInt16(GetAppStw.GetValue("chkUsb", null));
                PropertiesFile.ChkCdMon = Convert.ToInt16(GetAppStw.GetValue("chkCd", null));
                PropertiesFile.ChkLanMon = Convert.ToInt16(GetAppStw.GetValue("chkLan", null));
                GetAppStw.Close();
            }

        }
        /// <summary>
        /// Set application stw registry values
        /// </summary>
        public void SetAppSettReg()
        {
            // The key must already exist, for example after an earlier GetAppSettReg, because
            // ValueCount is read straight away.
            RegistryKey CreateAppStw = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\SetAppStw", true);

            if (CreateAppStw.ValueCount == 0)
            {
                // Writes defaults through its own handle. The SetValue calls below then overwrite
                // all four with the current statics, so the net result is always the in-memory
                // values.
                this.CreateAppSettReg();
            }

                // With no kind given, SetValue infers DWORD from the int, the same kind
                // CreateAppSettReg uses.
                CreateAppStw.SetValue("stMon", PropertiesFile.ChooseMonitor);
                CreateAppStw.SetValue("chkUsb", PropertiesFile.ChkUsbMon);
                CreateAppStw.SetValue("chkCd", PropertiesFile.ChkCdMon);
                CreateAppStw.SetValue("chkLan", PropertiesFile.ChkLanMon);

            CreateAppStw.Close();
        }
        /// <summary>
        /// create option registry
        /// </summary>
        public void CreateOptionReg()
        {
            // The startup folder becomes the default backup path for all three device groups.
            string AppPath = Application.StartupPath;
            
            try
            {
                //create reg object
                RegistryKey CreateStwPrpt = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYSGaurd\StwPrpt");
                //creat ekeys
                CreateStwPrpt.SetValue("Aa", AppPath, RegistryValueKind.ExpandString);
                // Each group writes a path as ExpandString and then three DWORDs. USB starts at
                // 12, 1 and 4, and CD-ROM and LAN start at 10, 1 and 4. Ei is not written.
                CreateStwPrpt.SetValue("Ba", 12, RegistryValueKind.DWord);
                CreateStwPrpt.SetValue("Ca", 1, RegistryValueKind.DWord);
                CreateStwPrpt.SetValue("Da", 4, RegistryValueKind.DWord);

                CreateStwPrpt.SetValue("Ab", AppPath, RegistryValueKind.ExpandString);
                CreateStwPrpt.SetValue("Bb", 10, RegistryValueKind.DWord);
                CreateStwPrpt.SetValue("Cb", 1, RegistryValueKind.DWord);
                CreateStwPrpt.SetValue("Db", 4, RegistryValueKind.DWord);

                CreateStwPrpt.SetValue("Ac", AppPath, RegistryValueKind.ExpandString);
                CreateStwPrpt.SetValue("Bc", 10, RegistryValueKind.DWord);
                CreateStwPrpt.SetValue("Cc", 1, RegistryValueKind.DWord);
                CreateStwPrpt.SetValue("Dc", 4, RegistryValueKind.DWord);

                CreateStwPrpt.Close();
            }
            catch (Exception Create_Reg_Err)
            {
                // As in CreateAppSettReg, a failure is only reported, and GetOptionReg still
                // applies its fallback values.
                MessageBox.Show("Exception : in CreateOptionReg() in properties class \n" + Create_Reg_Err.Message);
            }
        }
        /// <summary>
        /// get option registry
        /// </summary>
        public void GetOptionReg()
        {
            //app startup path
            string AppPath = Application.StartupPath;
            //read registry
            RegistryKey GetStwPrpt = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\StwPrpt", true);
            //check reg exist or not
            if (GetStwPrpt == null)
            {
                //create call
                this.CreateOptionReg();
                // Fallback values used when the key is missing. They match the defaults just
                // written by CreateOptionReg.
                PropertiesFile.UsbBackUpPath = AppPath;
                PropertiesFile.UsbLogSize = 12;
                PropertiesFile.UsbLogNum = 1;
                PropertiesFile.UsbLogCurrSize = 4;

                PropertiesFile.CdromBackupPath = AppPath;
                PropertiesFile.CdromLogSize = 10;
                PropertiesFile.CDLogNum = 1;
                PropertiesFile.CdLogCurrSize = 4;

                PropertiesFile.LanBackupPath = AppPath;
                PropertiesFile.LanLogSize = 10;
                PropertiesFile.LanLogNum = 1;
                PropertiesFile.LanLogCurrSize = 4;
               
            }//end of if
            else
            {
                //get usb details
                PropertiesFile.UsbBackUpPath = GetStwPrpt.GetValue("Aa").ToString();
                // The ToString calls on Aa, Ab and Ac need those values to exist, and GetValue
                // returns them with environment references expanded. The numeric reads pass null
                // as the default, which Convert turns into 0.
                PropertiesFile.UsbLogSize = Convert.ToInt16(GetStwPrpt.GetValue("Ba",null));
                PropertiesFile.UsbLogNum = Convert.ToInt64(GetStwPrpt.GetValue("Ca", null));
                PropertiesFile.UsbLogCurrSize = Convert.ToInt32(GetStwPrpt.GetValue("Da", null));
                // Ei is read only in this branch, so a key created without it yields 0 here.
                PropertiesFile.UsbLogImage = Convert.ToInt64(GetStwPrpt.GetValue("Ei", null));

                // get cdrom details
                PropertiesFile.CdromBackupPath = GetStwPrpt.GetValue("Ab").ToString();
                PropertiesFile.CdromLogSize = Convert.ToInt16(GetStwPrpt.GetValue("Bb", null));
                // Convert.ToInt16 narrows the int fields CDLogNum and LanLogNum. For example, a
                // stored 40000 throws instead of loading.
                PropertiesFile.CDLogNum = Convert.ToInt16(GetStwPrpt.GetValue("Cb", null));
                PropertiesFile.CdLogCurrSize = Convert.ToInt32(GetStwPrpt.GetValue("Db", null));

                //get lan device details
                PropertiesFile.LanBackupPath = GetStwPrpt.GetValue("Ac").ToString();
                PropertiesFile.LanLogSize = Convert.ToInt16(GetStwPrpt.GetValue("Bc", null));
                PropertiesFile.LanLogNum = Convert.ToInt16(GetStwPrpt.GetValue("Cc", null));
                PropertiesFile.LanLogCurrSize = Convert.ToInt32(GetStwPrpt.GetValue("Dc", null));
                GetStwPrpt.Close();

            }//end of else
        }
        /// <summary>
        /// set option regisry
        /// </summary>
        public void SetOptionReg()
        {
            // Unlike SetAppSettReg, this handles a missing key by creating it with defaults and
            // reopening it writable before writing.
            RegistryKey CreateStwPrpt = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\StwPrpt", true);
            if (CreateStwPrpt == null)
            {
                this.CreateOptionReg();
                CreateStwPrpt = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\StwPrpt", true);
            }
           
                //set values
                CreateStwPrpt.SetValue("Aa", PropertiesFile.UsbBackUpPath);
                // The statics overwrite every default. Because no kind is passed, the paths are
                // saved as plain strings rather than ExpandString, and each null path makes
                // SetValue throw.
                CreateStwPrpt.SetValue("Ba", PropertiesFile.UsbLogSize);
                // UsbLogNum, UsbLogCurrSize and UsbLogImage are long, so their registry kind is
                // inferred from a long rather than set to the DWORD used by CreateOptionReg. The
                // Convert calls in GetOptionReg accept whatever form is stored.
                CreateStwPrpt.SetValue("Ca", PropertiesFile.UsbLogNum);
                CreateStwPrpt.SetValue("Da", PropertiesFile.UsbLogCurrSize);
                CreateStwPrpt.SetValue("Ei", PropertiesFile.UsbLogImage);

                CreateStwPrpt.SetValue("Ab", PropertiesFile.CdromBackupPath);
                CreateStwPrpt.SetValue("Bb", PropertiesFile.CdromLogSize);
                CreateStwPrpt.SetValue("Cb", PropertiesFile.CDLogNum);
                CreateStwPrpt.SetValue("Db", PropertiesFile.CdLogCurrSize);

                CreateStwPrpt.SetValue("Ac", PropertiesFile.LanBackupPath);
                CreateStwPrpt.SetValue("Bc", PropertiesFile.LanLogSize);
                CreateStwPrpt.SetValue("Cc", PropertiesFile.LanLogNum);
                CreateStwPrpt.SetValue("Dc", PropertiesFile.LanLogCurrSize);

                CreateStwPrpt.Close();

        }
    }
}
