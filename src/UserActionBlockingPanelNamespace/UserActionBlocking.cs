using System.Drawing;
using System.Windows.Forms;

namespace UserActionBlockingPanelNamespace
{
    /// <summary>
    /// UserActionBlocking class allows preventing user actions 
    /// by blocking mouse and keyboard actions while showing a half-tranparent image over the window
    /// </summary>
    public class UserActionBlocking
    {
        private UserActionBlockingPanel _panel;
        private Form _parentForm;

        //Public methods
        public UserActionBlocking()
        {
        }

        /// <summary>
        /// Keeps the block shown until the dialog answers, then unblocks and returns the dialog response
        /// </summary>
        /// <param name="dres">Response of the dialog shown while blocked</param>
        public DialogResult ShowUntilDialogResponse(DialogResult dres)
        {
            Unblock();
            return dres;
        }

        /// <summary>
        /// Block user action over parentForm client area (everything except title bar) and shows a half-transparent image
        /// </summary>
        /// <param name="parentForm">Form where to create the UserActionBlockingPanel panel</param>
        public void Block(Form parentForm)
        {
            _parentForm = parentForm;

            // Layout is suspended while the panel is configured so the form lays out once after
            // the panel is added.
            _parentForm.SuspendLayout();
            _panel = new UserActionBlockingPanel();
            _panel.Enabled = false;
            _panel.Visible = false;
            // Alpha 128 of 255 gives roughly half transparency over the form.
            _panel.BackColor = Color.FromArgb(128, 0, 0, 0);
            _panel.Size = _parentForm.ClientSize;
            _panel.Location = new Point(0, 0);
            _panel.Name = "panelUserActionBlocking";
            _panel.TabIndex = 0;
            _panel.AutoSize = true;
            _panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            _parentForm.Controls.Add(_panel);
            _parentForm.ResumeLayout(false);

            _panel.BringToFront();

            // Force update the form, so we can see the image below the half-transparent panel
            _parentForm.Update();

            _panel.Invalidate();
            _panel.Focus();

            // The panel is created hidden and disabled above; only Show makes it visible and
            // input-capturing.
            Show();
        }

        /// <summary>
        /// Enable user action again and hides the half-transparent image
        /// </summary>
        public void Unblock()
        {
            // The panel is hidden, then removed from the form's controls and disposed, as each
            // Block call adds a new panel.
            Hide();
            _parentForm.Controls.Remove(_panel);
            _panel.Dispose();
        }

        //Private methods
        private void Show()
        {
            _panel.Enabled = true;
            _panel.Visible = true;
            _panel.BringToFront();

            // Force update the form, so we can see the image below the half-transparent panel
            _parentForm.Update();

            _panel.Invalidate();
            _panel.Focus();
        }

        /// <summary>
        /// Throws if Block was never called, because _panel is still null.
        /// </summary>
        private void Hide()
        {
            _panel.Enabled = false;
            _panel.Visible = false;
        }

    }
}
