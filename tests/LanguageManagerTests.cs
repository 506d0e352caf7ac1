/*
 * Covers LanguageManager's lookups and both load failures: a missing language file and a file that
 * repeats a key. Both failures throw and leave no language loaded, so the lookups that follow
 * return their keys unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;

using LanguageManagerNamespace;
using Xunit;

// LanguageManager and the settings are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileSystemCleaner.Tests
{
    public class LanguageManagerTests
    {
        #region Tests
        [Fact]
        public void LoadedLanguageAnswersItsTextsAndFallsBackToTheKey()
        {
            LanguageManager.LoadLanguage("English");

            Assert.Equal("English", LanguageManager.GetCurrentLanguage());
            Assert.Equal("File System Cleaner", LanguageManager.Get(LanguageCategories.COMMON, "formMainTitle"));
            Assert.True(LanguageManager.IsKeyFound(LanguageCategories.COMMON, "formMainTitle"));
            // An unknown key comes back as its own text instead of failing, and IsKeyFound is what
            // tells the two cases apart.
            Assert.Equal("missingKey", LanguageManager.Get(LanguageCategories.COMMON, "missingKey"));
            Assert.False(LanguageManager.IsKeyFound(LanguageCategories.COMMON, "missingKey"));
            // The English template fills its one parameter from the list, so "Spanish" gives
            // "Current language: Spanish".
            Assert.Equal("Current language: Spanish", LanguageManager.GetWithParametersSafe(LanguageCategories.COMMON,
                "formMainLabelCurrentLanguage", new List<string> { "Spanish" }));
        }

        [Fact]
        public void MissingLanguageFileThrowsAndLeavesNoLanguage()
        {
            // English is loaded first so the test can show that the failed load drops it instead
            // of keeping it.
            LanguageManager.LoadLanguage("English");

            Assert.Throws<FileNotFoundException>(() => LanguageManager.LoadLanguage("NoSuchLanguage"));

            Assert.NotEqual("English", LanguageManager.GetCurrentLanguage());
            Assert.Equal("formMainTitle", LanguageManager.Get(LanguageCategories.COMMON, "formMainTitle"));
            Assert.False(LanguageManager.IsKeyFound(LanguageCategories.COMMON, "formMainTitle"));
        }

        [Fact]
        public void RepeatedKeyFailsTheLoad()
        {
            // The file is written into the language file directory so that LoadLanguage finds it
            // by name, without the ".lng" extension.
            string file = LanguageManager.GetLanguageFileDirectory() + "Repeated.lng";
            File.WriteAllText(file, "[COMMON]\nformMainTitle = One\nformMainTitle = Two\n");

            try
            {
                Assert.Throws<ArgumentException>(() => LanguageManager.LoadLanguage("Repeated"));
            }
            finally
            {
                // The file is deleted before the checks below, which need only the in-memory
                // state.
                File.Delete(file);
            }

            Assert.NotEqual("Repeated", LanguageManager.GetCurrentLanguage());
            Assert.Equal("formMainTitle", LanguageManager.Get(LanguageCategories.COMMON, "formMainTitle"));
        }
        #endregion
    }
}
