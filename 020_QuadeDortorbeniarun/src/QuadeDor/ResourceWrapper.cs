/*
 * Supplies DebugForm's startup parameters: port 2286 with the NotifyIcon and LoggerCaption
 * resources.
 */
using DebugForm;
using QuadeDor.torbenia_run.Properties;

namespace QuadeDor
{
	public class ResourceWrapper: StartupParameters
	{
        private const int INTELLECT_PORT = 2286;
        public ResourceWrapper() : base(INTELLECT_PORT, Resources.NotifyIcon, Resources.LoggerCaption)
        {
	    }
	}
}
