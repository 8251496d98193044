/*
 * WinForms control subclasses that take their back and fore colors from the shared ColorScheme
 * singleton when they are constructed. The first one built triggers the scheme file read, and
 * every later one gets the colors fixed by that read.
 */
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public class ColorizedForm : Form
    {
        internal ColorizedForm()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
        }
    }

    public class ColorizedTreeView : TreeView
    {
        public ColorizedTreeView()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().TreeBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().TreeForeColor;
        }
    }

    public class ColorizedListView : ListView
    {
        public ColorizedListView()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().ListBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().ListForeColor;
        }
    }

    public class ColorizedGroupBox : GroupBox
    {
        public ColorizedGroupBox()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
        }
    }

    public class ColorizedButton : Button
    {
        public ColorizedButton()
        {
            // Only the text color is set, to ControlText; the button's back color is not taken
            // from the scheme.
            this.ForeColor = SystemColors.ControlText;
        }
    }

    internal class ColorizedTabPage : TabPage
    {
        internal ColorizedTabPage() : base()
        {
            // Uses the tab page pair, whose default back color from CtrlColorScheme is
            // InactiveBorder.
            this.BackColor = SharpUtils.ColorScheme.Get().TabPageBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().TabPageForeColor;
        }
    }
}
