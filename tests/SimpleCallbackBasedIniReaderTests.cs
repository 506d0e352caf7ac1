/*
 * Feeds SimpleCallbackBasedIniReader a small file that mixes valid and invalid lines, then
 * compares the recorded callbacks, in order, with the expected sequence.
 */
using System.Collections.Generic;
using System.IO;

using FileNamespace;
using Xunit;

namespace FileSystemCleaner.Tests
{
    public class SimpleCallbackBasedIniReaderTests
    {
        #region Helpers
        /// <summary>
        /// Writes down every callback in the order it comes
        /// </summary>
        private class RecordingDelegateObject : SimpleCallbackBasedIniReader.SimpleCallbackBasedIniReaderDelegateObject
        {
            /// <summary>
            /// Each entry is "[name]" for a category or "key|value" for a pair, so order and
            /// trimming show in one list.
            /// </summary>
            public List<string> calls = new List<string>();

            public void CategoryFound(string categoryName)
            {
                this.calls.Add("[" + categoryName + "]");
            }

            public void KeyValueFound(string key, string value)
            {
                this.calls.Add(key + "|" + value);
            }
        }
        #endregion

        #region Tests
        [Fact]
        public void ReadCallsBackCategoriesAndTrimmedKeyValuesAndSkipsTheRest()
        {
            string file = Path.GetTempFileName();
            // The lines cover a comment, surrounding spaces, an extra '=' in a value, an unclosed
            // bracket, a line without '=' and a blank line.
            File.WriteAllText(file, "; a comment = no key\n[COMMON]\n  Button1 = Pressame! \nurl=a=b\n[BROKEN\nno equals sign\n\n[OTHER]\nk=v\n");
            RecordingDelegateObject recorder = new RecordingDelegateObject();

            try
            {
                new SimpleCallbackBasedIniReader(recorder).Read(file);
            }
            finally
            {
                File.Delete(file);
            }

            // Only the first '=' splits a pair, so "url=a=b" gives the value "a=b". The comment,
            // "[BROKEN", the line without '=' and the blank line produce no callback.
            Assert.Equal(new[] { "[COMMON]", "Button1|Pressame!", "url|a=b", "[OTHER]", "k|v" }, recorder.calls);
        }
        #endregion
    }
}
