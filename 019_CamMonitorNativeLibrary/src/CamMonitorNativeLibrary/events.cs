/*
 * Plain argument holders for the control's events: each class copies the values of one native
 * callback into public fields in its constructor, with no checking or conversion.
 */
namespace CamMonitorNativeLibrary
{
    public class _DCamMonitorEvents_ReadyStateChangeEvent
    {
        public int state;
        public _DCamMonitorEvents_ReadyStateChangeEvent(int s)
        {
            state = s;
        }
    }
    public class _DCamMonitorEvents_OnMsgReceiveEvent
    {
        public string msg;
        public _DCamMonitorEvents_OnMsgReceiveEvent(string m)
        {
            msg = m;
        }
    }

    public class _DCamMonitorEvents_OnLayoutSwitchedEvent
    {
        public string msg;
        public _DCamMonitorEvents_OnLayoutSwitchedEvent(string m)
        {
            msg = m;
        }
    }

    /// <summary>
    /// Carries a raw native message handle rather than text, and serves both the OnGotCamInfo and
    /// OnChangeCamInfo events.
    /// </summary>
    public class _DCamMonitorEvents_OnGotCamInfo
    {
        public long msgHandle;
        public _DCamMonitorEvents_OnGotCamInfo(long m)
        {
            msgHandle = m;
        }
    }
    

    public class _DCamMonitorEvents_OnCamListChangeEvent
    {
        public int camId, action;

        public _DCamMonitorEvents_OnCamListChangeEvent(int cam, int a)
        {
            camId = cam;
            action = a;
        }
    }
    public class _DCamMonitorEvents_OnConnectStateChangedEvent
    {
        public int state;
        public _DCamMonitorEvents_OnConnectStateChangedEvent(int s)
        {
            state = s;
        }
    }
    /// <summary>
    /// Button, shift state and coordinates arrive unchanged from the native double-click callback;
    /// the mouse down, up and move events use their own classes with the same four values.
    /// </summary>
    public class _DCamMonitorEvents_DblClickEvent
    {
        public int button, shift, x, y;
        public _DCamMonitorEvents_DblClickEvent(int button, int shift, int x, int y)
        {
            this.button = button; this.shift = shift;
            this.x = x; this.y = y;
        }
    }
}
