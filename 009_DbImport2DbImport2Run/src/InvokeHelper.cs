using System.ComponentModel;
using System.Windows.Forms;

namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// Класс-хэлпер вызова действий.
    /// </summary>
    internal static class InvokeHelper
    {
        /// <summary>
        /// Вызов действия, если необходимо потоковое или фоновое подключение.
        /// </summary>
        public static void InvokeIfRequired(this ISynchronizeInvoke obj, MethodInvoker action)
        {
            // Off the owning thread the action is marshalled there by Invoke; on that thread it
            // runs directly.
            if (obj.InvokeRequired)
                obj.Invoke(action, new object[] { });
            else
                action();
        }
    }
}
