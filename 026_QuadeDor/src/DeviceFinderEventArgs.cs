/*
 * Event argument types for the device search. StatusArgs carries a description and an interrupted
 * flag, EndReadingArgs adds the reply packets that were found, and ProgressArgs carries a
 * percentage.
 */
using QuadeDor.intrepid3_run;
using System;

namespace QuadeDor
{
    internal class StatusArgs : EventArgs
    {
        #region >>> access & members defination <<< ////////////////////////////////

        internal string Description { get; private set; }      //<! 描述
        internal bool Interrupted { get; private set; }         //!< 是否为用户中断

        #endregion
        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        internal StatusArgs(string description, bool interrupted)
        {
            Description = description;
            Interrupted = interrupted;
        }

        #endregion
    }

    internal class EndReadingArgs : StatusArgs
    {
        #region >>> access & members defination <<< ////////////////////////////////

        /// <summary>
        /// The setter is internal, so other code in the assembly can replace the collection after
        /// construction.
        /// </summary>
        internal System.Collections.ObjectModel.ReadOnlyCollection<IntrepidPacket> DevicesData { get; set; } //<! 读到数据

        #endregion
        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        internal EndReadingArgs(string description, bool interrupted, System.Collections.Generic.IList<IntrepidPacket> packets)
            : base(description, interrupted)
        {
            // ReadOnlyCollection wraps the given list without copying it. Handlers cannot add
            // items through DevicesData, but they would see later changes made to the list itself.
            DevicesData = new System.Collections.ObjectModel.ReadOnlyCollection<IntrepidPacket>(packets);
        }

        #endregion
    }

    internal class ProgressArgs : System.EventArgs
    {
        #region >>> access & members defination <<< ////////////////////////////////

        /// <summary>
        /// Percent complete, 0 to 100, as computed in DeviceFinder.readingCycle.
        /// </summary>
        internal byte Progress { get; private set; }

        #endregion
        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        internal ProgressArgs(byte progress)
        {
            Progress = progress;
        }

        #endregion
    }
}
