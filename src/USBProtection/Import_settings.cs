/*
 * Lets the user pick a settings file, checks that it starts with the Base64 form of a fixed marker
 * text, decodes the whole file from Base64, and reads its key#YD#value lines into the public
 * string fields. btn_browsefile_Click fills those fields and, for each section header it finds,
 * checks and enables one of three checkboxes. registry_import then writes only the sections whose
 * checkbox is checked into HKEY_LOCAL_MACHINE. The fields and check_error are shared between these
 * steps, so a file must be browsed before Apply or OK can write anything. Apply and OK both run
 * registry_import and, when check_error stays 0, set two flags under SetAppStw; OK then closes the
 * form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace USBProtection
{
    public partial class Import_settings : Form
    {
        public int import_set_value = 0;

        public Import_settings()
        {
            InitializeComponent();
        }

        public string fileName = "";

        /// <summary>
        /// The imp_ fields below hold email and FTP values parsed from the file and later written
        /// by registry_import. The browse handler resets the checkboxes but never clears these
        /// fields, so a key missing from a newly browsed file keeps the value read from an earlier
        /// file.
        /// </summary>
        public string imp_textemail = "";

        public string imp_textftp = "";

        public string imp_username = "";

        public string imp_CC_user = "";

        public string imp_email_idfrom = "";

        public string imp_s_password = "";

        public string imp_s_port = "";

        public string imp_s_smtp = "";

        public string imp_s_subject = "";

        public string imp_s_sto = "";

        public string imp_s_typeconnecttion = ""; 

        public string imp_ftp_direcory = "";

        public string imp_ftp_password = "";

        public string imp_ftp_server = "";

        public string imp_ftp_username = "";

        /// <summary>
        /// These six values go to the SWebcamSett key as DWord values, so each must hold a numeric
        /// string; empty ones make that write fail.
        /// </summary>
        public string imp_Emaillogvalue = "";

        public string imp_Ftplogvalue = "";

        public string imp_FtpImagevalue = "";

        public string imp_Imageevalue = "";

        public string imp_email_logformat = "";

        public string imp_ftp_logformat = "";

        /// <summary>
        /// AOUI through MonUSB are the general settings written to SettApp. All of them except
        /// StartWd are stored as DWord values, so they need numeric text.
        /// </summary>
        public string AOUI = "";

        public string DeskIn = "";

        public string DiUSB = "";

        public string EnblPswd = "";

        public string EnUSB = "";

        public string FupUSB = "";

        public string HAppF = "";

        public string HStart = "";

        public string Logformat = "";

        public string ReUSB = "";

        public string RWinStart = "";

        public string SMenuI = "";

        /// <summary>
        /// StartMon alone among the general settings starts non-empty, so it can still be written
        /// as a DWord when the file has no StartMon line.
        /// </summary>
        public string StartMon = "1";

        public string StartWd = "";

        public string MonUSB = "";

        /// <summary>
        /// ba, st and sp keep these defaults when the file has no matching line; registry_import
        /// writes them as DWord values to StwPrpt, the UsbStor service key and
        /// StorageDevicePolicies.
        /// </summary>
        public string ba = "12";

        public string st = "3";

        public string sp = "0";

        /// <summary>
        /// DecodeData leaves its result here as well as returning it. The browse handler reads
        /// this field rather than the return value, so both must stay in step.
        /// </summary>
        string decodedText = string.Empty;
        String DecodeData(String strmsg)
        {
            // Reset first, so a failed decode cannot leave text from an earlier file behind for
            // the browse handler to parse.
            decodedText = string.Empty;
            System.Text.UTF8Encoding utf8Encoding = new System.Text.UTF8Encoding();
            System.Text.Decoder utf8Decode = utf8Encoding.GetDecoder();
            // Invalid Base64 makes FromBase64String throw FormatException; the browse handler's
            // catch then ends the browse with every section still disabled.
            byte[] todecode_byte = Convert.FromBase64String(strmsg);
            // Counting first sizes the array exactly: for pure ASCII text, such as the 36-byte
            // marker, the char count equals the byte count.
            int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
            char[] decoded_char = new char[charCount];
            utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
            decodedText = new String(decoded_char);
            return decodedText;

        }

        /// <summary>
        /// Apply runs registry_import on the values parsed by the last browse; on success it
        /// disables itself, and it stays off until a later browse finds a section header again.
        /// </summary>
        private void btn_Import_Click(object sender, EventArgs e)
        {
            // txt_filepath is read-only and only the browse handler sets it, so an empty path
            // means no file has been picked yet.
            if (txt_filepath.Text != "")
            {
                try
                {
                    // registry_import catches its own registry errors into check_error; this outer
                    // catch drops anything else without a message.
                    registry_import();

                }
                catch
                {
                }
                // check_error was reset and set by the call just made; 0 means every group
                // registry_import attempted was written.
                if (check_error == 0)
                {
                    btn_Import.Enabled = false;
                    // OpenSubKey with write access returns null when SetAppStw does not exist, so
                    // these two flags are updated only in an existing key, never created. The key
                    // is opened and closed once for each flag.
                    RegistryKey chkLan = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\SetAppStw", true);
                    if (chkLan != null)
                    {
                        chkLan.SetValue("chkLan", 1, RegistryValueKind.DWord);
                        chkLan.Close();
                    }
                    RegistryKey chkCd = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\SetAppStw", true);
                    if (chkCd != null)
                    {
                        chkCd.SetValue("chkCd", 1, RegistryValueKind.DWord);
                        chkCd.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the form, lets the user choose a file, and when the file carries the marker,
        /// decodes it and parses it line by line into the fields and checkboxes that
        /// registry_import reads.
        /// </summary>
        private void btn_browsefile_Click(object sender, EventArgs e)        
        {
            // Everything is cleared and disabled before the dialog opens, so a cancelled dialog,
            // an unreadable file or a file without the marker ends with no section selectable and
            // Apply off.
            label1.Text = string.Empty;
            label1.Refresh();
            chk_emailsetting.Checked = false;
            chk_ftpsetting.Checked = false;
            chk_General_setting.Checked = false;
            chk_emailsetting.Enabled = false;
            chk_ftpsetting.Enabled = false;
            chk_General_setting.Enabled = false;
            btn_Import.Enabled = false;
            try
            {
                string Filepath = null;
                OpenFileDialog openfile = new OpenFileDialog();
                openfile.DefaultExt = ".utp";
                openfile.Filter = "ELTETIX USB Protection Settings|*.utp";
                // On Cancel nothing else happens: the path box keeps showing the previous path
                // while the checkboxes stay reset, so only OK's enabled-checkbox test blocks an
                // import then.
                if (openfile.ShowDialog() == DialogResult.OK && openfile.FileName.Length > 0)
                {
                    Filepath = openfile.FileName;
                    // The path is shown before the file is read, so it stays visible even if
                    // reading or decoding fails afterwards.
                    txt_filepath.Text = Filepath;

                    // Any I/O error here falls into the empty catch at the end, leaving all
                    // sections disabled.
                    StreamReader sr1 = new StreamReader(Filepath);
                    string streamread = sr1.ReadToEnd();
                    sr1.Close();

                    // The marker is 36 ASCII bytes, a multiple of 3, so its Base64 is exactly 48
                    // characters with no '=' padding. That makes it an exact prefix of the Base64
                    // of any text starting with the marker, so the encoded file can be recognised
                    // before it is decoded.
                    string stringToEncode = "Config File ELTETIX SOFTWARE PVT LTD";
                    byte[] encode_string = Encoding.UTF8.GetBytes(stringToEncode);
                    string check = Convert.ToBase64String(encode_string);

                    // A file without this prefix is ignored silently: no message, all checkboxes
                    // disabled and Apply off.
                    if (streamread.StartsWith(check))
                    {
                        // The whole file, marker included, is decoded, and the text is read back
                        // from decodedText. A file that starts with the marker but is not valid
                        // Base64 throws here and stays rejected.
                        DecodeData(streamread);


                        StringReader sr = new StringReader(decodedText);
                        string line = string.Empty;
                        // Each decoded line is handled alone: lines containing ===== and blank
                        // lines are skipped, key#YD#value lines set a field, and section header
                        // lines enable a checkbox.
                        while ((line = sr.ReadLine()) != null)
                        {
                            string s = line;
                            if (!line.Contains("====="))
                            {
                                if (line.Trim().Length != 0)
                                {
                                    // Every key test below runs on each line; they are not an
                                    // else-if chain. Regex.Split yields [key, value], so
                                    // "SPort#YD#587" sets imp_s_port to "587"; with extra
                                    // separators only the second piece is kept, and nothing after
                                    // #YD# gives an empty value. Keys match anywhere in the file,
                                    // not only under their header, and a later line with the same
                                    // key overwrites an earlier one.
                                    if (s.Contains("#YD#"))
                                    {
                                        if (s.StartsWith("SCC"))
                                        {
                                            string[] Support_CC = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_CC_user = Support_CC[1].ToString();
                                        }
                                        if (s.StartsWith("SEmailidFrom"))
                                        {
                                            string[] Id_From = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_email_idfrom = Id_From[1].ToString();
                                        }
                                        // This key is matched with Contains rather than
                                        // StartsWith, so it matches the text anywhere in the line,
                                        // value part included.
                                        if (s.Contains("SPassword"))
                                        {
                                            string[] SPassword = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_s_password = SPassword[1].ToString();
                                        }
                                        if (s.StartsWith("SPort"))
                                        {
                                            string[] Port = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_s_port = Port[1].ToString();
                                        }
                                        if (s.StartsWith("SSMPT"))
                                        {
                                            string[] SMTP = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_s_smtp = SMTP[1].ToString();
                                        }
                                        if (s.StartsWith("SSubject"))
                                        {
                                            string[] subject = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_s_subject = subject[1].ToString();
                                        }
                                        if (s.StartsWith("STO"))
                                        {
                                            string[] To = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_s_sto = To[1].ToString();
                                        }
                                        if (s.StartsWith("STypeConection"))
                                        {
                                            string[] TypeConnection = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_s_typeconnecttion = TypeConnection[1].ToString();
                                        }

                                        if (s.StartsWith("SUser"))
                                        {
                                            string[] username = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_username = username[1].ToString();
                                        }

                                        if (s.StartsWith("SftpDirectory"))
                                        {
                                            string[] stpdirectory = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_ftp_direcory = stpdirectory[1].ToString();
                                        }

                                        if (s.StartsWith("Sftppassword"))
                                        {
                                            string[] imp_ftppassword = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_ftp_password = imp_ftppassword[1].ToString();
                                        }
                                        if (s.StartsWith("SFtpServer"))
                                        {
                                            string[] imp_ftpserver = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_ftp_server = imp_ftpserver[1].ToString();
                                        }
                                        if (s.StartsWith("SftpUsername"))
                                        {
                                            string[] imp_ftpusername = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_ftp_username = imp_ftpusername[1].ToString();
                                        }
                                        if (s.StartsWith("SEmailLog"))
                                        {
                                            string[] imp_Emaillog = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_Emaillogvalue = imp_Emaillog[1].ToString();
                                        }
                                        if (s.StartsWith("SSimage"))
                                        {
                                            string[] imp_image = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_Imageevalue = imp_image[1].ToString();
                                        }
                                        if (s.StartsWith("SEmail_format"))
                                        {
                                            string[] imp_logformat = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_email_logformat = imp_logformat[1].ToString();
                                        }

                                        if (s.StartsWith("SFtpLog"))
                                        {
                                            string[] imp_Ftplog = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_Ftplogvalue = imp_Ftplog[1].ToString();
                                        }
                                        if (s.StartsWith("SFtpImage"))
                                        {
                                            string[] imp_ftpimage = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_FtpImagevalue = imp_ftpimage[1].ToString();
                                        }
                                        if (s.StartsWith("Sftp_logformat"))
                                        {
                                            string[] imp_ftplogformat = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            imp_ftp_logformat = imp_ftplogformat[1].ToString();
                                        }
                                        if (s.StartsWith("AOUI"))
                                        {
                                            string[] AOUI_Value = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            AOUI = AOUI_Value[1].ToString();
                                        }
                                        if (s.StartsWith("DeskIn"))
                                        {
                                            string[] Desk = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            DeskIn = Desk[1].ToString();
                                        }
                                        if (s.StartsWith("DiUSB"))
                                        {
                                            string[] Disab = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            DiUSB = Disab[1].ToString();
                                        }
                                        if (s.StartsWith("EnUSB"))
                                        {
                                            string[] Enable = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            EnUSB = Enable[1].ToString();
                                        }
                                        if (s.StartsWith("FupUSB"))
                                        {
                                            string[] Fupen = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            FupUSB = Fupen[1].ToString();
                                        }
                                        if (s.StartsWith("HAppF"))
                                        {
                                            string[] HApp = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            HAppF = HApp[1].ToString();
                                        }
                                        if (s.StartsWith("HStart"))
                                        {
                                            string[] HStar = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            HStart = HStar[1].ToString();
                                        }
                                        if (s.StartsWith("Logformat"))
                                        {
                                            string[] log = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            Logformat = log[1].ToString();
                                        }
                                        if (s.StartsWith("MonUSB"))
                                        {
                                            string[] Monusb = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            MonUSB = Monusb[1].ToString();
                                        }
                                        // This prefix includes a trailing space, so it matches
                                        // only a line with a space after ReUSB; the plain ReUSB
                                        // test further down matches the usual form.
                                        if (s.StartsWith("ReUSB "))
                                        {
                                            string[] Reinstall = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            ReUSB = Reinstall[1].ToString();
                                        }
                                        if (s.StartsWith("RWinStart"))
                                        {
                                            string[] Restart = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            RWinStart = Restart[1].ToString();
                                        }
                                        if (s.StartsWith("SMenuI"))
                                        {
                                            string[] Startup = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            SMenuI = Startup[1].ToString();
                                        }
                                        if (s.StartsWith("StartMon"))
                                        {
                                            string[] StartMontool = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            StartMon = StartMontool[1].ToString();
                                        }
                                        if (s.StartsWith("StartWd"))
                                        {
                                            string[] Starwindow = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            StartWd = Starwindow[1].ToString();
                                        }
                                        // MonUSB, DiUSB, EnUSB and FupUSB are tested a second time
                                        // here; a second match just assigns the same value again.
                                        if (s.StartsWith("MonUSB"))
                                        {
                                            string[] monusb1 = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            MonUSB = monusb1[1].ToString();
                                        }
                                        if (s.StartsWith("DiUSB"))
                                        {
                                            string[] DIsable = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            DiUSB = DIsable[1].ToString();
                                        }
                                        if (s.StartsWith("EnUSB"))
                                        {
                                            string[] Enable = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            EnUSB = Enable[1].ToString();
                                        }
                                        if (s.StartsWith("FupUSB"))
                                        {
                                            string[] Fup = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            FupUSB = Fup[1].ToString();
                                        }
                                        if (s.StartsWith("ReUSB"))
                                        {
                                            string[] ReUSB1 = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            ReUSB = ReUSB1[1].ToString();
                                        }

                                        //Port Blocking
                                        if (s.StartsWith("Ba"))
                                        {
                                            string[] Ba_Value = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            ba = Ba_Value[1].ToString();
                                        }
                                        // StartsWith here is case-sensitive, so "st" and "sp" do
                                        // not match capitalised keys such as StartMon, STO or
                                        // SPort.
                                        if (s.StartsWith("st"))
                                        {
                                            string[] st_Value = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            st = st_Value[1].ToString();
                                        }
                                        if (s.StartsWith("sp"))
                                        {
                                            string[] sp_Value = System.Text.RegularExpressions.Regex.Split(s, "#YD#", System.Text.RegularExpressions.RegexOptions.Compiled);
                                            sp = sp_Value[1].ToString();
                                        }

                                    }
                                    // Section headers are matched as plain text; each one both
                                    // checks and enables its checkbox, and only checked sections
                                    // are written later by registry_import.
                                    if (s.Contains("[HKEY_LOCAL_MACHINE\\SOFTWARE\\SYSGaurd\\SEmail]"))
                                    {
                                        chk_emailsetting.Checked = true;
                                        chk_emailsetting.Enabled = true;
                                    }
                                    if (s.Contains("[HKEY_LOCAL_MACHINE\\SOFTWARE\\SYSGaurd\\FTP]"))
                                    {
                                        chk_ftpsetting.Checked = true;
                                        chk_ftpsetting.Enabled = true;
                                    }

                                    if (s.Contains("[HKEY_LOCAL_MACHINE\\SOFTWARE\\SYSGaurd\\SettApp]"))
                                    {
                                        chk_General_setting.Checked = true;
                                        chk_General_setting.Enabled = true;
                                    }


                                }
                            }
                        }
                        // Evaluated once after all lines are read, so Apply turns on if any one of
                        // the three headers was seen. Each header sets Checked and Enabled
                        // together, so either property shows the same result here.
                        if (chk_General_setting.Checked || chk_emailsetting.Enabled || chk_ftpsetting.Checked)
                        {
                            btn_Import.Enabled = true;
                        }
                        sr.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set to 0 at the start of registry_import and to 1 by any caught failure; Apply and OK
        /// read it right after the call.
        /// </summary>
        int check_error = 0;

        /// <summary>
        /// Writes the parsed values into HKEY_LOCAL_MACHINE. Each group has its own try block, so a
        /// failure in one group does not stop the next; it only sets check_error to 1. Within a
        /// block, values written before the failing call stay written. The shared SWebcamSett block
        /// runs even when no checkbox is checked.
        /// </summary>
        public void registry_import()
        {
            check_error = 0;
            //Email settings
            if (chk_emailsetting.Checked)
            {
                try
                {
                    // CreateSubKey opens SEmail or creates it if missing; all email values are
                    // stored as ExpandString text exactly as parsed.
                    RegistryKey key2 = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYSGaurd\SEmail");
                    key2.SetValue("SCC", imp_CC_user, RegistryValueKind.ExpandString);

                    key2.SetValue("SEmailidFrom", imp_email_idfrom, RegistryValueKind.ExpandString);

                    key2.SetValue("SPassword", imp_s_password, RegistryValueKind.ExpandString);

                    key2.SetValue("SPort", imp_s_port, RegistryValueKind.ExpandString);

                    key2.SetValue("SSMPT", imp_s_smtp, RegistryValueKind.ExpandString);

                    key2.SetValue("SSubject", imp_s_subject, RegistryValueKind.ExpandString);

                    key2.SetValue("STO", imp_s_sto, RegistryValueKind.ExpandString);

                    key2.SetValue("STypeConection", imp_s_typeconnecttion, RegistryValueKind.ExpandString);
                    key2.SetValue("SUser", imp_username, RegistryValueKind.ExpandString);
                    key2.Close();
                }
                catch
                {
                    check_error = 1;
                }
            }

            //ftp settings
            if (chk_ftpsetting.Checked)
            {
                try
                {
                    // Same pattern for the FTP key: opened or created, with the four values stored
                    // as ExpandString text.
                    RegistryKey key3 = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYSGaurd\FTP");
                    key3.SetValue("SftpDirectory", imp_ftp_direcory, RegistryValueKind.ExpandString);
                    key3.SetValue("Sftppassword", imp_ftp_password, RegistryValueKind.ExpandString);
                    key3.SetValue("SFtpServer", imp_ftp_server, RegistryValueKind.ExpandString);
                    key3.SetValue("SftpUsername", imp_ftp_username, RegistryValueKind.ExpandString);
                    key3.Close();
                }
                catch
                {
                    check_error = 1;
                }
            }

            //general settings

            try
            {
                // SWebcamSett is opened or created even when neither box is checked; then nothing
                // is written to it. These are DWord values, so SetValue has to convert each string
                // to a 32-bit integer, and an empty or non-numeric string makes it throw, marking
                // the import as failed.
                RegistryKey key1 = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYSGaurd\SWebcamSett");
                if (chk_emailsetting.Checked)
                {
                    key1.SetValue("SEmailLog", imp_Emaillogvalue, RegistryValueKind.DWord);
                    key1.SetValue("SSimage", imp_Imageevalue, RegistryValueKind.DWord);
                    key1.SetValue("SEmail_format", imp_email_logformat, RegistryValueKind.DWord);
                }
                if (chk_ftpsetting.Checked)
                {
                    key1.SetValue("SFtpLog", imp_Ftplogvalue, RegistryValueKind.DWord);
                    key1.SetValue("SFtpImage", imp_FtpImagevalue, RegistryValueKind.DWord);
                    key1.SetValue("Sftp_logformat", imp_ftp_logformat, RegistryValueKind.DWord);
                }
                key1.Close();
            }
            catch
            {
                check_error = 1;
            }

            // The general group moves the startup shortcut, writes SettApp, and then writes the
            // port-blocking values in a separate try block, so a SettApp failure does not skip
            // them.
            if (chk_General_setting.Checked)
            {
                try
                {
                    //start_windows startup code
                    string systemStartupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
                    string applicationStartupPath = System.Windows.Forms.Application.ExecutablePath;

                    // The Windows Script Host shell object is used only to create the .lnk
                    // shortcut file.
                    IWshRuntimeLibrary.WshShellClass shell = new IWshRuntimeLibrary.WshShellClass();

                    // The shortcut is handled before SettApp is rewritten below, because the old
                    // name comes from the StartWd value still stored there. If SettApp were
                    // written first, the old and new names would be equal, and the shortcut with
                    // the previous name would stay in place.
                    if (StartWd != "" && StartWd != null)
                    {
                        // If SettApp does not exist yet, no shortcut is removed or created,
                        // although the writes further down still create the key.
                        RegistryKey settApp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\SettApp", true);
                        if (settApp != null)
                        {
                            // GetValue falls back to an empty string when StartWd is absent, which
                            // gives an old path ending in "\.lnk"; File.Exists is checked before
                            // deleting it.
                            string oldStartWd = settApp.GetValue("StartWd", "").ToString();

                            if (oldStartWd != null || oldStartWd != "")
                            {
                                // The old shortcut is looked for in the System folder, where the
                                // new one is created.
                                string oldShortcutPath = systemStartupFolderPath + "\\" + oldStartWd + ".lnk";
                                // IsInsideFolder stops a stored name containing path parts such as
                                // ..\ from resolving outside the System folder; such a shortcut is
                                // neither deleted nor created.
                                if (IsInsideFolder(systemStartupFolderPath, oldShortcutPath) && File.Exists(oldShortcutPath))
                                {
                                    File.Delete(oldShortcutPath);

                                }
                                // For example, StartWd "Guard" gives the path <System
                                // folder>\Guard.lnk.
                                string newShortcutPath = systemStartupFolderPath + "\\" + StartWd + ".lnk";
                                if (IsInsideFolder(systemStartupFolderPath, newShortcutPath))
                                {
                                    IWshRuntimeLibrary.IWshShortcut shellShortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(newShortcutPath);
                                    shellShortcut.TargetPath = System.Windows.Forms.Application.ExecutablePath;
                                    shellShortcut.Description = "Launch ELTETIX USB Protection Software";
                                    // The icon is expected in the executable's folder; Save writes
                                    // the .lnk file to disk.
                                    shellShortcut.IconLocation = Application.StartupPath + "\\security.ico";
                                    shellShortcut.Save();
                                }
                            }
                        }
                    }

                    // Values are written in this order, and a throw stops the rest. If the file
                    // had no AOUI line, StartMon is written with its default "1", the empty AOUI
                    // fails the DWord conversion, nothing after it is written, and check_error
                    // becomes 1.
                    RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYSGaurd\SettApp");
                    key.SetValue("StartMon", StartMon, RegistryValueKind.DWord);
                    key.SetValue("AOUI", AOUI, RegistryValueKind.DWord);
                    key.SetValue("HAppF", HAppF, RegistryValueKind.DWord);
                    key.SetValue("SMenuI", SMenuI, RegistryValueKind.DWord);
                    key.SetValue("DeskIn", DeskIn, RegistryValueKind.DWord);
                    key.SetValue("RWinStart", RWinStart, RegistryValueKind.DWord);

                    key.SetValue("HStart", HStart, RegistryValueKind.DWord);

                    key.SetValue("StartWd", StartWd, RegistryValueKind.ExpandString);
                    key.SetValue("Logformat", Logformat, RegistryValueKind.DWord);

                    key.SetValue("DiUSB", DiUSB, RegistryValueKind.DWord);
                    key.SetValue("EnUSB", EnUSB, RegistryValueKind.DWord);
                    key.SetValue("FupUSB", FupUSB, RegistryValueKind.DWord);
                    key.SetValue("ReUSB", ReUSB, RegistryValueKind.DWord);
                    key.SetValue("MonUSB", MonUSB, RegistryValueKind.DWord);
                    key.Close();
                }
                catch
                {
                    check_error = 1;
                }


                //disable usb
                try
                {
                    // ba, st and sp go to the program's StwPrpt key and to two system-wide keys,
                    // the UsbStor service Start value and the StorageDevicePolicies WriteProtect
                    // value; writing these needs administrator rights.
                    RegistryKey key_disable = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SYSGaurd\StwPrpt");
                    key_disable.SetValue("Ba", ba, RegistryValueKind.DWord);
                    key_disable.Close();

                    RegistryKey usbStor = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\UsbStor");
                    usbStor.SetValue("Start", st, RegistryValueKind.DWord);
                    usbStor.Close();
                    RegistryKey storageDevicePolicies = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\StorageDevicePolicies");
                    storageDevicePolicies.SetValue("WriteProtect", sp, RegistryValueKind.DWord);
                    storageDevicePolicies.Close();
                }
                catch
                {
                    check_error = 1;
                }
            }

            // The success text appears only when no group failed. On failure the label keeps the
            // empty text set by the browse handler, so the user sees no error message.
            if (check_error == 0)
            {
                label1.Text = "Your Settings have been saved.";
            }
        }

        /// <summary>
        /// Resolves both paths with Path.GetFullPath, adds one trailing separator to the folder,
        /// and compares case-insensitively. So C:\Windows\System32\a.lnk passes, while
        /// C:\Windows\System32x\a.lnk and a name whose .. parts lead out of the folder fail.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Nothing runs on load; the designer already starts every checkbox and Apply disabled.
        /// </summary>
        private void Import_settings_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// OK does the same as Apply, but closes the dialog afterwards whether or not a file was
        /// accepted or the import succeeded. A rejected file leaves every section disabled, and
        /// then OK imports nothing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (txt_filepath.Text != "" && (chk_General_setting.Enabled || chk_emailsetting.Enabled || chk_ftpsetting.Enabled))
            {
                try
                {
                    registry_import();

                }
                catch
                {
                }
                // Sets the same SetAppStw flags as Apply; Apply is not disabled here because the
                // form closes next.
                if (check_error == 0)
                {
                    RegistryKey chkLan = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\SetAppStw", true);
                    if (chkLan != null)
                    {
                        chkLan.SetValue("chkLan", 1, RegistryValueKind.DWord);
                        chkLan.Close();
                    }
                    RegistryKey chkCd = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYSGaurd\SetAppStw", true);
                    if (chkCd != null)
                    {
                        chkCd.SetValue("chkCd", 1, RegistryValueKind.DWord);
                        chkCd.Close();
                    }
                }
            }
            this.Close();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Closes without calling registry_import, so nothing parsed from a browsed file is
        /// written.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
