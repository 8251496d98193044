/*
 * Converts one native OPC AE event notification structure into a managed read-only record. File
 * times become DateTime, integer codes are cast to enums, the quality word is decoded through
 * Status, and the attribute VARIANT array is unmarshalled into boxed objects.
 */
using System;
using System.Collections.Generic;
using WellaTo.NativeAe;
using WellaTo.NativeComn;

namespace FenbeRen.Misc
{
	public sealed class AeEvent
	{
		public readonly DateTime Time;
		public readonly DateTime ActiveTime;
		public readonly String ActorID;
		public readonly Int32 Cookie;
		public readonly Boolean AckRequired;
		public readonly Status Status;
		public readonly String Condition;
		public readonly String SubCondition;
		public readonly String Message;
		public readonly String Source;
		public readonly Int32 Severity;
		public readonly Int32 Category;
		public readonly AeEventType EventType;
		public readonly IReadOnlyList<Object> Attributes;
		// Fields below are for Event notification (not tracking/refreshing)
		public readonly AeChangeFlags Changes;
		public readonly AeCondStates State;
		internal AeEvent(ref ONEVENTSTRUCT opcEvent)
		{
			Time = opcEvent.ftTime.ToDateTime();
			ActiveTime = opcEvent.ftActiveTime.ToDateTime();
			ActorID = opcEvent.szActorID;
			Cookie = opcEvent.dwCookie;
			// The native flag is an integer; only exactly 1 counts as true, and any other nonzero
			// value yields false.
			AckRequired = opcEvent.bAckRequired == 1;
			Status = new Status(opcEvent.wQuality);
			Condition = opcEvent.szConditionName;
			SubCondition = opcEvent.szSubconditionName;
			Message = opcEvent.szMessage;
			Source = opcEvent.szSource;
			Severity = opcEvent.dwSeverity;
			Category = opcEvent.dwEventCategory;
			EventType = (AeEventType)opcEvent.dwEventType;
			// Reads dwNumEventAttrs VARIANTs from the native pointer, in the order the server sent
			// them.
			Attributes = Utils.GetVARIANTs(opcEvent.pEventAttributes, opcEvent.dwNumEventAttrs);
			// These enum casts are unchecked, so bits or codes the enums do not name pass through
			// unchanged.
			Changes = (AeChangeFlags)opcEvent.wChangeMask;
			State = (AeCondStates)opcEvent.wNewState;
		}
	}
}
