/*
 * Models a controller and its readers and outputs at runtime. Each object is bound to a parameter
 * Msg, and its setter extracts the address or number. State changes go out as SET_STATE messages
 * from CoreMessageHelper. Children send through their own IMessageSender, and the controller sends
 * through the wrapper given at construction. A change of the controller's link state is passed on
 * to every child, but flag changes alone are not.
 */
namespace NoderEw2.NoderEw2Run.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ITV.Misc;
    using SharpHandlers;
    using SharpUtils;

    /// <summary>A reader or an output of a controller; its number is the _number param.</summary>
    internal abstract class BaseChild
    {
        private Msg _parameters;

        internal IMessageSender MessageSender { get; set; }

        internal Msg Parameters
        {
            get => _parameters;
            // Assigning Parameters re-reads _number, so Number always follows the latest message.
            set { _parameters = value; Number = value.GetParamAsInt32("_number"); }
        }

        internal string IntellectId => Parameters.SourceId;

        internal string IntellectType => Parameters.SourceType;

        internal int Number { get; private set; }

        internal LinkState State { get; private set; } = LinkState.UNKNOWN;

        protected virtual IEnumerable<string> Flags => Enumerable.Empty<string>();

        internal void UpdateState(LinkState state, bool force)
        {
            // Only the link state is compared, so a change in a Reader's flags alone does not send
            // anything unless force is true.
            if (state == State && !force) return;
            State = state;
            var msg = CoreMessageHelper.GetSetStateMessage(IntellectType, IntellectId, new[] { state.ToString() }.Concat(Flags).ToArray());
            // With no sender set, State is still updated but no message is sent.
            MessageSender?.SendMsg(ref msg);
        }
    }

    internal class Reader : BaseChild
    {
        internal bool Burglary { get; set; }
        internal bool Hold { get; set; }
        internal bool Tamper { get; set; }
        internal bool Unlocked { get; set; }

        /// <summary>
        /// Unset flags are dropped. For example, Hold and Tamper set with LINK_LOST send
        /// ["LINK_LOST","HOLD","TAMPER"].
        /// </summary>
        protected override IEnumerable<string> Flags =>
            new[] { Burglary ? "BURGLARY" : null, Hold ? "HOLD" : null, Tamper ? "TAMPER" : null, Unlocked ? "UNLOCKED" : null }.Where(s => s != null);
    }

    internal class Output : BaseChild
    {
    }

    internal class Controller
    {
        private readonly MessageSenderWrapper _sender;
        private byte _seq;
        private Msg _parameters;

        internal Controller(Msg react, MessageSenderWrapper sender)
        {
            _sender = sender;
            Parameters = react;
            // Memory is built once from the constructor's message, so later Parameters assignments
            // do not rebuild it.
            Memory = new Memory(react);
        }

        internal Msg Parameters
        {
            get => _parameters;
            set { _parameters = value; Address = value.GetParamAsByte("_address"); }
        }

        internal byte Address { get; private set; }
        internal string IntellectId => Parameters.SourceId;
        internal string IntellectType => Parameters.SourceType;
        /// <summary>
        /// Falls back to IntellectId when there is no name param.
        /// </summary>
        internal string Name => Parameters.ContainsParam("name") ? Parameters.GetParam("name") : IntellectId;
        internal List<BaseChild> Children { get; } = new List<BaseChild>();
        internal Memory Memory { get; }
        internal LinkState State { get; private set; } = LinkState.UNKNOWN;
        internal DateTime LinkLostDt { get; private set; }
        internal DateTime LastIndexUpdateTime { get; set; }
        internal bool PowerSupply { get; private set; }
        internal bool Tamper { get; private set; }
        internal bool Fire { get; private set; }
        internal bool Locked { get; private set; }

        /// <summary>
        /// Pre-increments a byte, so the first value is 1 and after 255 it wraps to 0.
        /// </summary>
        internal byte GetNewSeq() => ++_seq;

        /// <summary>Sends SET_STATE on any change (or when forced); the children follow the link.</summary>
        internal void UpdateState(LinkState state, bool powerSupply, bool tamper, bool fire, bool locked, bool force)
        {
            if (!force && state == State && powerSupply == PowerSupply && tamper == Tamper && fire == Fire && locked == Locked) return;
            // Records the time only on the transition into LINK_LOST, not on repeated LINK_LOST
            // updates.
            if (state == LinkState.LINK_LOST && State != LinkState.LINK_LOST) LinkLostDt = DateTime.Now;
            // Compared before State is overwritten on the next line, so it reflects the old and
            // new values.
            var linkChanged = state != State;
            State = state; PowerSupply = powerSupply; Tamper = tamper; Fire = fire; Locked = locked;
            // Each true argument adds its name, and a true powerSupply adds POWER_FAIL. For
            // example, LINK_LOST with tamper sends ["LINK_LOST","TAMPER"].
            var states = new[] { state.ToString(), powerSupply ? "POWER_FAIL" : null, tamper ? "TAMPER" : null, fire ? "FIRE" : null, locked ? "LOCKED" : null };
            _sender.SendEvent(CoreMessageHelper.GetSetStateMessage(IntellectType, IntellectId, states.Where(s => s != null).ToArray()));
            // Children get force = false, so a child already in that state sends nothing.
            if (linkChanged) Children.ForEach(c => c.UpdateState(state, false));
        }

        /// <summary>
        /// For example, id "ctrl1" at address 3 prints "ctrl1 (3)".
        /// </summary>
        public override string ToString() => string.Format("{0} ({1})", IntellectId, Address);
    }
}
