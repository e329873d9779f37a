using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ControlExs;

namespace OBTAFEN
{
    /// <summary>
    /// Shared helpers: the data folders, the language list, profile icons, command button styles,
    /// addresses and the printable key list. The Windows-API members are in CommonHook.cs.
    /// </summary>
    public partial class Common
    {
        /// <summary>
        /// Bounds of the command code ranges: mouse 0-19, extra commands 20-39, media 40-59, hot
        /// keys 60-69, macros 100-199, texts 200-299, shortcuts 300-399.
        /// </summary>
        public static int[] limit = new int[] { 0, 20, 40, 60, 70, 100, 200, 300, 400 };
        /// <summary>
        /// Command editor modes: 0 sets a button's key, 1 adds a command, 2 edits one.
        /// </summary>
        public static int[] addcommandmode = new int[] { 0, 1, 2 };
        /// <summary>
        /// The left and right button codes, the first two fields of a profile's key codes.
        /// </summary>
        public string[] KeyCommand = new string[] { "0", "1" };
        public string fontname = "Arial";
        public float fontsize = 9f;

        /// <summary>
        /// The folder of the program's own assembly.
        /// </summary>
        private static string AppDir
        {
            get { return Path.GetDirectoryName(typeof(Common).Assembly.Location); }
        }

        private static string UserDir
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OBTAFEN"); }
        }

        public string XMLFolderDir { get { return Path.Combine(AppDir, "XML"); } }
        public string HtmlFolderDir { get { return Path.Combine(AppDir, "Html"); } }
        public string LanFolderDir { get { return Path.Combine(AppDir, "Lan"); } }
        public string HelpFolderDir { get { return Path.Combine(AppDir, "Help"); } }
        public string DoubleClkFolderDir { get { return Path.Combine(AppDir, "DoubleClk"); } }
        public string DataBaseFileDir { get { return Path.Combine(AppDir, "DataBase.xml"); } }
        public string UserXMLFolderDir { get { return Path.Combine(UserDir, "XML"); } }
        public string UserHtmlFolderDir { get { return Path.Combine(UserDir, "Html"); } }
        public string UserLanFolderDir { get { return Path.Combine(UserDir, "Lan"); } }
        public string UserHelpFolderDir { get { return Path.Combine(UserDir, "Help"); } }
        public string UserDoubleClkFolderDir { get { return Path.Combine(UserDir, "DoubleClk"); } }
        public string UserDataBaseFileDir { get { return Path.Combine(UserDir, "DataBase.xml"); } }

