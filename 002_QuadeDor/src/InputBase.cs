/*
 * Gives inputs a shared test for being activated. A static list holds the state strings that count
 * as active, and Activated checks the input's current states against that list. Subclasses supply
 * the maximum count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AplSDKCntrs;
using ITV.Misc;
using static QuadeDor.SDK;
using SharpUtils;

namespace QuadeDor {
  abstract partial class InputBase : AplTreeBase, IAplNumbered {
    /// <summary>
    /// Each entry is "STATE" followed by the state's byte value in two uppercase hex digits, the
    /// same format ProcessReport writes into the current states. For example, a value of 10 becomes
    /// "STATE0A".
    /// </summary>
    static readonly List<string> _activeStates;

    public abstract int GetMaxCount();

    static InputBase() {
      _activeStates = new List<string>();
      _activeStates.Add(string.Format("STATE{0:X2}", (byte)InputStates.ActivatedOTS));
      _activeStates.Add(string.Format("STATE{0:X2}", (byte)InputStates.AlarmOS));
      _activeStates.Add(string.Format("STATE{0:X2}", (byte)InputStates.AlarmHWF));
      _activeStates.Add(string.Format("STATE{0:X2}", (byte)InputStates.AlarmLE));
      _activeStates.Add(string.Format("STATE{0:X2}", (byte)InputStates.AlarmTRBL));
      _activeStates.Add(string.Format("STATE{0:X2}", (byte)InputStates.AlarmLT));
      _activeStates.Add(string.Format("STATE{0:X2}", (byte)InputStates.AlarmST));
    }

    internal bool Activated {
      get {
        // No states yet counts as not activated, and an empty list also yields false through Any.
        if(_currentStates == null)
          return false;

        return _currentStates.Any(s => _activeStates.Contains(s));
      }
    }

    internal InputBase(Msg msg) : base(msg) {
    }
  }
}
