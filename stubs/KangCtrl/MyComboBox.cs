// Stand-in for the KangCtrl UI library: only the members OBTAFEN calls.
using System.Drawing;
using System.Windows.Forms;

namespace KangCtrl
{
    /// <summary>
    /// A combo box that draws its own items when DrawMode is owner-drawn.
    /// </summary>
    public class MyComboBox : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            using (SolidBrush back = new SolidBrush(selected ? SystemColors.Highlight : BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                using (StringFormat format = new StringFormat())
                using (SolidBrush fore = new SolidBrush(ForeColor))
                {
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    e.Graphics.DrawString(GetItemText(Items[e.Index]), Font, fore, e.Bounds, format);
                }
            }
            base.OnDrawItem(e);
        }
    }
}
