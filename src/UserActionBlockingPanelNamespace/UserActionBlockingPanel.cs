/*
 * Paints a half-transparent image over the panel in place of a background. If the image fails to
 * load, a message box appears and the bitmap stays null, so painting skips the image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UserActionBlockingPanelNamespace
{
    /// <summary>
    /// UserActionBlockingPanel class provides a Panel object for UserActionBlocking class to use for its functionality
    /// </summary>
    public class UserActionBlockingPanel : Panel 
    { 
        private Bitmap bmp;

        
        public UserActionBlockingPanel() :
            base()
        {   
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);

            try
            {
                bmp = new Bitmap("Resources/Images/UserBlocking_HalfTransparent1.png");  
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid blocker image");
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do not launch System.Windows.Forms.Control.PaintBackground event
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (bmp != null)
            {
                // Stretches the image 100 pixels past the right and bottom edges, so a 300x200
                // panel draws it at 400x300 and the overflow is clipped.
                e.Graphics.DrawImage(bmp,0,0,this.Size.Width + 100, this.Size.Height + 100);
            }
        }   
    }
}
