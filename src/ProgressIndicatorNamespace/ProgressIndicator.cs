using System;
using System.Drawing;
using System.Windows.Forms;

using BitmapHelperNamespace;

namespace ProgressIndicatorNamespace
{
    /// <summary>
    /// ProgressIndicator class provides a Panel object initially hidden,
    /// which can then be shown into the applications to notify the user of a background progress usually managed with a Thread or BackgroundWorker object.
    /// </summary>
    public class ProgressIndicator : Panel
    {
        private Bitmap originalProgressIndicatorBitmap;
        private Bitmap bmp;

        private float rotateAngle;
        private Timer timer = new Timer();

        public ProgressIndicator()
            : base()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            this.AutoSize = false;
            this.Visible = false;
        }

        /// <summary>
        /// WS_EX_TRANSPARENT lets controls beneath paint first, so the translucent clear shows them
        /// through.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;

                /* We need this constant to be able to show the images and background colors as semitransparent  */
                /* We have done it the following way and the only thing it causes that mouse position is not user */
                /* Use the Drag and Mouse over events on the control */

                // Transparency extended style value (WS_EX_TRANSPARENT), equal to 32
                createParams.ExStyle |= 32;

                return createParams;
            }
        }

        #region Events related
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do not launch System.Windows.Forms.Control.PaintBackground event
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Alpha 50 of 255 gives a faint white wash over whatever lies beneath.
            e.Graphics.Clear(Color.FromArgb(50, 255, 255, 255));
            if (bmp != null)
            {
                // We paint it again in its former dimesions due to the mouse event mentioned in CreateParams
                e.Graphics.DrawImage(bmp, 0, 0, this.Size.Width, this.Size.Height);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Shows a control and starts a timer to show a rotating progress indicator over the control
        /// </summary>
        public void ShowAndStart()
        {
            //It is important to get original image as the original one will be processed each timer tick,
            //else, image may suffer small transformations through time
            try
            {
                // The file is reloaded on every call, and each rotation starts from this copy so
                // repeated rotations never accumulate resampling errors.
                originalProgressIndicatorBitmap = new Bitmap("Resources/Images/progressIndicator.png");
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid progress indicator image");
            }
            
            rotateAngle = 0.0F;

            this.Visible = true;
            this.BringToFront();

            timer.Interval = 150;                            // Timer event will be raised every 150 milliseconds
            // Removing before adding keeps a single handler when ShowAndStart is called
            // repeatedly.
            timer.Tick -= new System.EventHandler(timer_Tick);
            timer.Tick += new System.EventHandler(timer_Tick);  // Everytime timer ticks, timer_Tick will be called
            timer.Start();
        }

        /// <summary>
        /// Stop timers and hide panel
        /// </summary>
        public void HideAndStop()
        {
            timer.Stop();
            this.Visible = false;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Update image rotation angle and re-draw image in real time
        /// </summary>
        private void UpdateIndicator()
        {
            // When the image failed to load, the timer keeps running but nothing rotates.
            if (originalProgressIndicatorBitmap != null)
            {
                // A fresh copy each tick; the copy and the previous rotated bitmap are disposed
                // once the new rotated bitmap replaces them.
                Bitmap mine = new Bitmap(originalProgressIndicatorBitmap);
                Bitmap previousBitmap = bmp;
                bmp = BitmapHelper.RotateImage(mine, rotateAngle);
                mine.Dispose();
                if (previousBitmap != null)
                {
                    previousBitmap.Dispose();
                }
                // Ten degrees every 150 ms gives one full turn in 36 ticks, about 5.4 seconds.
                rotateAngle += 10;
                if (rotateAngle >= 360)
                {
                    rotateAngle = 0.0F;
                }
                this.Invalidate();
            }
        }
        #endregion

        #region Timer events
        private void timer_Tick(object sender, EventArgs e)
        {
            UpdateIndicator();
        }
        #endregion
        
    }
}
