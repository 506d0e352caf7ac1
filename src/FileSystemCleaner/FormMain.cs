/*
 * Main window that shows the current language and lets the user switch it. The button covers the
 * window with a blocking panel and opens a modal language chooser. The chooser's callback starts a
 * background load while the progress indicator runs. When the load completes on the UI thread, a
 * successful load is written to the saved setting that Program loads at startup, and the texts are
 * then refreshed from LanguageManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using FormLanguageChooserNamespace;
using LanguageManagerNamespace;
using UserActionBlockingPanelNamespace;

namespace FileSystemCleaner
{
    /// <summary>
    /// Main window: shows the current language and lets the user choose another one
    /// </summary>
    public class FormMain : Form
    {
        #region Constructor
        /// <summary>
        /// Blocks this window while the language chooser is open
        /// </summary>
        private UserActionBlocking userActionBlocking = new UserActionBlocking();

        public FormMain() : base()
        {
            this.InitializeComponent();
            // Program loads the language before creating this window, so the texts are available
            // here. Without this call the title would keep the designer placeholder.
            this.SetGuiTextsByCurrentLanguage();
        }
        #endregion

        #region Private methods
        private void SetGuiTextsByCurrentLanguage()
        {
            this.Text = LanguageManager.Get(LanguageCategories.COMMON, "formMainTitle");
            this.buttonLanguage.Text = LanguageManager.Get(LanguageCategories.COMMON, "formMainButtonLanguage");
            // The current language id fills the text's parameter, so with English loaded the label
            // reads "Current language: English".
            this.labelCurrentLanguage.Text = LanguageManager.GetWithParametersSafe(LanguageCategories.COMMON, "formMainLabelCurrentLanguage",
                new List<string> { LanguageManager.GetCurrentLanguage() });
        }

        /// <summary>
        /// Language chooser callback: loads the chosen language in the background while the progress indicator rotates
        /// </summary>
        /// <param name="newLanguage">Chosen language id</param>
        internal void LanguageChosen(string newLanguage)
        {
            this.progressIndicator.ShowAndStart();
            // The load runs on the worker thread, so the UI thread stays free to animate the
            // indicator.
            this.backgroundWorkerLanguage.RunWorkerAsync(newLanguage);
        }
        #endregion

        #region Events
        private void buttonLanguage_Click(object sender, EventArgs e)
        {
            this.userActionBlocking.Block(this);
            // ShowDialog returns only once the chooser closes, so the panel covers the window for
            // the whole choice and ShowUntilDialogResponse removes it afterwards. By then the
            // chooser's callback may already have started a load.
            this.userActionBlocking.ShowUntilDialogResponse(new FormLanguageChooser(this.LanguageChosen).ShowDialog(this));
        }

        private void backgroundWorkerLanguage_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs off the UI thread. An exception from the load is not raised here; it
            // reaches the completed handler as e.Error.
            LanguageManager.LoadLanguage((string)e.Argument);
        }

        private void backgroundWorkerLanguage_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This handler is raised on the UI thread, so controls can be touched here. The
            // indicator stops whether or not the load succeeded.
            this.progressIndicator.HideAndStop();

            // A failed load leaves the saved language as it was
            if (e.Error == null)
            {
                Properties.Settings.Default.CurrentLanguage = LanguageManager.GetCurrentLanguage();
                Properties.Settings.Default.Save();
            }

            // This also runs after a failed load. Because a failed load leaves no language loaded,
            // the texts then show their keys.
            this.SetGuiTextsByCurrentLanguage();
        }
        #endregion

        #region Constructor related code
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            { components.Dispose(); }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button buttonLanguage;
        private System.Windows.Forms.Label labelCurrentLanguage;
        private ProgressIndicatorNamespace.ProgressIndicator progressIndicator;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLanguage;

        private void InitializeComponent()
        {
            this.buttonLanguage = new System.Windows.Forms.Button();
            this.labelCurrentLanguage = new System.Windows.Forms.Label();
            this.progressIndicator = new ProgressIndicatorNamespace.ProgressIndicator();
            this.backgroundWorkerLanguage = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // buttonLanguage
            // 
            this.buttonLanguage.Location = new System.Drawing.Point(12, 12);
            this.buttonLanguage.Name = "buttonLanguage";
            this.buttonLanguage.Size = new System.Drawing.Size(100, 23);
            this.buttonLanguage.TabIndex = 0;
            this.buttonLanguage.Click += new System.EventHandler(this.buttonLanguage_Click);
            // 
            // labelCurrentLanguage
            // 
            this.labelCurrentLanguage.AutoSize = true;
            this.labelCurrentLanguage.Location = new System.Drawing.Point(12, 48);
            this.labelCurrentLanguage.Name = "labelCurrentLanguage";
            this.labelCurrentLanguage.TabIndex = 1;
            // 
            // progressIndicator
            // 
            this.progressIndicator.Location = new System.Drawing.Point(253, 12);
            this.progressIndicator.Name = "progressIndicator";
            this.progressIndicator.Size = new System.Drawing.Size(32, 32);
            this.progressIndicator.TabIndex = 2;
            // 
            // backgroundWorkerLanguage
            // 
            this.backgroundWorkerLanguage.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLanguage_DoWork);
            this.backgroundWorkerLanguage.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLanguage_RunWorkerCompleted);
            //
            //FormMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(297, 80);
            this.Controls.Add(this.buttonLanguage);
            this.Controls.Add(this.labelCurrentLanguage);
            this.Controls.Add(this.progressIndicator);
            this.Name = "FormMain";
            this.Text = "FormMain";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
