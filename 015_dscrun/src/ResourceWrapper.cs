/*
 * Gives the debug form its port constant, tray icon and log caption.
 */
using DebugForm;
namespace dsc.run
{
    public class ResourceWrapper : StartupParameters
    {
        public ResourceWrapper() : base(Notices.Consts.PORT, Properties.Resources.notifyIcon, Properties.Resources.LoggerCaption)
        {
        }
    }
}
