/*
 * One entry in a node's state list: its name, its kind, an optional mode, and flags for
 * acknowledgement and activity.
 */
using System;
using dsc.run.Config;
using dsc.run.Protocol.IT100;
namespace dsc.run.Notices
{
    internal class State
    {
        internal string Name { get; set; }
        internal TypeOfStates Type { get; set; }
        internal string Mode { get; set; }
        internal bool IsNeedToAcknowledge { get; set; }
        internal bool IsAcknowledge { get; set; }
        internal bool IsActive { get; set; }

        /// <summary>
        /// New states start active and not yet acknowledged.
        /// </summary>
        internal State(string name, TypeOfStates type = TypeOfStates.OTHER, bool needAcknowledge = false)
        {
            Name = name;
            Type = type;
            IsNeedToAcknowledge = needAcknowledge;
            IsAcknowledge = false;
            IsActive = true;
        }

        /// <summary>
        /// Name "IN_ALARM" with type ON gives "IN_ALARM_ON"; an OTHER state gives just its name.
        /// </summary>
        public string GetEventName()
        {
            return  string.Format(Type != TypeOfStates.OTHER ? "{0}_{1}" : "{0}", Name, Type); 
        }

        /// <summary>
        /// Only a TRIG state with a Mode adds "|Mode", which becomes its own segment in the joined
        /// state string.
        /// </summary>
        public override string ToString()
        {
            if (Type == TypeOfStates.TRIG && !string.IsNullOrEmpty(Mode))
            {
                return string.Format("{0}|{1}", Name, Mode);
            }
            return Name;
        }
    }
}
