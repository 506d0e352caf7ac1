using System;
using System.IO;

namespace FileNamespace
{
    /// <summary>
    /// Simple callback based ini file reader class
    /// </summary>
    public class SimpleCallbackBasedIniReader
    {
        #region Members and Constructor
        private SimpleCallbackBasedIniReaderDelegateObject delegateObject;

        public SimpleCallbackBasedIniReader(SimpleCallbackBasedIniReaderDelegateObject delegateObject) : base()
        {
            this.delegateObject = delegateObject;
        }
        #endregion

        #region Methods
        /// <summary>
        /// File reader.
        /// Category and keys found during the reading are callbacked.
        /// </summary>
        /// <param name="fileUrl">File to be read</param>
        public void Read(string fileUrl)
        {
            // Opened before the try, so a missing file throws straight to the caller.
            StreamReader reader = new StreamReader(fileUrl);

            // We are using try/catch to make use the file object is released if exception is thrown

            try
            {
                string lineContents = "";

                // Read the file line numbers and parses them
                while ((lineContents = reader.ReadLine()) != null)
                {
                    lineContents = lineContents.Trim();

                    // Lines that are empty after trimming are skipped.
                    if (lineContents.Length >= 1)
                    {
                        if (lineContents[0] == '[')
                        {
                            // We found a category
                            int posBracketClose = -1;

                            // A '[' line without ']' is ignored and the current category does not
                            // change.
                            if ((posBracketClose = lineContents.IndexOf(']')) != -1)
                            {
                                // For "[COMMON]" the close bracket is at 7, giving Substring(1, 6)
                                // = "COMMON".
                                this.delegateObject.CategoryFound(lineContents.Substring(1, posBracketClose - 1));
                            }

                        }
                        else if (lineContents[0] == ';')
                        {
                            // We omit it. It is a comment
                        }
                        else
                        {
                            // We found what seems to be a key/value line
                            int posEquals = -1;

                            // Lines without '=' are ignored; only the first '=' splits, so values
                            // may contain further '='.
                            if ((posEquals = lineContents.IndexOf('=')) != -1)
                            {
                                // We found what it seems to be a key 
                                string key = lineContents.Substring(0, posEquals).Trim();
                                string value = lineContents.Substring(posEquals + 1).Trim();

                                this.delegateObject.KeyValueFound(key, value);
                            }
                        }
                    }
                }

                reader.Close();
            }
            catch (Exception)
            {
                // Exception
                reader.Close();
                throw;
            }

        }
        #endregion

        #region Nested types (interfaces)
        /// <summary>
        /// Simple Ini file reader delegate object interface
        /// </summary>
        public interface SimpleCallbackBasedIniReaderDelegateObject
        {
            void CategoryFound(string categoryName);
            void KeyValueFound(string key, string value);
        }
        #endregion
    }
}
