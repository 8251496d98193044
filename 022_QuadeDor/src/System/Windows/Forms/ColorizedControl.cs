/*
 * Control subclasses that set their colors in the constructor from SharpUtils.ColorScheme.Get();
 * the button is the exception and sets only its text color. They are declared in the
 * System.Windows.Forms namespace, so code that already uses that namespace can reach them without
 * another using directive.
 */
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Only the text color is set here; the background keeps the Button default.
    /// </summary>
    public class ColorizedButton : Button // обычная кнопка, раскрашенная в дефолтную цветовую схему приложения
    {
        public ColorizedButton()
        {
            this.ForeColor = SystemColors.ControlText;
        }
    }

    public class ColorizedForm : Form
    {
        /// <summary>
        /// The constructor is internal, so only code in the same assembly can create or derive from
        /// this form.
        /// </summary>
        internal ColorizedForm()
        {
            // Get is called once for each property, so both colors come from whatever it returns
            // on each call.
            this.BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
        }
    } // ColorizedForm

    public class ColorizedGroupBox : GroupBox
    {
        public ColorizedGroupBox()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
        } // ColorizedGroupBox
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

    /// <summary>
    /// The class and its constructor are internal, so this tab page is usable only inside its own
    /// assembly.
    /// </summary>
    internal class ColorizedTabPage : TabPage
    {
        internal ColorizedTabPage()
        {
            this.BackColor = SharpUtils.ColorScheme.Get().TabPageBackColor;
            this.ForeColor = SharpUtils.ColorScheme.Get().TabPageForeColor;
        }
    }
} // ns. of System.Windows.Forms
