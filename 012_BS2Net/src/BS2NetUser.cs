/*
 * Converts a user's id, flag and credential counts between this class and a native BS2User block
 * at fixed offsets. The id takes 32 bytes at 0, the flag is at 33 and the counts are at 36 to 38.
 * Bytes 32, 34 and 35 are touched by neither direction.
 */
namespace BS2Net
{
	public class BS2NetUser
	{
		private string m_userId;

		private BS2NetUserFlag m_flag;

		private byte m_numCards;

		private byte m_numFingers;

		private byte m_numFaces;

		public BS2NetUser()
		{
			this.m_userId = string.Empty;
			this.m_flag = BS2NetUserFlag.None;
			this.m_numCards = 0;
			this.m_numFingers = 0;
			this.m_numFaces = 0;
		}

        internal static unsafe void FromBS2User(BS2User* source, BS2NetUser result)
		{
			BS2NetUtils.CharArrayToString((sbyte*)((long)(source)+0), 32, out result.m_userId);
			// Only the single byte at 33 is read and cast to the flag enum.
			result.m_flag = (BS2NetUserFlag)(((byte*)source)[33]);
			result.m_numCards = ((byte*)source)[36];
			result.m_numFingers = ((byte*)source)[37];
			result.m_numFaces = ((byte*)source)[38];
		}

		internal static unsafe void ToBS2User(BS2NetUser source, BS2User* result)
		{
			// The flag is stored through a BS2NetUserFlag pointer, so it writes as many bytes as
			// that enum's underlying type, starting at 33.
			BS2NetUtils.StringToCharArray(source.m_userId, (sbyte*)((long)(result) + 0), 32);
			*((BS2NetUserFlag*)((long)(result) + 33)) = source.m_flag;
			((byte*)result)[36] = source.m_numCards;
			((byte*)result)[37] = source.m_numFingers;
			((byte*)result)[38] = source.m_numFaces;
		}


		public string UserId 
		{
			get	{return this.m_userId;}
            set { this.m_userId = value; }
		}

		public BS2NetUserFlag Flag 
		{
			get	{return this.m_flag;}
            set { this.m_flag = value; }
		}

		public byte NumCards 
		{
			get	{return this.m_numCards;}
            set { this.m_numCards = value; }
		}

		public byte NumFingers 
		{
			get	{return this.m_numFingers;}
            set { this.m_numFingers = value; }
		}

		public byte NumFaces 
		{
			get	{return this.m_numFaces;}
            set { this.m_numFaces = value; }
		}
	}
}
