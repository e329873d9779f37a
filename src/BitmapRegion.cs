using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OBTAFEN
{
    /// <summary>
    /// Shapes a borderless window or a skinned button to its bitmap.
    /// </summary>
    public class BitmapRegion
    {
        /// <summary>
        /// Cuts the control's Region to the non-transparent pixels of the bitmap, one rectangle
        /// per horizontal run of opaque pixels. Every caller hands in a copy made for this call,
        /// which is disposed here once the region is cut.
        /// </summary>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            if (control == null || bitmap == null)
            {
                return;
            }
            GraphicsPath path = new GraphicsPath();
            for (int y = 0; y < bitmap.Height; y++)
            {
                int start = -1;
                for (int x = 0; x <= bitmap.Width; x++)
                {
                    bool opaque = x < bitmap.Width && bitmap.GetPixel(x, y).A > 0;
                    if (opaque && start < 0)
                    {
                        start = x;
                    }
                    else if (!opaque && start >= 0)
                    {
                        path.AddRectangle(new Rectangle(start, y, x - start, 1));
                        start = -1;
                    }
                }
            }
            control.Region = new Region(path);
            bitmap.Dispose();
        }
    }
}
