//////////////////////////////////////////
//            ИМПОРТ БИБЛИОТЕК
//////////////////////////////////////////
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace SharpUtils
{
    //////////////////////////////////////////    
    //               КЛАССЫ
    //////////////////////////////////////////
    public static class GUIHelper
    {
        /// <summary>
        /// Values for the ListView messages that get and set the extended style, counted from the
        /// ListView message base 0x1000.
        /// </summary>
        private enum ListViewMessages
        {
            First                 = 0x1000,
            SetExtendedStyle      = (First + 54),
            GetExtendedStyle      = (First + 55)
        }

        private enum ListViewExtendedStyles
        {
            /// <summary>
            /// LVS_EX_DOUBLEBUFFER
            /// Paints via double-buffering, which reduces flicker. This extended style also enables alpha-blended marquee selection on systems where it is supported. 
            /// </summary>
            DoubleBuffer = 0x00010000, // Paint via double-buffering, which reduces flicker. This extended style also enables alpha-blended marquee selection on systems where it is supported. 
            BorderSelect = 0x00008000 // Enable border selection style instead of highlight.
        }

        /// <summary>
        /// Values for the TreeView messages that get and set the extended style, counted from the
        /// TreeView message base 0x1100.
        /// </summary>
        private enum TreeViewMessages
        {
            First                 = 0x1100,
            SetExtendedStyle      = (First + 44),
            GetExtendedStyle      = (First + 45)
        }

        private enum TreeViewExtendedStyles
        {
            /// <summary>
            /// TVS_EX_DOUBLEBUFFER
            /// Paints via double-buffering, which reduces flicker.
            /// </summary>
            DoubleBuffer = 0x00000004
        }

            /// <summary>
            /// Sends the given message to the control.
            /// </summary>
            /// <param name="handle">The window handle to send the message to. </param>
            /// <param name="messg">message to send</param>
            /// <param name="wparam">The <paramref name="wparam"/> parameter of the message.</param>
            /// <param name="lparam">The <paramref name="lparam"/> parameter of the message.</param>
            /// <returns>The return value of the message</returns>
            [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
            private static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);

        ////////////////////////////
        // Устанавливает текущий стиль (extended) двойной буферизации контрола
        ////////////////////////////
        private static void setControlDoubleBuffered(Control control, int styles)
        {
            // Any control that is not a ListView gets the TreeView message numbers, and that
            // includes a PropertyGrid.
            int getMessage = control is ListView ? (int) ListViewMessages.GetExtendedStyle : (int) TreeViewMessages.GetExtendedStyle;
            int setMessage = control is ListView ? (int) ListViewMessages.SetExtendedStyle : (int) TreeViewMessages.SetExtendedStyle;
            // The current extended style is read first and the new bits are OR-ed into it, so
            // styles already set stay on; accessing Handle creates the window if it does not exist
            // yet.
            int oldStyles = SendMessage(control.Handle, getMessage, 0, 0);
            SendMessage(control.Handle, setMessage, 0, oldStyles | styles);
        }

        ////////////////////////////
        // Включает двойную буферизацию для TreeView
        ////////////////////////////
        public static void SetTreeViewDoubleBuffered(TreeView treeView)
        {
            // A TreeView keeps its extended styles separate from its ordinary window style, so
            // double buffering goes through the TreeView extended-style message.
            setControlDoubleBuffered(treeView, (int) TreeViewExtendedStyles.DoubleBuffer);
        }

        ////////////////////////////
        // Включает двойную буферизацию для ListView
        ////////////////////////////
        public static void SetListViewDoubleBuffered(ListView listView)
        {
            // For a ListView this turns on border selection as well as double buffering.
            setControlDoubleBuffered(listView, (int) (ListViewExtendedStyles.DoubleBuffer | ListViewExtendedStyles.BorderSelect));
        }

        ////////////////////////////
        // Включает двойную буферизацию для PropertyGrid
        ////////////////////////////
        public static void SetPropertyGridDoubleBuffered(PropertyGrid propertyGrid)
        {
            // A PropertyGrid is sent the TreeView message numbers but the ListView style bits.
            setControlDoubleBuffered(propertyGrid, (int) (ListViewExtendedStyles.DoubleBuffer | ListViewExtendedStyles.BorderSelect));               
        }
    } // class of GUIHelper
} // SharpUtils
