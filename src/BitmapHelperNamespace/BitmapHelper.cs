using System.Drawing;

namespace BitmapHelperNamespace
{
    /// <summary>
    /// BitmapHelper is a class that contains image rotation methods related to Bitmap objects
    /// http://stackoverflow.com/questions/1561503/whats-the-right-way-to-rotate-an-image-in-c-sharp
    /// </summary>
    public class BitmapHelper
    {
        /// <summary>
        /// Output keeps the source size, so corners rotated outside it are clipped; a 100x100 image
        /// at 45 degrees loses its corners.
        /// </summary>
        public static Bitmap RotateImage(Bitmap b, float angle)
        {
            //create a new empty bitmap to hold rotated image
            Bitmap returnBitmap = new Bitmap(b.Width, b.Height);
            //make a graphics object from the empty bitmap
            Graphics g = Graphics.FromImage(returnBitmap);
            //move rotation point to center of image
            g.TranslateTransform((float)b.Width / 2, (float)b.Height / 2);
            //rotate
            g.RotateTransform(angle);
            //move image back
            g.TranslateTransform(-(float)b.Width / 2, -(float)b.Height / 2);
            //draw passed in image onto graphics object
            g.DrawImage(b, new Point(0, 0));
            // The Graphics object is disposed here; callers own the returned bitmap.
            g.Dispose();
            return returnBitmap;
        }
    }
}
