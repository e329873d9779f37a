// Stand-in for the ControlExs UI library: only the members OBTAFEN calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlExs
{
    public enum QQMessageBoxIcon
    {
        OK,
        Warning,
        Question,
        Hand
    }

    public enum QQMessageBoxButtons
    {
        OK,
        OKCancel
    }

    /// <summary>
    /// A small modal message box: an icon, the word-wrapped text, and OK or OK / Cancel.
    /// Read DialogResult after ShowDialog.
    /// </summary>
    public class QQMessageBox : Form
    {
        private const int Gap = 16;
        private const int MaxTextWidth = 320;

        public QQMessageBox(string text, string caption, QQMessageBoxIcon icon, QQMessageBoxButtons buttons)
        {
            Text = caption ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;

            PictureBox picture = new PictureBox();
            picture.Image = GetIcon(icon).ToBitmap();
            picture.SizeMode = PictureBoxSizeMode.CenterImage;
            picture.Bounds = new Rectangle(Gap, Gap, 32, 32);

            Label label = new Label();
            label.Text = text ?? string.Empty;
            label.AutoSize = false;
            Size textSize = TextRenderer.MeasureText(label.Text, Font, new Size(MaxTextWidth, 0),
                TextFormatFlags.WordBreak);
            int textWidth = Math.Min(Math.Max(textSize.Width + 8, 160), MaxTextWidth + 8);
            int textHeight = Math.Max(textSize.Height + 4, 32);
            label.Bounds = new Rectangle(picture.Right + 12, Gap, textWidth, textHeight);
            label.TextAlign = ContentAlignment.MiddleLeft;

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Size = new Size(80, 26);
            AcceptButton = okButton;
            CancelButton = okButton;

            Button cancelButton = null;
            if (buttons == QQMessageBoxButtons.OKCancel)
            {
                cancelButton = new Button();
                cancelButton.Text = "Cancel";
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.Size = new Size(80, 26);
                CancelButton = cancelButton;
            }

            int width = label.Right + Gap;
            int buttonTop = Math.Max(label.Bottom, picture.Bottom) + Gap;
            int right = width - Gap;
            if (cancelButton != null)
            {
                cancelButton.Location = new Point(right - cancelButton.Width, buttonTop);
                right = cancelButton.Left - 8;
            }
            okButton.Location = new Point(right - okButton.Width, buttonTop);

            Controls.Add(picture);
            Controls.Add(label);
            Controls.Add(okButton);
            if (cancelButton != null)
            {
                Controls.Add(cancelButton);
            }
            ClientSize = new Size(width, buttonTop + okButton.Height + Gap);
        }

        private static Icon GetIcon(QQMessageBoxIcon icon)
        {
            switch (icon)
            {
                case QQMessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case QQMessageBoxIcon.Question:
                    return SystemIcons.Question;
                case QQMessageBoxIcon.Hand:
                    return SystemIcons.Hand;
                default:
                    return SystemIcons.Information;
            }
        }
    }
}
