/*
 * Decodes a native BS2SimpleDeviceInfoEx block into a BS2Support value, read from its first 4
 * bytes as an int, plus 4 reserved bytes.
 */
using System;

namespace BS2Net
{
	public class BS2NetSimpleDeviceInfoEx
	{
		private BS2Support m_supported;

		private byte[] m_reserved;

        public BS2NetSimpleDeviceInfoEx()
        {
            m_reserved = new byte[4];
        }

		internal static unsafe void FromBS2SimpleDeviceInfoEx(BS2SimpleDeviceInfoEx* source, BS2NetSimpleDeviceInfoEx result)
		{	
			// Both arguments are checked before any memory is touched, unlike the other
			// converters.
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			// The cast keeps any combination of bits, including ones with no named member.
			result.m_supported = (BS2Support)(*(int*)source);	
			for (int id = 0 ; id < 4; id++)
			{
				result.m_reserved[id] = ((byte*)source)[id + 4];
			}
		}


		public BS2Support Supported 
		{
			get	{return this.m_supported;}
		}

		public byte[] Reserved 
		{
			get	{return this.m_reserved;}
		}
	}
}
