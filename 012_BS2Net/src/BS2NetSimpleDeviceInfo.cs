/*
 * Holds a read-only snapshot of a device's identity, address and capability flags, decoded from a
 * native BS2SimpleDeviceInfo block. FromBS2SimpleDeviceInfo reads every field from a fixed byte
 * offset in a tightly packed layout with no alignment padding. For example, the IPv4 address
 * starts at 7 and the port at 11. Properties only expose what that call stored, and there is no
 * path back to native memory.
 */
using System;
using System.Runtime.InteropServices;

namespace BS2Net
{
    public class BS2NetSimpleDeviceInfo
    {
        private uint m_id;

        private BS2NetDeviceType m_type;

        private BS2NetConnectionMode m_connectionMode;

        private uint m_ipv4Address;

        private ushort m_port;

        private uint m_maxNumOfUser;

        private bool m_userNameSupported;

        private bool m_userPhotoSupported;

        private bool m_pinSupported;

        private bool m_cardSupported;

        private bool m_fingerSupported;

        private bool m_faceSupported;

        private bool m_wlanSupported;

        private bool m_tnaSupported;

        private bool m_triggerActionSupported;

        private bool m_wiegandSupported;

        private bool m_imageLogSupported;

        private bool m_dnsSupported;

        private bool m_jobCodeSupported;

        private bool m_wiegandMultiSupported;

        private BS2NetRS485Mode m_rs485Mode;

        private bool m_sslSupported;

        private bool m_rootCertExist;

        private bool m_dualIDSupported;

        private bool m_useAlphanumericId;

        private uint m_connectedIP;

        private bool m_phraseSupported;

        private bool m_card1xSupported;

        private bool m_systemExtSupported;

        private bool m_voipSupported;

        /// <summary>
        /// Defaults describe a device with no known type or features until FromBS2SimpleDeviceInfo
        /// overwrites every field.
        /// </summary>
        public BS2NetSimpleDeviceInfo()
        {
            m_id = 0;
			m_type = BS2NetDeviceType.Unknown;
			m_connectionMode = BS2NetConnectionMode.ServerToDevice;
			m_ipv4Address = 0;
			m_port = 0;
			m_maxNumOfUser = 0;
			m_userNameSupported = false;
			m_userPhotoSupported = false;
			m_pinSupported = false;
			m_cardSupported = false;
			m_fingerSupported = false;
			m_faceSupported = false;
			m_wlanSupported = false;
			m_tnaSupported = false;
			m_triggerActionSupported = false;
			m_wiegandSupported = false;
			m_imageLogSupported = false;
			m_dnsSupported = false;
			m_jobCodeSupported = false;
			m_wiegandMultiSupported = false;
			m_rs485Mode = BS2NetRS485Mode.Standalone;
			m_sslSupported = false;
			m_rootCertExist = false;
			m_dualIDSupported = false;
			m_useAlphanumericId = false;
			m_connectedIP = 0;
			m_phraseSupported = false;
			m_card1xSupported = false;
			m_systemExtSupported = false;
			m_voipSupported = false;
        }

