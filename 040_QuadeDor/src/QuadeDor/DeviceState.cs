/*
 * Keeps one primary state plus a set of extra states for a device and reports changes through
 * OnChangeStates, whose flag says whether the primary state changed. Mutators are synchronized on
 * the instance and raise only on a real change, so adding a state already present or setting the
 * same primary state is silent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace QuadeDor
{
	sealed class StateArgs : EventArgs
	{
		internal bool IsMainStateChanged { get; private set; }

		internal StateArgs(bool isMainStateChanged)
		{
			IsMainStateChanged = isMainStateChanged;
		}
	}

	class DeviceState
	{
		private HashSet<string> _multipleStates;

		internal String PrimaryState { get; private set; }
		internal EventHandler<StateArgs> OnChangeStates;

		internal DeviceState()
		{
			_multipleStates = new HashSet<string>();
		}

		internal DeviceState(string connectionState)
		{
			PrimaryState = connectionState;
			_multipleStates = new HashSet<string>();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void AddState(string state)
		{
			if (_multipleStates.Add(state))
				onChange(false);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void RemoveState(params string[] states)
		{
			// Removing several states in one call raises a single change, however many were
			// removed.
			if (_multipleStates.RemoveWhere(s => states.Contains(s)) > 0)
				onChange(false);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void SetMainState(string state)
		{
			if (PrimaryState == state)
				return;
			PrimaryState = state;
			onChange(true);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal string[] GetStates()
		{
			// The primary state comes first when set; a null or empty primary is left out.
			return String.IsNullOrEmpty(PrimaryState) ? _multipleStates.ToArray() : new[] { PrimaryState }.Concat(_multipleStates).ToArray();
		}

		/// <summary>
		/// Handlers run synchronously while the caller still holds the instance lock.
		/// </summary>
		private void onChange(bool isMainStateChanged)
		{
			var onChange = OnChangeStates;
			if (onChange != null)
				OnChangeStates(this, new StateArgs(isMainStateChanged));
		}
	}
}
