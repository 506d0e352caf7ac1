using System;
using System.Windows.Forms;

using LanguageManagerNamespace;

namespace FileSystemCleaner
{
    static class Program
    {
        #region Main
        /// <summary>
        /// Loads the saved language and runs the main window
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LanguageManager.LoadLanguage(Properties.Settings.Default.CurrentLanguage);

            Application.Run(new FormMain());
        }
        #endregion
    }
}
