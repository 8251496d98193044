/*
 * Declares a sealed Settings class with two private handlers, for settings being saved and a
 * setting changing, whose bodies are empty.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Resources;

namespace QuadeDor.Properties
{
    internal sealed class Settings
    {
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e)
        {
        }
    }
}