        /// <summary>
        /// Windows Vista (NT 6) and later keep the data in the user's folder, since the program
        /// folder is not writable there.
        /// </summary>
        public bool IsHighSystemVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6;
        }

        /// <summary>
        /// Copies every file and subfolder of source into target.
        /// </summary>
        public void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(source))
            {
                CopyFolder(dir, Path.Combine(target, Path.GetFileName(dir)));
            }
        }

        public string CurrentLan
        {
            get { return "English"; }
        }

        /// <summary>
        /// Reads the current language file of the folder: one "index=text" entry a line, returned
        /// as a list indexed by entry number (missing entries are empty).
        /// </summary>
        public List<string> GetLanguageList(string folder)
        {
            List<string> list = new List<string>();
            foreach (string line in File.ReadAllLines(Path.Combine(folder, CurrentLan + ".txt"), Encoding.UTF8))
            {
                int sep = line.IndexOf('=');
                int index;
                if (sep <= 0 || !int.TryParse(line.Substring(0, sep), out index))
                {
                    continue;
                }
                while (list.Count <= index)
                {
                    list.Add(string.Empty);
                }
                list[index] = line.Substring(sep + 1);
            }
            return list;
        }

        /// <summary>
        /// The text form (Base64) of an icon bitmap file, as the profile and the database store it;
        /// empty when the file cannot be read.
        /// </summary>
        public string GetIconASC(string bitmapFile)
        {
            try
            {
                return Convert.ToBase64String(File.ReadAllBytes(bitmapFile));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Turns an icon's text form back into an image; an empty or unreadable text gives the
        /// blank profile icon.
        /// </summary>
        public Image LoadConfigIcon(string iconText)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(iconText)))
                using (Bitmap icon = new Bitmap(stream))
                {
                    return new Bitmap(icon);
                }
            }
            catch (Exception)
            {
                return OBTAFEN.Properties.Resources.CofigIconBack;
            }
        }

        private static int CommandCategory(int code)
        {
            for (int i = 0; i < limit.Length - 1; i++)
            {
                if (code >= limit[i] && code < limit[i + 1])
                {
                    return i;
                }
            }
            return -1;
        }

        private static Image CommandImage(int code, bool focused)
        {
            switch (CommandCategory(code))
            {
                case 0: return focused ? OBTAFEN.Properties.Resources.btnmouseHover : OBTAFEN.Properties.Resources.btnmouse;
                case 1: return focused ? OBTAFEN.Properties.Resources.btnExOtherHover : OBTAFEN.Properties.Resources.btnExOther;
                case 2: return focused ? OBTAFEN.Properties.Resources.btnmediaHover : OBTAFEN.Properties.Resources.btnmedia;
                case 3: return focused ? OBTAFEN.Properties.Resources.btnhotHover : OBTAFEN.Properties.Resources.btnhot;
                case 5: return focused ? OBTAFEN.Properties.Resources.btnhookHover : OBTAFEN.Properties.Resources.btnhook;
                case 6: return focused ? OBTAFEN.Properties.Resources.btntextHover : OBTAFEN.Properties.Resources.btntext;
                case 7: return focused ? OBTAFEN.Properties.Resources.btnfastHover : OBTAFEN.Properties.Resources.btnfast;
            }
            return null;
        }

        /// <summary>
        /// Styles a command button by the category of its code: the normal image, and the focused
        /// one while the pointer is over it.
        /// </summary>
        public void LoadCommandIcon(ImageButton button, string commandData)
        {
            int code = Convert.ToInt32(commandData);
            button.NormalImage = CommandImage(code, false);
            button.HoverImage = CommandImage(code, true);
        }

        /// <summary>
        /// state 0 (got focus) shows the focused image of the code's category, 1 (lost focus) the
        /// normal one.
        /// </summary>
        public void FocusCommand(ImageButton button, int commandData, int state)
        {
            button.NormalImage = CommandImage(commandData, state == 0);
        }

        /// <summary>
        /// True for a web address such as "www.example.com" or "http://example.com/page".
        /// </summary>
        public bool IsUrl(string text)
        {
            return Regex.IsMatch(text.Trim(), @"^(https?://)?([\w-]+\.)+[A-Za-z]{2,}(:\d+)?(/\S*)?$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Opens an address or a file in the browser.
        /// </summary>
        public void OpenIE(string target)
        {
            Process.Start("iexplore.exe", "\"" + target + "\"");
        }

        /// <summary>
        /// Writes the printable key list (the seven key names, then the profile name) as a page in
        /// the Html folder and returns its path.
        /// </summary>
        public string WriteFile(List<string> keys)
        {
            List<string> lan = FrmMain.FrmMy.liCurrentLan;
            StringBuilder page = new StringBuilder();
            page.AppendLine("<html><head><meta charset=\"utf-8\"><title>" + Encode(keys[7]) + "</title></head><body>");
            page.AppendLine("<h2>" + Encode(lan[148] + " " + keys[7]) + "</h2><table border=\"1\" cellpadding=\"4\">");
            for (int i = 0; i < 7; i++)
            {
                page.AppendLine("<tr><td>" + Encode(lan[149 + i]) + "</td><td>" + Encode(keys[i]) + "</td></tr>");
            }
            page.AppendLine("</table></body></html>");
            string path = Path.Combine(FrmMain.FrmMy.m_sHtmlFolderDir, "KeyList.html");
            File.WriteAllText(path, page.ToString(), Encoding.UTF8);
            return path;
        }

        private static string Encode(string text)
        {
            return System.Net.WebUtility.HtmlEncode(text);
        }
    }
}
