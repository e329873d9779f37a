// Stand-in for the KangCtrl UI library: only the members OBTAFEN calls.
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace KangCtrl
{
    /// <summary>
    /// A combo box that draws its own items when DrawMode is owner-drawn. As a Windows combo box
    /// does, it raises no SelectedIndexChanged when the selection goes because its item is
    /// removed or the items are cleared: Mono's item collection clears the selection through
    /// SelectedIndex and so raises one.
    /// </summary>
    public class MyComboBox : ComboBox
    {
        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            if (SelectedIndex < 0 && new StackTrace().GetFrames().Any(f => f.GetMethod().DeclaringType == typeof(ObjectCollection)))
            {
                return;
            }
            base.OnSelectedIndexChanged(e);
        }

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
