/*
 * Turns on double-buffered drawing for WinForms tree views, list views and property grids by
 * sending extended-style window messages through user32. Each public method hands its style flags
 * to one private helper, which reads the control's current extended style and sends it back with
 * those flags ORed in.
 */
using System.Windows.Forms;

namespace SharpUtils
{
    public static class GUIHelper
    {
        private enum TreeViewMessages
        {
            /// <summary>
            /// Message ids are offsets from this base, so SetExtendedStyle is 0x1100 + 44 = 0x112C.
            /// </summary>
            First = 0x1100,
            SetExtendedStyle = (First + 44),
            GetExtendedStyle = (First + 45),
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SendMessage(System.IntPtr handle, int messg, int wparam, int lparam);

        private enum TreeViewExtendedStyles
        {
            DoubleBuffer = 0x00000004,
        }

        private static void setControlDoubleBuffered(Control control, int styles)
        {
            // Reading Handle creates the window if it does not exist yet; the inner call fetches
            // the current style so that the OR keeps any styles already set.
            SendMessage(control.Handle,
                (int)TreeViewMessages.SetExtendedStyle,
                0,
                SendMessage(control.Handle, (int)TreeViewMessages.GetExtendedStyle, 0, 0) | styles);
        }

        public static void SetTreeViewDoubleBuffered(TreeView treeView)
        {
            setControlDoubleBuffered(treeView, (int)TreeViewExtendedStyles.DoubleBuffer);
        }

        private enum ListViewMessages
        {
            First = 0x1000,
            SetExtendedStyle = (First + 54),
            GetExtendedStyle = (First + 55),
        }

        private enum ListViewExtendedStyles
        {
            DoubleBuffer = 0x00010000,
            BorderSelect = 0x00008000,
        }

        public static void SetListViewDoubleBuffered(ListView listView)
        {
            setControlDoubleBuffered(listView, (int)(ListViewExtendedStyles.DoubleBuffer | ListViewExtendedStyles.BorderSelect));
        }

        public static void SetPropertyGridDoubleBuffered(PropertyGrid propertyGrid)
        {
            setControlDoubleBuffered(propertyGrid,
                (int)(ListViewExtendedStyles.DoubleBuffer | ListViewExtendedStyles.BorderSelect));
        }
    }
}
