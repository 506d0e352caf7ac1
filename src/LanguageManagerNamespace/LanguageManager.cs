using System;
using System.Collections.Generic;
using System.Windows.Forms;

using FileNamespace;

namespace LanguageManagerNamespace
{
    /// <summary>
    /// Language manager to provide multilingual support
    /// </summary>
    static class LanguageManager
    {
        #region Member variables required for the class to work
        /// <summary>
        /// Sentinel id meaning no language is loaded; Get then returns the key itself.
        /// </summary>
        private const string NO_LANGUAGE = "_none_";
        private static string _currentLangId = NO_LANGUAGE;
        private static Dictionary<string, string> _dictionary = new Dictionary<string, string>();

        private const string BASE_DIRECTORY = "./Resources/Languages/";
        private const string FILE_EXTENSION = ".lng";

        public const string DEFAULT_CATEGORY = "COMMON";
        private static string _currentCategory = DEFAULT_CATEGORY;

        #endregion

        #region Public methods
        /// <summary>
        /// Loads language id, which is the language file name without extension. I.e. spanish.lng => Language id = 'spanish'
        /// </summary>
        /// <param name="langId">Language id. I.e.: 'spanish'</param>
        public static void LoadLanguage(string langId)
        {
            //language is reset here, so if next reload process fails, there will not be any misleading text
            _currentLangId = NO_LANGUAGE;
            // Clearing before reading means a failed load leaves no texts from the previous
            // language.
            _dictionary.Clear();

            // For "spanish" this builds "./Resources/Languages/spanish.lng".
            string file = BASE_DIRECTORY + langId + FILE_EXTENSION;

            LanguageFileReader reader = null;

            try
            {
                // Keys before any [section] in the file land in the COMMON category.
                _currentCategory = LanguageManager.DEFAULT_CATEGORY; // restart default definition

                reader = new LanguageFileReader();
                SimpleCallbackBasedIniReader iniReader = new SimpleCallbackBasedIniReader(reader);
                
                iniReader.Read(file); // calls back the language file reader for each category and key found

                // Set only after the whole file is read, so a partly read file never counts as
                // loaded.
                _currentLangId = langId;
            }
            catch (Exception)
            {
                _currentLangId = NO_LANGUAGE;
                _dictionary.Clear();
                throw;
            }
        }

        /// <summary>
        /// Adds key and value to corresponding category
        /// </summary>
        /// <param name="category">Text category</param>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        private static void AddKeyValueToCategory(string category, string key, string value)
        {
            // Dictionary.Add throws on a repeated category and key, which makes LoadLanguage fail
            // and clear everything.
            _dictionary.Add(GetKeyString(category, key), value);
        }

        /// <summary>
        /// Returns text by category and text key
        /// </summary>
        /// <param name="category">Key category</param>
        /// <param name="key">Key</param>
        /// <returns>String corresponding to category and key</returns>
        public static string Get(string category, string key)
        {
            // Missing language or missing key both fall back to the key, so untranslated texts
            // show their key.
            if (_currentLangId == LanguageManager.NO_LANGUAGE)
            { return key; }

            string stringKey = GetKeyString(category, key);
            string ret = key;
            
            try
            {
                ret = _dictionary[stringKey];
            }
            catch (Exception)
            {
                return key;
            }

            return ret;
        }

        /// <summary>
        /// Returns text by category, text key and replaces parameters in format {0,1,2...} for parameters[0], parameters[1], parameters[2]...
        /// </summary>
        /// <param name="category">Key category</param>
        /// <param name="key">Key</param>
        /// <param name="parameters">string list</param>
        /// <returns>String corresponding to category and key</returns>
        public static string GetWithParametersSafe(string category, string key, List<string> parameters)
        {
            string ret = Get(category, key);

            int idx = 0;
            foreach (string parameter in parameters)
            {
                // Placeholders are replaced in order; "{0} of {1}" with ["3","5"] gives "3 of 5".
                // A null parameters list throws.
                ret = ret.Replace("{" + idx + "}", parameter);
                idx++;
            }

            return ret;
        }

        /// <summary>
        /// Returns true if key is found in categoy
        /// </summary>
        /// <param name="category">Key category</param>
        /// <param name="key">Key</param>
        /// <returns>bool</returns>
        public static bool IsKeyFound(string category, string key)
        {
            if (_currentLangId == LanguageManager.NO_LANGUAGE)
            {
                return false;
            }

            string stringKey = GetKeyString(category, key);
            
            try
            {
                string ret = _dictionary[stringKey];
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Inner classes
        private class LanguageFileReader : SimpleCallbackBasedIniReader.SimpleCallbackBasedIniReaderDelegateObject
        {
            public void CategoryFound(string categoryName)
            {
                LanguageManager._currentCategory = categoryName;
            }

            public void KeyValueFound(string key, string value)
            {
                // Keys or values that are empty are skipped, so a blank value falls back to the
                // key at lookup.
                if ((key != null) && (key != "") &&
                    (value != null) && (value != ""))
                { // we have found a String assignation such as Button1 = Pressame!
                    LanguageManager.AddKeyValueToCategory(LanguageManager._currentCategory, key, value);
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Get string key to make searches in dictionary works
        /// </summary>
        /// <param name="category">Category</param>
        /// <param name="key">Key</param>
        /// <returns>String with format category.key</returns>
        private static string GetKeyString(string category, string key)
        {
            // Category "COMMON" and key "ok" give "COMMON.ok"; a dot inside names can make two
            // pairs collide.
            return category + "." + key;
        }

        /// <summary>
        /// Get language file location
        /// </summary>
        public static string GetLanguageFileDirectory()
        {
            return BASE_DIRECTORY;
        }

        /// <summary>
        /// Get current language id
        /// </summary>
        public static string GetCurrentLanguage()
        {
            return _currentLangId;
        }
        #endregion

    }
}
