// Stand-in for the ControlExs UI library: only the members OBTAFEN calls.
using System;
using System.Drawing;

namespace ControlExs
{
    /// <summary>
    /// A picture that swaps to HoverImage / DownImage like ImageButton, and to HoverBackColor
    /// while the mouse is over it (LeaveBackColor after).
    /// </summary>
    public class PictureBoxEx : ImageButton
    {
        public Color HoverBackColor { get; set; }
        public Color LeaveBackColor { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!HoverBackColor.IsEmpty)
            {
                BackColor = HoverBackColor;
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (!LeaveBackColor.IsEmpty)
            {
                BackColor = LeaveBackColor;
            }
            base.OnMouseLeave(e);
        }
    }
}
