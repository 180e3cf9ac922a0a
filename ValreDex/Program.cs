/*
 * Starts the program: picks Chinese texts when the UI culture's language is Chinese and English
 * otherwise, prepares the vision system in that language, loads the user settings, starts saving
 * logs under their app data Log folder, and shows frmMain.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using valreVo;

namespace ValreDex
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Common.m_language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? TLanguageType.eChinese : TLanguageType.eEnglish;
            // A person starts the program, not a host process.
            Common.VisionSystem.init(false);
            Common.VisionSystem.languageSwitch((int)Common.m_language);
            Common.UserConfig.LoadConfig();
            TLogView.initSaving(Common.UserConfig.GAppDataDir + Path.DirectorySeparatorChar + "Log");
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}
