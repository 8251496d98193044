/*
 * Pins an object so native code can read it at a fixed address until Dispose. After disposal,
 * Address reports zero.
 */
using System;
using System.Runtime.InteropServices;

namespace FenbeRen.Misc
{
	internal sealed class GCDisposedPinned : IDisposable
	{
		private GCHandle _handle;
		private readonly IntPtr _address;

		internal IntPtr Address
		{
			get
			{
				if (!_handle.IsAllocated)
					return IntPtr.Zero;
				return _address;
			}
		}

		internal GCDisposedPinned(Object obj)
		{
			_handle = GCHandle.Alloc(obj, GCHandleType.Pinned);
			_address = _handle.AddrOfPinnedObject();
		}

		public void Dispose()
		{
			if (_handle.IsAllocated)
				_handle.Free();
		}
	}
}
