namespace Velocity.Run.Resources;

using System.Drawing;
using System.Resources;

/// <summary>The strings and the tray icon of Resources.resx (the tree had no resource class).</summary>
internal static class Resources
{
    private static readonly ResourceManager Manager = new ResourceManager("Velocity.Run.Resources.Resources", typeof(Resources).Assembly);

    internal static string NoParametersError => Manager.GetString("NoParametersError");
    internal static string ErrorCaption => Manager.GetString("ErrorCaption");
    internal static string LoggerCaption => Manager.GetString("LoggerCaption");
    internal static Icon notifyIcon => (Icon)Manager.GetObject("notifyIcon");
}
