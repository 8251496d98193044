/*
 * Declares two records used to move device data across the native boundary: SADP_DEVICE_INFO holds
 * identity, version and address fields, and SADP_DEV_NET_PARAM holds address and port settings.
 * Neither struct carries a StructLayout attribute, so the default sequential layout applies. Field
 * order, field types and each SizeConst together fix the byte layout, so reordering or resizing
 * any field moves every field after it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DorderixSDKWrapper
{
    // Structures and enums for reflecting protocols sent from/to devices 
    /////////////////////////////////////////////////////////////////////

	internal struct SADP_DEVICE_INFO
	{
		/// <summary>
		/// Each ByValArray is stored inline as exactly SizeConst bytes. An array assigned here
		/// before marshalling must have that length, or the marshaller throws.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]  internal byte[] szSeries;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]  internal byte[] szSerialNO;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]  internal byte[] szMAC;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]  internal byte[] szIPv4Address;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]  internal byte[] szIPv4SubnetMask; 
		/// <summary>
		/// The five arrays above take 12+48+20+16+16 = 112 bytes, so dwDeviceType starts at offset
		/// 112, which is already 4-byte aligned.
		/// </summary>
		internal UInt32                                        dwDeviceType;

		internal UInt32                                        dwPort;       

		internal UInt32                                        dwNumberOfEncoders;

		internal UInt32                                        dwNumberOfHardDisk;

		// Software version
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]  internal byte[] szDeviceSoftwareVersion;

		// DSP version
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]  internal byte[] szDSPVersion;

		// Boot time
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]  internal byte[] szBootTime;

		/// <summary>
		/// An enum field is as wide as its enum's underlying type, so changing that type shifts
		/// every later field.
		/// </summary>
		internal InfoResultEnum iResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]  internal byte[] szDevDesc;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]  internal byte[] szOEMinfo;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]  internal byte[] szIPv4Gateway;
		/// <summary>
		/// IPv6 buffers are 46 bytes here but 128 in SADP_DEV_NET_PARAM, so these arrays cannot be
		/// copied between the two structs at equal length.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 46)]  internal byte[] szIPv6Address;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 46)]  internal byte[] szIPv6Gateway;
		internal byte                                          byIPv6MaskLen;
		internal SADPSupportEnum                               bySupport;
		internal ByteToBoolEnum                                byDhcpEnabled;
		internal ByteToBoolEnum                                byDeviceAbility;
		internal UInt16                                        wHttpPort;
		internal UInt16                                        wDigitalChannelNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]  internal byte[] szCmsIPv4;
		internal UInt16                                        wCmsPort;
		internal OEMCodes                                      byOEMCode;
		internal ByteToBoolInvertedEnum                        byActivated;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]  internal byte[] szBaseDesc;
		internal byte                                          bySupport1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]  internal byte[] byRes;
	}

	internal struct SADP_DEV_NET_PARAM
	{
		/// <summary>
		/// Three 16-byte arrays and two 128-byte arrays total 48+256 = 304 bytes, so wPort sits at
		/// offset 304.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]  internal byte[] szIPv4Address;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]  internal byte[] szIPv4SubNetMask;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]  internal byte[] szIPv4Gateway;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)] internal byte[] szIPv6Address;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)] internal byte[] szIPv6Gateway;
		internal UInt16                                        wPort;
		internal byte                                          byIPv6MaskLen;
		internal ByteToBoolEnum                                byDhcpEnable;
		internal UInt16                                        wHttpPort;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 126)] internal byte[] byRes;
	}

    //////////////////////////////////////////////////////////////////////
}
