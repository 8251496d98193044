/*
 * Passes every window message except 0x203 to the base tree view's handler, so that message never
 * reaches it.
 */
using System.Windows.Forms;

namespace PropWrapper
{
    class CustomTreeView : ColorizedTreeView
    {
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != 0x203)
                base.WndProc(ref m);
        }
    }
}
