namespace System.Windows.Forms
{
    using SharpUtils;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Объект Button с цветовой схемой
    /// </summary>
    public class ColorizedButton : Button
    {
        /// <summary>
        /// Only the text colour is set; the button keeps the system background rather than the
        /// scheme.
        /// </summary>
        public ColorizedButton()
        {
            this.ForeColor = SystemColors.ControlText;
        }
    }

    /// <summary>
    /// Объект Form с цветовой схемой
    /// </summary>
    public class ColorizedForm : Form
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create the form directly.
        /// </summary>
        internal ColorizedForm()
        {
            // Every colourised control reads the shared scheme, so all of them show the same
            // colours from the single file load.
            this.BackColor = ColorScheme.Get().MainBackColor;
            this.ForeColor = ColorScheme.Get().MainForeColor;
        }
    }

    /// <summary>
    /// Объект GroupBox с цветовой схемой
    /// </summary>
    public class ColorizedGroupBox : GroupBox
    {
        public ColorizedGroupBox()
        {
            this.BackColor = ColorScheme.Get().MainBackColor;
            this.ForeColor = ColorScheme.Get().MainForeColor;
        }
    }

    /// <summary>
    /// Объект ListView с цветовой схемой
    /// </summary>
    public class ColorizedListView : ListView
    {
        public ColorizedListView()
        {
            this.BackColor = ColorScheme.Get().ListBackColor;
            this.ForeColor = ColorScheme.Get().ListForeColor;
        }
    }

    /// <summary>
    /// Объект TreeView с цветовой схемой
    /// </summary>
    public class ColorizedTreeView : TreeView
    {
        public ColorizedTreeView()
        {
            this.BackColor = ColorScheme.Get().TreeBackColor;
            this.ForeColor = ColorScheme.Get().TreeForeColor;
        }
    }

    /// <summary>
    /// Объект TabPage с цветовой схемой
    /// </summary>
    internal class ColorizedTabPage : TabPage
    {
        /// <summary>
        /// Uses the TabPage set, whose default background differs from the other sets.
        /// </summary>
        internal ColorizedTabPage()
        {
            this.BackColor = ColorScheme.Get().TabPageBackColor;
            this.ForeColor = ColorScheme.Get().TabPageForeColor;
        }
    }
}