        /// <summary>
        /// Overwrites all fields of an existing result. The native block is taken as at least 44
        /// bytes, since the last flag is read at offset 43.
        /// </summary>
        internal static unsafe void FromBS2SimpleDeviceInfo(BS2SimpleDeviceInfo* source, BS2NetSimpleDeviceInfo result)
		{	
			result.m_id = *((uint*)(source + 0));	
			// A 16-bit value at 4 is cast without a range check, so an unlisted code becomes an
			// unnamed BS2NetDeviceType value.
			result.m_type = (BS2NetDeviceType)(*((ushort*)((long)(source)+4)));	
			result.m_connectionMode = (BS2NetConnectionMode)(((byte*)source)[6]);	
			// Read as an unaligned 32-bit value starting at byte 7, kept exactly as stored with no
			// byte-order conversion.
			result.m_ipv4Address = *((uint*)((long)(source)+7));	
			result.m_port = *((ushort*)((long)(source)+11));	
			// The 32-bit user limit starts at 13, right after the 2-byte port at 11 and 12.
			result.m_maxNumOfUser = *((uint*)((long)(source)+13));	
			// Each capability is a single byte at 17 to 30, and any non-zero byte counts as
			// supported.
			result.m_userNameSupported = (((byte*)source)[17] != 0);	
			result.m_userPhotoSupported = (((byte*)source)[18] != 0);	
			result.m_pinSupported = (((byte*)source)[19] != 0);	
			result.m_cardSupported = (((byte*)source)[20] != 0);	
			result.m_fingerSupported = (((byte*)source)[21] != 0);	
			result.m_faceSupported = (((byte*)source)[22] != 0);	
			result.m_wlanSupported = (((byte*)source)[23] != 0);	
			result.m_tnaSupported = (((byte*)source)[24] != 0);	
			result.m_triggerActionSupported = (((byte*)source)[25] != 0);	
			result.m_wiegandSupported = (((byte*)source)[26] != 0);	
			result.m_imageLogSupported = (((byte*)source)[27] != 0);	
			result.m_dnsSupported = (((byte*)source)[28] != 0);	
			result.m_jobCodeSupported = (((byte*)source)[29] != 0);	
			result.m_wiegandMultiSupported = (((byte*)source)[30] != 0);	
			// A byte at 31 is cast directly, so values outside the enum pass through unchanged.
			result.m_rs485Mode = (BS2NetRS485Mode)(((byte*)source)[31]);	
			result.m_sslSupported = (((byte*)source)[32] != 0);	
			result.m_rootCertExist = (((byte*)source)[33] != 0);	
			result.m_dualIDSupported = (((byte*)source)[34] != 0);	
			result.m_useAlphanumericId = (((byte*)source)[35] != 0);	
			// Four bytes at 36 to 39, kept raw like IPv4Address; the remaining flags follow at 40
			// to 43.
			result.m_connectedIP = *((uint*)((long)(source)+36));	
			result.m_phraseSupported = (((byte*)source)[40] != 0);	
			result.m_card1xSupported = (((byte*)source)[41] != 0);	
			result.m_systemExtSupported = (((byte*)source)[42] != 0);	
			result.m_voipSupported = (((byte*)source)[43] != 0);
		}

		/// <summary>
		/// All properties are get-only, so values change only through FromBS2SimpleDeviceInfo.
		/// </summary>
		public uint Id 
		{
			get	{return this.m_id;}
		}

		public BS2NetDeviceType Type 
		{
			get	{return this.m_type;}
		}

		public BS2NetConnectionMode ConnectionMode 
		{
			get	{return this.m_connectionMode;}
		}

		/// <summary>
		/// The number as read from the block; turning it into dotted form is left to callers.
		/// </summary>
		public uint IPv4Address 
		{
			get	{return this.m_ipv4Address;}
		}

		public ushort Port 
		{
			get	{return this.m_port;}
		}

		public uint MaxNumOfUser 
		{
			get	{return this.m_maxNumOfUser;}
		}

		public bool UserNameSupported 
		{
			// Marks the bool return for one-byte marshaling; the same attribute is repeated on
			// every flag getter below.
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_userNameSupported;}
		}

		public bool UserPhotoSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_userPhotoSupported;}
		}

		public bool PinSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_pinSupported;}
		}

		public bool CardSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_cardSupported;}
		}

		public bool FingerSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_fingerSupported;}
		}

		public bool FaceSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_faceSupported;}
		}

		public bool WlanSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_wlanSupported;}
		}

		public bool TnaSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_tnaSupported;}
		}

		public bool TriggerActionSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_triggerActionSupported;}
		}

		public bool WiegandSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_wiegandSupported;}
		}

		public bool ImageLogSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_imageLogSupported;}
		}

		public bool DnsSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_dnsSupported;}
		}

		public bool JobCodeSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_jobCodeSupported;}
		}

		public bool WiegandMultiSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_wiegandMultiSupported;}
		}

		/// <summary>
		/// May hold a value with no named member, because the decoder does no range check.
		/// </summary>
		public BS2NetRS485Mode RS485Mode 
		{
			get	{return this.m_rs485Mode;}
		}

		public bool SslSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_sslSupported;}
		}

		public bool RootCertExist 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_rootCertExist;}
		}

		public bool DualIDSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_dualIDSupported;}
		}

		public bool UseAlphanumericId 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_useAlphanumericId;}
		}

		/// <summary>
		/// Kept separate from IPv4Address and filled from its own offset, 36.
		/// </summary>
		public uint ConnectedIP 
		{
			get	{return this.m_connectedIP;}
		}

		public bool PhraseSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_phraseSupported;}
		}

		public bool Card1xSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_card1xSupported;}
		}

		public bool SystemExtSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_systemExtSupported;}
		}

		public bool VoipSupported 
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return this.m_voipSupported;}
		}
    }
}
