/*
 * Control subclasses that set their colors in the constructor, so each instance reads them once,
 * at creation. Every class except the button takes its back and fore colors from the object
 * ColorScheme.Get returns, using the main, list, tree or tab page pair as fits the control. The
 * button sets only its fore color, to the system ControlText color. The form and tab page
 * constructors are internal, so only code in this assembly can create them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public class ColorizedButton : Button
    {
        public ColorizedButton()
        {
            this.ForeColor = SystemColors.ControlText;
        }
    }

    public class ColorizedForm : Form
    {
        internal ColorizedForm()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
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

    public class ColorizedListView : ListView
    {
        public ColorizedListView()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().ListBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().ListForeColor;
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

    internal class ColorizedTabPage : TabPage
    {
        internal ColorizedTabPage()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().TabPageBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().TabPageForeColor;
        }
    }
}
