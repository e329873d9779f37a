// Stand-in for the ControlExs UI library: only the members OBTAFEN calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlExs
{
    /// <summary>
    /// A picture that swaps to HoverImage / DownImage and HoverBackColor with the mouse.
    /// Setting NormalImage shows it at once unless the mouse is on the picture.
    /// </summary>
    public class PictureBoxEx : PictureBox
    {
        private Image normalImage;
        private Image hoverImage;
        private Image downImage;
        private bool hovering;
        private bool pressing;
        private string toolTipText;
        private ToolTip toolTip;

        public Image NormalImage
        {
            get { return normalImage; }
            set { normalImage = value; ShowStateImage(); }
        }

        public Image HoverImage
        {
            get { return hoverImage; }
            set { hoverImage = value; ShowStateImage(); }
        }

        public Image DownImage
        {
            get { return downImage; }
            set { downImage = value; ShowStateImage(); }
        }

        public bool IsSmall { get; set; }

        public Color HoverBackColor { get; set; }

        public Color LeaveBackColor { get; set; }

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value;
                if (!string.IsNullOrEmpty(value))
                {
                    if (toolTip == null)
                    {
                        toolTip = new ToolTip();
                        toolTip.ShowAlways = true;
                    }
                    toolTip.SetToolTip(this, value);
                }
                else if (toolTip != null)
                {
                    toolTip.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Shows the image for the current mouse state; with no image for it, Image is left as
        /// it is (the code also sets Image directly).
        /// </summary>
        private void ShowStateImage()
        {
            Image image = normalImage;
            if (pressing && downImage != null)
            {
                image = downImage;
            }
            else if (hovering && hoverImage != null)
            {
                image = hoverImage;
            }
            if (image != null)
            {
                Image = image;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hovering = true;
            if (!HoverBackColor.IsEmpty)
            {
                BackColor = HoverBackColor;
            }
            ShowStateImage();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hovering = false;
            pressing = false;
            if (!LeaveBackColor.IsEmpty)
            {
                BackColor = LeaveBackColor;
            }
            ShowStateImage();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                pressing = true;
                ShowStateImage();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                pressing = false;
                ShowStateImage();
            }
            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null)
            {
                toolTip.Dispose();
                toolTip = null;
            }
            base.Dispose(disposing);
        }
    }
}
