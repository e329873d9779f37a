// Stand-in for the ControlExs UI library: only the members OBTAFEN calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlExs
{
    /// <summary>
    /// A picture that acts as a button: it shows NormalImage, HoverImage while the mouse is over
    /// it and DownImage while the left button is held, and draws its Text centred on top.
    /// </summary>
    public class ImageButton : PictureBox
    {
        private Image normalImage;
        private Image hoverImage;
        private Image downImage;
        private Image shownImage;
        private bool hovering;
        private bool pressing;
        private string toolTipText;
        private ToolTip toolTip;

        public ImageButton()
        {
            DialogResult = DialogResult.None;
        }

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

        public DialogResult DialogResult { get; set; }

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

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        /// <summary>
        /// Shows the image for the current mouse state. An image that other code put into Image
        /// directly is only replaced by a real state image, never by null.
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
            if (image != null || Image == shownImage)
            {
                Image = image;
            }
            shownImage = image;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hovering = true;
            ShowStateImage();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hovering = false;
            pressing = false;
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

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!Enabled)
            {
                hovering = false;
                pressing = false;
                ShowStateImage();
            }
            base.OnEnabledChanged(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (DialogResult != DialogResult.None)
            {
                Form form = FindForm();
                if (form != null)
                {
                    form.DialogResult = DialogResult;
                }
            }
            base.OnClick(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap;
                pe.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
            }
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
