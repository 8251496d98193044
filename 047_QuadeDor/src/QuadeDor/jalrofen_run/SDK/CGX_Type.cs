/*
 * Mirrors native controller settings as sequential-layout structs, so each is marshalled field by
 * field in declared order, with ByValArray byte arrays stored inline at a fixed size rather than
 * as pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace QuadeDor.jalrofen_run.SDK
{
    /// <summary>
    /// Nine 32-bit ints back to back make 36 bytes with no padding; the address fields are plain
    /// ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct ACU_NET_SETTINGS
    {
        /// <summary>
        /// 0 : dynamic IP, 1: static IP
        /// </summary>
	    internal int		NetType;
	    internal int		ACU_Ip;
	    internal int		ACU_Gateway;
	    internal int		ACU_Subnet;
	    internal int		SERVER_Ip;
	    internal int		DHCP_Ip;
	    internal int		DHCP_Gateway;
	    internal int		DHCP_Subnet;
	    internal int		SERVER_Port;
    }
    [StructLayout(LayoutKind.Sequential)]
    struct ACU_SYSTEM_OPTION
    {
	    internal Byte		ForceArm;
	    internal Byte		CardFormat1;
	    internal Byte		CardFormat2;
	    internal Byte		LineTestTime;
	    /// <summary>
	    /// Starts at offset 4, right after four single-byte fields, so default packing adds no
	    /// padding before it.
	    /// </summary>
	    internal Int32		TerminalId;
	    internal Byte		TimeSync;
	    internal Byte		ZoneEOL;
	    internal Byte		EgressLog;
	    internal Byte		Autentication;		//0: close, 1:open;
	    internal Byte		PassbackMode;   	//0: close, 1:hard anti-passback, 2:soft anti-passback
	    internal Byte		Interlocking;
        /// <summary>
        /// Takes 18 bytes inline after the seven flag bytes that follow TerminalId.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	    internal Byte[] Reserved2;
    }
    [StructLayout(LayoutKind.Sequential)]
    struct ACU_PROGRAM_OPTION
    {
	    //Mode Change scehdule
	    //each value has day of week ( time : param1<<8 + parma2, Schedule Type : Type)
	    internal Byte	ActivationTime;    // for Arm, Disarm
	    internal Byte	Param1;
	    internal Byte	Param2;
	    internal Byte	Type;		        // Schedule Type
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	    internal byte[] Resv;
    };
    /// <summary>
    /// Three bytes plus a five-byte reserved array make an eight-byte record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct ACU_INPUT_OPTION
    {
	    internal Byte	Type;
	    internal Byte	Time;
	    internal Byte	Option;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	    internal Byte[] Resv;
    };
    /// <summary>
    /// Has the same eight-byte shape as ACU_INPUT_OPTION: three bytes, then five reserved.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct ACU_DOOR_OPTION	
    {
	    internal Byte	Zone;
	    internal Byte	Option;
	    internal Byte	TLWarning;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	    internal Byte[] Resv;
    };

}
