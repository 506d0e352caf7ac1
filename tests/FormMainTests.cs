/*
 * Checks the main window's texts in English as built, and in Spanish after a choice goes through
 * the background load, the settings save and the text refresh. The second test restores the saved
 * language setting afterwards.
 */
using System.Diagnostics;
using System.Windows.Forms;

using LanguageManagerNamespace;
using Xunit;

namespace FileSystemCleaner.Tests
{
    public class FormMainTests
    {
        #region Tests
        [Fact]
        public void OpensWithTheTextsOfTheLoadedLanguage()
        {
            // The window reads its texts from the already loaded language, so English is loaded
            // before construction.
            LanguageManager.LoadLanguage("English");

            using (FormMain form = new FormMain())
            {
                Assert.Equal("File System Cleaner", form.Text);
                Assert.Equal("Language", form.Controls["buttonLanguage"].Text);
                Assert.Equal("Current language: English", form.Controls["labelCurrentLanguage"].Text);
            }
        }

        [Fact]
        public void ChoosingSpanishLoadsItSavesItAndShowsItsTexts()
        {
            LanguageManager.LoadLanguage("English");
            string savedLanguage = Properties.Settings.Default.CurrentLanguage;

            try
            {
                using (FormMain form = new FormMain())
                {
                    form.Show();

                    form.LanguageChosen("Spanish");
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    // A changed title means the completed handler has run. DoEvents lets the
                    // worker's completion reach the UI thread, with a ten second limit.
                    while (form.Text == "File System Cleaner" && stopwatch.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                    }

                    Assert.Equal("Limpiador del sistema de archivos", form.Text);
                    Assert.Equal("Spanish", LanguageManager.GetCurrentLanguage());
                    // Reload rereads the stored settings, so the check covers what was saved and
                    // not only the in-memory value.
                    Properties.Settings.Default.Reload();
                    Assert.Equal("Spanish", Properties.Settings.Default.CurrentLanguage);
                }
            }
            finally
            {
                Properties.Settings.Default.CurrentLanguage = savedLanguage;
                Properties.Settings.Default.Save();
            }
        }
        #endregion
    }
}
