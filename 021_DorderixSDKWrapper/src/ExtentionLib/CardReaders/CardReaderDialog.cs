using System;
using System.Drawing;
using System.Windows.Forms;
using PersonExtentions;

namespace ExtentionLib.CardReaders
{
    /// <summary>
    /// Card reading on the desktop USB reader, which types the card number as keys ending with Enter: the number lands in
    /// the code box and Enter presses OK. The card is a "H" card, its decimal number without leading zeros (as the card
    /// generator writes them).
    /// </summary>
    internal class CardReaderDialog : Form
    {
        private TextBox codeBox;
        private Button okButton, cancelButton;

        internal CardReaderDialog()
        {
            codeBox = new TextBox { Name = "codeBox", Location = new Point(8, 8), Size = new Size(220, 21) };
            codeBox.TextChanged += (s, e) => { ulong n; okButton.Enabled = ulong.TryParse(codeBox.Text.Trim(), out n); };
            okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(58, 38), Size = new Size(82, 24), Enabled = false };
            okButton.Click += (s, e) =>
            {
                CardData = new ReadCardData("H", ulong.Parse(codeBox.Text.Trim()).ToString(), null);
                DialogResult = DialogResult.OK;
            };
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(146, 38), Size = new Size(82, 24), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { codeBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(236, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Card reading";
        }

        internal ReadCardData CardData { get; private set; }

        /// <summary>The reader is local to this computer: nothing goes through the core.</summary>
        internal DialogResult ShowDialog(ICoreConnector coreConnector) { return ShowDialog(); }
    }
}
