/*
 * Exercises the helper components the main window relies on: the language chooser's list and
 * callback, the blocking panel, the progress indicator and bitmap rotation. Each test drives real
 * controls and checks observable state: combo items, panel size and visibility, the indicator's
 * private bitmap reached through reflection, and pixel colours.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using BitmapHelperNamespace;
using FormLanguageChooserNamespace;
using LanguageManagerNamespace;
using ProgressIndicatorNamespace;
using UserActionBlockingPanelNamespace;
using Xunit;

namespace FileSystemCleaner.Tests
{
    public class ComponentsTests
    {
        #region Tests
        [Fact]
        public void LanguageChooserListsTheFilesPreselectsTheCurrentAndCallsBackOnlyOnAChoice()
        {
            // Loading Spanish first lets the test show that the chooser preselects the current
            // language rather than the first item.
            LanguageManager.LoadLanguage("Spanish");
            string chosen = null;

            using (FormLanguageChooser form = new FormLanguageChooser(delegate (string newLanguage) { chosen = newLanguage; }))
            {
                ComboBox comboBox = form.Controls.OfType<ComboBox>().Single();
                // The items are sorted before comparing because their order is not asserted, only
                // which language files were listed.
                Assert.Equal(new[] { "English", "Spanish" }, comboBox.Items.Cast<string>().OrderBy(item => item));
                Assert.Equal("Spanish", comboBox.SelectedItem);
                // Preselecting the current language must not count as a choice, so the callback
                // has not run yet.
                Assert.Null(chosen);

                // Changing the selection in code is enough to fire the callback; no dialog result
                // is involved.
                comboBox.SelectedItem = "English";

                Assert.Equal("English", chosen);
            }
        }

        [Fact]
        public void BlockCoversTheClientAreaUntilTheDialogAnswers()
        {
            using (Form form = new Form())
            {
                form.Show();
                UserActionBlocking blocking = new UserActionBlocking();

                blocking.Block(form);
                UserActionBlockingPanel panel = form.Controls.OfType<UserActionBlockingPanel>().Single();
                Assert.True(panel.Visible && panel.Enabled);
                Assert.Equal(form.ClientSize, panel.Size);

                // ShowUntilDialogResponse hands the given result straight back and both hides and
                // disables the panel, so the form takes input again.
                Assert.Equal(DialogResult.Cancel, blocking.ShowUntilDialogResponse(DialogResult.Cancel));
                Assert.False(panel.Visible || panel.Enabled);
            }
        }

        [Fact]
        public void ProgressIndicatorStartsHiddenAndShowsOnlyWhileStarted()
        {
            using (Form form = new Form())
            {
                ProgressIndicator indicator = new ProgressIndicator();
                form.Controls.Add(indicator);
                form.Show();
                // The indicator stays hidden while added to a shown form until it is started.
                Assert.False(indicator.Visible);

                indicator.ShowAndStart();
                Assert.True(indicator.Visible);

                // Each tick replaces the rotated bitmap and must dispose the one it replaces.
                FieldInfo bitmapField = typeof(ProgressIndicator).GetField("bmp", BindingFlags.Instance | BindingFlags.NonPublic);
                Bitmap firstRotated = null;
                Stopwatch stopwatch = Stopwatch.StartNew();
                // Pumps messages so the timer can tick, first capturing a rotated bitmap and then
                // waiting until a later tick replaces it, giving up after three seconds.
                while ((firstRotated == null || bitmapField.GetValue(indicator) == firstRotated) && stopwatch.ElapsedMilliseconds < 3000)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                    firstRotated = firstRotated ?? (Bitmap)bitmapField.GetValue(indicator);
                }
                Assert.NotSame(firstRotated, bitmapField.GetValue(indicator));
                // Reading a property of a disposed Bitmap throws ArgumentException, which proves
                // the replaced bitmap was disposed.
                Assert.Throws<ArgumentException>(() => firstRotated.Width);

                indicator.HideAndStop();
                Assert.False(indicator.Visible);
            }
        }

        [Fact]
        public void RotateImageBy90DegreesTurnsTheTopRightCornerToTheBottomRight()
        {
            Bitmap bitmap = new Bitmap(20, 20);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Fills the 8x8 top-right corner, x 12 to 19 and y 0 to 7.
                g.FillRectangle(Brushes.Red, 12, 0, 8, 8);
            }

            Bitmap rotated = BitmapHelper.RotateImage(bitmap, 90);

            // A clockwise quarter turn maps that corner to x 12 to 19 and y 12 to 19, so (16, 16)
            // is red.
            Assert.Equal(Color.Red.ToArgb(), rotated.GetPixel(16, 16).ToArgb());
            // Point (16, 4) comes from the unfilled source pixel (4, 3), so its alpha is 0.
            Assert.Equal(0, rotated.GetPixel(16, 4).A);
        }
        #endregion
    }
}
