/*
 * Argument holders for events raised by the camera monitor. Each constructor copies its parameters
 * into public fields as given, with no checks. The two video frame classes also expose Date, a
 * DateTime view computed from the raw double date field on every access. The camera setup class
 * exposes canSetup, which stores no value of its own: it reads and writes a 32-bit integer through
 * a native pointer, so an assigned value lands in the memory that pointer refers to.
 */
using System;
using System.Runtime.InteropServices;

namespace CamMonitorNativeLibrary
{
    /// <summary>
    /// Класс, описывающий аргументы события MouseDown
    /// </summary>
    public class _DCamMonitorEvents_MouseDownEvent
    {
        /// <summary>
        /// The mouse fields are stored exactly as passed, with no range check or coordinate
        /// conversion, so x and y are in whatever units the raising code supplies.
        /// </summary>
        public int button;
        public int shift;
        public int x;
        public int y;

        public _DCamMonitorEvents_MouseDownEvent(int button, int shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Класс, описывающий аргументы события OnVideoFrame
    /// </summary>
    public class _DCamMonitorEvents_OnVideoFrameEvent
    {
        public int camId;
        /// <summary>
        /// This is an OLE Automation date: whole days since 30 December 1899 plus the fraction of a
        /// day, so 1.5 is 31 December 1899 at 12:00. Date and this field hold the same value, so
        /// setting either one changes both.
        /// </summary>
        public double date;
        public int fraction;
        public object frame;

        /// <summary>
        /// The value is converted on every access rather than cached. FromOADate throws
        /// ArgumentException when date is outside the OLE Automation range, so a corrupt value
        /// makes Date fail even though the raw field still reads fine.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return DateTime.FromOADate(date);
            }
            set
            {
                // ToOADate maps 31 December 1899 12:00 back to 1.5, and it throws
                // OverflowException for a DateTime it cannot represent.
                date = value.ToOADate();
            }
        }

        public _DCamMonitorEvents_OnVideoFrameEvent(int camId, double date, int fraction, object fh)
        {
            this.camId = camId;
            this.date = date;
            this.fraction = fraction;
            this.frame = fh;
        }
    }

    /// <summary>
    /// Класс, описывающий аргументы события MouseUp
    /// </summary>
    public class _DCamMonitorEvents_MouseUpEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;

        public _DCamMonitorEvents_MouseUpEvent(int button, int shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Класс, описывающий аргументы события MouseMove
    /// </summary>
    public class _DCamMonitorEvents_MouseMoveEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;

        public _DCamMonitorEvents_MouseMoveEvent(int button, int shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Класс, описывающий аргументы события OnMonitorEvent
    /// </summary>
    public class _DCamMonitorEvents_OnMonitorEventEvent
    {
        public int eventType;
        public int param1;
        public int param2;

        public _DCamMonitorEvents_OnMonitorEventEvent(int eventType, int param1, int param2)
        {
            this.eventType = eventType;
            this.param1 = param1;
            this.param2 = param2;
        }
    }

    /// <summary>
    /// Класс, описывающий аргументы события OnMsgReceive
    /// </summary>
    public class _DCamMonitorEvents_OnMsgReceiveExEvent
    {
        public string type;
        public string id;
        public string action;
        public string paramsFormat;
        public object par;

        public _DCamMonitorEvents_OnMsgReceiveExEvent(string type, string id, string action, string paramsFormat, object par)
        {
            this.type = type;
            this.id = id;
            this.action = action;
            this.paramsFormat = paramsFormat;
            this.par = par;
        }
    }

    /// <summary>
    /// Класс, описывающий аргументы события OnVideoFrameEx
    /// </summary>
    public class _DCamMonitorEvents_OnVideoFrameExEvent
    {
        public int camId;
        public double date;
        public int fraction;
        public int milliseconds;
        public string filename;
        public int frameNumber;
        public int totalFrames;
        public string subtitles;
        public object frame;

        /// <summary>
        /// This is the same OLE Automation conversion as in the OnVideoFrame arguments, applied to
        /// this class's own date field.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return DateTime.FromOADate(date);
            }
            set
            {
                date = value.ToOADate();
            }
        }

        public _DCamMonitorEvents_OnVideoFrameExEvent(int camId, double date, int fraction, int milliseconds, string filename, int frameNumber, int totalFrames, string subtitles, object fh)
        {
            this.camId = camId;
            this.date = date;
            this.fraction = fraction;
            this.milliseconds = milliseconds;
            this.filename = filename;
            this.frameNumber = frameNumber;
            this.totalFrames = totalFrames;
            this.subtitles = subtitles;
            this.frame = fh;
        }
    }

    /// <summary>
    /// Класс, описывающий аргументы события OnUserTimeEnter
    /// </summary>
    public class _DCamMonitorEvents_OnUserTimeEnterEvent
    {
        public int camId;
        /// <summary>
        /// The date is kept as a raw OLE Automation double, and unlike the frame classes there is
        /// no DateTime wrapper, so callers convert it with DateTime.FromOADate themselves.
        /// </summary>
        public double date;

        public _DCamMonitorEvents_OnUserTimeEnterEvent(int camId, double date)
        {
            this.camId = camId;
            this.date = date;
        }
    }

    /// <summary>
    /// Класс, описывающий аргументы события OnCameraSetup
    /// </summary>
    public class _DCamMonitorEvents_OnCameraSetupEvent
    {
        public int camId;
        /// <summary>
        /// This is the address of a native 32-bit integer. The class keeps only the pointer, so the
        /// memory must stay valid for as long as canSetup is read or written.
        /// </summary>
        private IntPtr _canSetup;
        /// <summary>
        /// Every get reads, and every set writes, four bytes at _canSetup through Marshal. A value
        /// set in a handler is visible at that address at once, and two reads can differ if the
        /// memory changes in between.
        /// </summary>
        public int canSetup
        {
            get
            {
                return Marshal.ReadInt32(_canSetup);
            }
            set
            {
                Marshal.WriteInt32(_canSetup, value);
            }
        }

        public _DCamMonitorEvents_OnCameraSetupEvent(int camId, IntPtr _canSetup)
        {
            this.camId = camId;
            this._canSetup = _canSetup;
        }
    }
}
