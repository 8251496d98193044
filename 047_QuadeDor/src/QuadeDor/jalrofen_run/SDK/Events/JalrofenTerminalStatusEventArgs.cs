using System;

namespace QuadeDor.jalrofen_run.SDK.Events
{
    class JalrofenTerminalStatusEventArgs : EventArgs
    {
        internal int TerminalStatus, DoorStatus, CoverStatus;
    }
}

// Namespaces the files name in `using` lines only.
namespace QuadeDor.jalrofen_run.Errors { }
namespace QuadeDor.jalrofen_run.SDK.Errors { }
namespace IdentifyModule { }
