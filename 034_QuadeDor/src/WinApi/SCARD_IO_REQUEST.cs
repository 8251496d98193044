/*
 * Matches the PC/SC SCARD_IO_REQUEST layout: protocol and structure length, both unsigned 32-bit.
 */
using System.Runtime.InteropServices;

namespace QuadeDor.WinApi {
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct SCARD_IO_REQUEST
	{
	    [MarshalAs(UnmanagedType.U4)]
		public uint dwProtocol;
		[MarshalAs(UnmanagedType.U4)]
		public uint cbPciLength;
	}
}
