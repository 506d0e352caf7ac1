/*
 * Lets the user pick a language from the files in the language directory and passes the choice to
 * a callback delegate. The constructor lists each file's name without its extension and preselects
 * the current language. That preselection raises the selection-changed event, which the firstBlock
 * flag swallows, so only a later user choice closes the form and calls the delegate with the
 * chosen name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanguageManagerNamespace;
using System.IO;

namespace FormLanguageChooserNamespace
{
    public class FormLanguageChooser : Form
    {
        #region Constructor
        /// <summary>
        /// Stays true until the first SelectedIndexChanged event, which is the one the
        /// constructor's own preselection raises.
        /// </summary>
        private bool firstBlock = true;

        public FormLanguageChooser(dLanguageChooser d) : base()
        {
            this.callbackDelegate = d;
            this.InitializeComponent();
            this.SetGuiTextsByCurrentLanguage();

            // Every file in the directory is listed, whatever its extension.
            string[] languageFiles = Directory.GetFiles(LanguageManager.GetLanguageFileDirectory());
            int idx = 0;
            int indexOfselectedLanguage = 0;
            string fileNameWithoutExtension;

            foreach (string url in languageFiles)
            {
                fileNameWithoutExtension = Path.GetFileNameWithoutExtension(url);
                this.comboBox1.Items.Add(fileNameWithoutExtension);
                
                // If no language is loaded, the current id is the manager's placeholder, so no
                // name matches and index 0 stays selected; for example, files english.lng and
                // spanish.lng with current 'spanish' give index 1.
                if (fileNameWithoutExtension == LanguageManager.GetCurrentLanguage())
                {
                    indexOfselectedLanguage = idx;
                }

                idx++;
            }
            if (this.comboBox1.Items.Count >= 1)
            {
                this.comboBox1.SelectedIndex = indexOfselectedLanguage; // select current language and notify it with the method 'comboBox1_SelectedIndexChanged'
            }
        }

        #endregion

        #region Private methods
        private void SetGuiTextsByCurrentLanguage()
        {
            this.Text = LanguageManager.Get(LanguageManager.DEFAULT_CATEGORY, "formLanguageChooserTitle");
        }
        #endregion

        #region Events
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!firstBlock)
            {
                /* The following code contents must be executed once */
                this.Close();
                this.callbackDelegate( (string)this.comboBox1.SelectedItem );
            }

            firstBlock = false;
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

        private System.Windows.Forms.ComboBox comboBox1;
        private FormLanguageChooser.dLanguageChooser callbackDelegate;

        private void InitializeComponent()
        {
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(12, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(273, 21);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            //
            //FormLanguageChooser
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(297, 51);
            this.Controls.Add(this.comboBox1);
            this.Name = "FormLanguageChooser";
            this.Text = "FormLanguageChooser";
            this.ResumeLayout(false);
        }
        #endregion

        #region Nested types (delegates and interfaces)
        public delegate void dLanguageChooser(string newLanguage);
        #endregion

    }
}
