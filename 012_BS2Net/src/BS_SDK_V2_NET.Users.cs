/*
 * Copies user records field by field between managed wrapper classes and unmanaged SDK structs,
 * through unsafe pointers. Each class pairs an internal From method, which fills an existing
 * managed object from a struct pointer, with a To method, which writes a managed object into a
 * struct the caller already holds. The two blob classes pass their nested parts (user header,
 * setting, photo, job, cards, fingerprints, faces) to those parts' own From/To methods. Card,
 * fingerprint and face arrays sit outside the blob. They are reached through pointers stored in
 * the struct, so the caller must own and size that memory before any To call.
 */
using System;


namespace BS2Net
{
	#region UserBlobEx

	/// <summary>
	/// Time window, per-credential authentication modes and security level for one user. A new
	/// instance holds TimeZero times, Undefined modes and the Default level.
	/// </summary>
	public class BS2NetUserSetting
	{
		private DateTime m_startTime;
		private DateTime m_endTime;
		private BS2NetUserFingerAuthMode m_fingerAuthMode;
		private BS2NetUserCardAuthMode m_cardAuthMode;
		private BS2NetUserIdAuthMode m_idAuthMode;
		private BS2NetUserSecurityLevel m_securityLevel;

		public BS2NetUserSetting()
		{
			m_startTime = BS2NetUtils.TimeZero;
			m_endTime = BS2NetUtils.TimeZero;
			m_fingerAuthMode = BS2NetUserFingerAuthMode.Undefined;
			m_cardAuthMode = BS2NetUserCardAuthMode.Undefined;
			m_idAuthMode = BS2NetUserIdAuthMode.Undefined;
			m_securityLevel = BS2NetUserSecurityLevel.Default;
		}

		/// <summary>
		/// Converts the two struct times with BS2DateTimeToDateTime and casts the raw mode bytes
		/// straight to the enums. A byte that matches no declared enum member is kept as that
		/// numeric value rather than rejected.
		/// </summary>
		internal static unsafe void FromBS2UserSetting(BS2UserSetting* source, BS2NetUserSetting result)
		{
			result.m_startTime = BS2NetUtils.BS2DateTimeToDateTime(source->startTime);
			result.m_endTime = BS2NetUtils.BS2DateTimeToDateTime(source->endTime);
			result.m_fingerAuthMode = (BS2NetUserFingerAuthMode)(source->fingerAuthMode);
			result.m_cardAuthMode = (BS2NetUserCardAuthMode)(source->cardAuthMode);
			result.m_idAuthMode = (BS2NetUserIdAuthMode)(source->idAuthMode);
			result.m_securityLevel = (BS2NetUserSecurityLevel)(source->securityLevel);
		}

		/// <summary>
		/// Mirror of FromBS2UserSetting: the times go through DateTimeToBS2DateTime and each enum
		/// is narrowed to a byte.
		/// </summary>
		internal static unsafe void ToBS2UserSetting(BS2NetUserSetting source, BS2UserSetting* result)
		{
			result->startTime = BS2NetUtils.DateTimeToBS2DateTime(source.m_startTime);
			result->endTime = BS2NetUtils.DateTimeToBS2DateTime(source.m_endTime);
			result->fingerAuthMode = (byte)(source.m_fingerAuthMode);
			result->cardAuthMode = (byte)(source.m_cardAuthMode);
			result->idAuthMode = (byte)(source.m_idAuthMode);
			result->securityLevel = (byte)(source.m_securityLevel);
		}

		/// <summary>
		/// Gets or sets the user's start time. default = BS2NetUtils.TimeZero
		/// </summary>
		public DateTime StartTime
		{
			get { return m_startTime; }
			set { m_startTime = value; }
		}

		/// <summary>
		/// Gets or sets the user's end time. default = BS2NetUtils.TimeZero
		/// </summary>
		public DateTime EndTime
		{
			get { return m_endTime; }
			set { m_endTime = value; }
		}

		/// <summary>
		/// Gets or sets the user's finger authentication mode. default = BS2NetUserFingerAuthMode.Undefined
		/// </summary>
		public BS2NetUserFingerAuthMode FingerAuthMode
		{
			get { return m_fingerAuthMode; }
			set { m_fingerAuthMode = value; }
		}

		/// <summary>
		/// Gets or sets the user's card authentication mode. default = BS2NetUserCardAuthMode.Undefined
		/// </summary>
		public BS2NetUserCardAuthMode CardAuthMode
		{
			get { return m_cardAuthMode; }
			set { m_cardAuthMode = value; }
		}

		/// <summary>
		/// Gets or sets the user's id authentication mode. default = BS2NetUserIdAuthMode.Undefined
		/// </summary>
		public BS2NetUserIdAuthMode IdAuthMode
		{
			get { return m_idAuthMode; }
			set { m_idAuthMode = value; }
		}

		/// <summary>
		/// Gets or sets the user's security level. default = BS2NetUserSecurityLevel.Default
		/// </summary>
		public BS2NetUserSecurityLevel SecurityLevel
		{
			get { return m_securityLevel; }
			set { m_securityLevel = value; }
		}
	}

	/// <summary>
	/// User photo as a declared size plus a fixed 16384-byte buffer. Size is stored separately and
	/// does not limit how many bytes are copied.
	/// </summary>
	public class BS2NetUserPhoto
	{
		private uint m_size;
		private BS2NetValueArray<byte> m_data;
		
		// Constructor
		public BS2NetUserPhoto()
		{
			m_size = 0;
			// The buffer length is fixed here, and both converters copy exactly Count bytes, so it
			// must match the struct's photo area.
			m_data = new BS2NetValueArray<byte>(16384);		
		}

		/// <summary>
		/// Reads the int size, then copies all Count bytes starting 4 bytes into the struct, right
		/// after the 4-byte size field, whatever Size says. A negative size becomes a large uint,
		/// for example -1 becomes 4294967295.
		/// </summary>
		internal static unsafe void FromBS2UserPhoto(BS2UserPhoto* source, BS2NetUserPhoto result)
		{
			result.m_size = (uint)source->size;
			for (int i = 0; i < result.m_data.Count; ++i)
			{
				result.m_data[i] = *((byte*)source + 4 + i);
			}
		}

		/// <summary>
		/// Writes Size as an int, then writes every buffer byte starting at byte offset 4 of the
		/// struct, the same layout FromBS2UserPhoto reads.
		/// </summary>
		internal static unsafe void ToBS2UserPhoto(BS2NetUserPhoto source, BS2UserPhoto* result)
		{
			result->size = (int)source.m_size;		
			for (int i = 0; i < source.m_data.Count; ++i)
			{
				*((byte*)result + 4 + i) = source.m_data[i];
			}
		}

		/// <summary>
		/// Gets or sets the the size of the user's photo.
		/// </summary>
		public uint Size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		/// <summary>
		/// Gets the data of user's photo.
		/// </summary>
		public BS2NetValueArray<byte> Data
		{
			get { return m_data; }
		}
	}

	/// <summary>
	/// Managed form of a full user blob: user header, setting, name, photo, 32-byte PIN, card,
	/// fingerprint and face lists, job, phrase and 16 access-group IDs. The getter-only members
	/// return the live objects the converters fill and read, so callers edit them in place.
	/// </summary>
	public class BS2NetUserBlobEx
	{
		private BS2NetUser m_user;
		private BS2NetUserSetting m_setting;
		private string m_userName;
		private BS2NetUserPhoto m_userPhoto;
		private BS2NetValueArray<byte> m_pin;
		private BS2NetList<BS2NetCSNCard> m_cardObjs;
		private BS2NetList<BS2NetFingerprint> m_fingerObjs;
		private BS2NetList<BS2NetFace> m_faceObjs;
		private BS2NetJob m_job;
		private string m_phrase;
		private BS2NetValueArray<uint> m_accessGroupId;
		

		// Constructor
		public BS2NetUserBlobEx()
		{
			m_user = new BS2NetUser();
			m_setting = new BS2NetUserSetting();
			m_userName = String.Empty;
			m_userPhoto = new BS2NetUserPhoto();
			m_pin = new BS2NetValueArray<byte>(32);		
			m_cardObjs = new BS2NetList<BS2NetCSNCard>();
			m_fingerObjs = new BS2NetList<BS2NetFingerprint>();
			m_faceObjs = new BS2NetList<BS2NetFace>();
			m_job = new BS2NetJob();
			m_phrase = String.Empty;
			m_accessGroupId = new BS2NetValueArray<uint>(16);		
		}

		/// <summary>
		/// Fills result in this order: header, setting, name, photo, PIN, cards, fingerprints,
		/// faces, job, phrase, access groups. Each list is appended to with Add and never cleared,
		/// so passing a result that already holds entries leaves the old entries in front of the
		/// new ones.
		/// </summary>
		internal static unsafe void FromBS2UserBlobEx(BS2UserBlobEx* source, BS2NetUserBlobEx result)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			// The blob pointer is reinterpreted as a BS2User pointer, so the blob struct must
			// begin with the BS2User layout for the header to be read correctly.
			BS2NetUser.FromBS2User((BS2User*)source, result.m_user);
			BS2NetUserSetting.FromBS2UserSetting(&source->setting, result.m_setting);

			// The name occupies a 192-byte field in the struct.
			BS2NetUtils.CharArrayToString(source->name, 192, out result.m_userName);

			BS2NetUserPhoto.FromBS2UserPhoto(&source->photo, result.m_userPhoto);

			// pin
			for (int i = 0; i < result.m_pin.Count; ++i)
			{
				result.m_pin[i] = source->pin[i];
			}

			// numCard decides how many cards are read from the cardObjs array. A count of zero
			// adds nothing, and the cardObjs pointer is then never dereferenced.
			for (byte i = 0; i < source->numCard; ++i)		
			{
				BS2NetCSNCard v = new BS2NetCSNCard();
				// The address is offset as a 64-bit number; e.g. the third card is at cardObjs + 2 *
				// sizeof(BS2CSNCard).
				BS2NetCSNCard.FromBS2CSNCard((BS2CSNCard*)((long)source->cardObjs + (i * sizeof(BS2CSNCard))), v);
				result.m_cardObjs.Add(v);
			}

			for (byte i = 0; i < source->numFingerprint; ++i)
			{
				BS2NetFingerprint v = new BS2NetFingerprint();
				BS2NetFingerprint.FromBS2Fingerprint((BS2Fingerprint*)((long)source->fingerObjs + (i * sizeof(BS2Fingerprint))), v);
				result.m_fingerObjs.Add(v);
			}

			for (byte i = 0; i < source->numFace; ++i)
			{
				BS2NetFace v = new BS2NetFace();
				BS2NetFace.FromBS2Face((BS2Face*)((long)source->faceObjs + (i * sizeof(BS2Face))), v);
				result.m_faceObjs.Add(v);
			}
				
			BS2NetJob.FromBS2Job(&source->job, result.m_job);

			// The phrase occupies a 128-byte field.
			BS2NetUtils.CharArrayToString(source->phrase, 128, out result.m_phrase);

			for (int i = 0; i < result.m_accessGroupId.Count; ++i)
			{
				result.m_accessGroupId[i] = (uint)source->accessGroupId[i];
			}
		}

		/// <summary>
		/// Writes every part into the struct result points to. The card, fingerprint and face
		/// entries go through the cardObjs, fingerObjs and faceObjs pointers already stored in
		/// result, so each must point to a buffer with room for its list's Count entries before
		/// this call.
		/// </summary>
		internal static unsafe void ToBS2UserBlobEx(BS2NetUserBlobEx source, BS2UserBlobEx* result)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			BS2NetUser.ToBS2User(source.m_user, (BS2User*)result);
			BS2NetUserSetting.ToBS2UserSetting(source.m_setting, &result->setting);

			// The name is written with the UTF-8 helper, while the phrase further down uses
			// StringToCharArray, so the two fields are not encoded by the same routine.
			BS2NetUtils.StringToUTF8CharArray(source.m_userName, result->name, 192);

			BS2NetUserPhoto.ToBS2UserPhoto(source.m_userPhoto, &result->photo);

			// pin
			for (int i = 0; i < source.m_pin.Count; ++i)
			{
				result->pin[i] = source.m_pin[i];
			}

			// Entry i is written at cardObjs + i * sizeof(BS2CSNCard); for example, with a 20-byte
			// struct the third card starts 40 bytes in. The loop index is a byte, so these loops
			// assume lists of at most 255 entries.
			for (byte i = 0; i < source.m_cardObjs.Count; ++i)
			{
				BS2NetCSNCard.ToBS2CSNCard(source.m_cardObjs[i], (BS2CSNCard*)((long)result->cardObjs + (i * sizeof(BS2CSNCard))));
			}

			for (byte i = 0; i < source.m_fingerObjs.Count; ++i)
			{
				BS2NetFingerprint.ToBS2Fingerprint(source.m_fingerObjs[i], (BS2Fingerprint*)((long)result->fingerObjs + (i * sizeof(BS2Fingerprint))));
			}

			for (byte i = 0; i < source.m_faceObjs.Count; ++i)
			{
				BS2NetFace.ToBS2Face(source.m_faceObjs[i], (BS2Face*)((long)result->faceObjs + (i * sizeof(BS2Face))));
			}

			BS2NetJob.ToBS2Job(source.m_job, &result->job);

			BS2NetUtils.StringToCharArray(source.m_phrase, result->phrase, 128);

			for (int i = 0; i < source.m_accessGroupId.Count; ++i)
			{
				result->accessGroupId[i] = (uint)source.m_accessGroupId[i];
			}
		}
		
		/// <summary>
		/// Gets information of user.
		/// </summary>
		public BS2NetUser User
		{
			get { return m_user; }
		}
		/// <summary>
		/// Returns the same BS2NetUserSetting object that ToBS2UserBlobEx reads, so changes made to
		/// it appear in the next conversion.
		/// </summary>
		public BS2NetUserSetting Setting
		{
			get { return m_setting; }
		}

		/// <summary>
		/// Gets or sets the user's name.
		/// </summary>
		public string UserName
		{
			get { return m_userName; }
			set { m_userName = value; }
		}

		/// <summary>
		/// Gets the user's photo.
		/// </summary>
		public BS2NetUserPhoto UserPhoto
		{
			get { return m_userPhoto; }
		}
		public BS2NetValueArray<byte> Pin
		{
			get { return m_pin; }
		}
		public BS2NetList<BS2NetCSNCard> CardObjs
		{
			get { return m_cardObjs; }
		}
		public BS2NetList<BS2NetFingerprint> FingerObjs
		{
			get { return m_fingerObjs; }
		}
		public BS2NetList<BS2NetFace> FaceObjs
		{
			get { return m_faceObjs; }
		}
		public BS2NetJob Job
		{
			get { return m_job; }
		}

		/// <summary>
		/// Gets or sets the user's phrase.
		/// </summary>
		public string Phrase
		{
			get { return m_phrase; }
			set { m_phrase = value; }
		}

		/// <summary>
		/// Gets ID list of user belonged to access group.
		/// </summary>
		public BS2NetValueArray<uint> AccessGroupId
		{
			get { return m_accessGroupId; }
		}
	}

	#endregion	// UserBlobEx

}


namespace BS2NetEx
{
	#region UserFaceExBlob

	/// <summary>
	/// Extended authentication modes (face, fingerprint, card, id), each one byte in the struct,
	/// plus 28 reserved bytes copied through unchanged.
	/// </summary>
	public class BS2NetUserSettingEx
	{
		private BS2NetFaceAuthMode m_faceAuthMode;
		private BS2NetFingerprintAuthMode m_fingerAuthMode;
		private BS2NetCardAuthMode m_cardAuthMode;
		private BS2NetIdAuthMode m_idAuthMode;
		private BS2Net.BS2NetValueArray<byte> m_reserved;

		// Constructor
		public BS2NetUserSettingEx()
		{
			m_faceAuthMode = BS2NetFaceAuthMode.Undefined;
			m_fingerAuthMode = BS2NetFingerprintAuthMode.Undefined;
			m_cardAuthMode = BS2NetCardAuthMode.Undefined;
			m_idAuthMode = BS2NetIdAuthMode.Undefined;
			// The length 28 fixes how many reserved bytes both converters copy.
			m_reserved = new BS2Net.BS2NetValueArray<byte>(28);		
		}

		internal static unsafe void FromBS2UserSettingEx(BS2UserSettingEx* source, BS2NetUserSettingEx result)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			
			result.m_faceAuthMode = (BS2NetFaceAuthMode)(source->faceAuthMode);
			result.m_fingerAuthMode = (BS2NetFingerprintAuthMode)(source->fingerAuthMode);
			result.m_cardAuthMode = (BS2NetCardAuthMode)(source->cardAuthMode);
			result.m_idAuthMode = (BS2NetIdAuthMode)(source->idAuthMode);

			// The reserved area is taken to start 4 bytes into the struct, right after the four
			// one-byte mode fields.
			for (int i = 0; i < result.m_reserved.Count; ++i)
			{
				result.m_reserved[i] = *((byte*)source + 4 + i);
			}
		}

		internal static unsafe void ToBS2UserSettingEx(BS2NetUserSettingEx source, BS2UserSettingEx* result)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			
			result->faceAuthMode = (byte)(source.m_faceAuthMode);
			result->fingerAuthMode = (byte)(source.m_fingerAuthMode);
			result->cardAuthMode = (byte)(source.m_cardAuthMode);
			result->idAuthMode = (byte)(source.m_idAuthMode);

			for (int i = 0; i < source.m_reserved.Count; ++i)
			{
				*((byte*)result + 4 + i) = source.m_reserved[i];
			}
		}

		/// <summary>
		/// Gets or sets the user's face authentication mode.
		/// </summary>
		public BS2NetFaceAuthMode FaceAuthMode
		{
			get { return m_faceAuthMode; }
			set { m_faceAuthMode = value; }
		}

		/// <summary>
		/// Gets or sets the user's finger authentication mode.
		/// </summary>
		public BS2NetFingerprintAuthMode FingerAuthMode
		{
			get { return m_fingerAuthMode; }
			set { m_fingerAuthMode = value; }
		}

		/// <summary>
		/// Gets or sets the user's card authentication mode.
		/// </summary>
		public BS2NetCardAuthMode CardAuthMode
		{
			get { return m_cardAuthMode; }
			set { m_cardAuthMode = value; }
		}

		/// <summary>
		/// Gets or sets the user's id authentication mode.
		/// </summary>
		public BS2NetIdAuthMode IdAuthMode
		{
			get { return m_idAuthMode; }
			set { m_idAuthMode = value; }
		}

		public BS2Net.BS2NetValueArray<byte> Reserved
		{
			get { return m_reserved; }
		}
	}
}


namespace BS2Net
{
	/// <summary>
	/// Same content as BS2NetUserBlobEx plus extended settings and a face-ex list. Here the photo
	/// and each object array are reached through pointer fields of the struct instead of being
	/// embedded in it.
	/// </summary>
	public class BS2NetUserFaceExBlob
	{
		private BS2NetUser m_user;
		private BS2Net.BS2NetUserSetting m_setting;
		private string m_userName;
		private BS2Net.BS2NetUserPhoto m_userPhoto;
		private BS2Net.BS2NetValueArray<byte> m_pin;
		private BS2NetList<BS2NetCSNCard> m_cardObjs;
		private BS2NetList<BS2NetFingerprint> m_fingerObjs;
		private BS2NetList<BS2NetFace> m_faceObjs;
		private BS2NetList<BS2NetFaceEx> m_faceExObjs;
		private BS2Net.BS2NetJob m_job;
		private string m_phrase;
		private BS2Net.BS2NetValueArray<uint> m_accessGroupId;
		private BS2NetEx.BS2NetUserSettingEx m_settingEx;

		// Constructor
		public BS2NetUserFaceExBlob()
		{
			m_user = new BS2NetUser();
			m_setting = new BS2Net.BS2NetUserSetting();
			m_userName = string.Empty;
			m_userPhoto = new BS2Net.BS2NetUserPhoto();
			m_pin = new BS2Net.BS2NetValueArray<byte>(32);		
			m_cardObjs = new BS2NetList<BS2NetCSNCard>();
			m_fingerObjs = new BS2NetList<BS2NetFingerprint>();
			m_faceObjs = new BS2NetList<BS2NetFace>();
			m_job = new BS2Net.BS2NetJob();
			m_phrase = string.Empty;
			m_accessGroupId = new BS2Net.BS2NetValueArray<uint>(16);	
			m_settingEx = new BS2NetEx.BS2NetUserSettingEx();
			m_faceExObjs = new BS2NetList<BS2NetFaceEx>();
		}

		internal static unsafe void FromBS2UserFaceExBlob(BS2UserFaceExBlob* source, BS2NetUserFaceExBlob result)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			BS2NetUser.FromBS2User((BS2User*)source, result.m_user);
			BS2NetUserSetting.FromBS2UserSetting(&source->setting, result.m_setting);

			BS2NetUtils.CharArrayToString(source->name, 192, out result.m_userName);
			
			// The photo field is cast rather than addressed with &, so the photo bytes are read
			// from separate memory that the field points to.
			BS2NetUserPhoto.FromBS2UserPhoto((BS2UserPhoto*)source->photo, result.m_userPhoto);

			for (var i = 0; i < result.m_pin.Count; ++i)
			{
				result.m_pin[i] = source->pin[i];
			}

			for (byte i = 0; i < source->numCard; ++i)		
			{
				BS2NetCSNCard v = new BS2NetCSNCard();
				BS2NetCSNCard.FromBS2CSNCard((BS2CSNCard*)((long)source->cardObjs + (i * sizeof(BS2CSNCard))), v);
				result.m_cardObjs.Add(v);
			}

			for (byte i = 0; i < source->numFingerprint; ++i)
			{
				BS2NetFingerprint v = new BS2NetFingerprint();
				BS2NetFingerprint.FromBS2Fingerprint((BS2Fingerprint*)((long)source->fingerObjs + (i * sizeof(BS2Fingerprint))), v);
				result.m_fingerObjs.Add(v);
			}

			for (byte i = 0; i < source->numFace; ++i)
			{
				BS2NetFace v = new BS2NetFace();
				BS2NetFace.FromBS2Face((BS2Face*)((long)source->faceObjs + (i * sizeof(BS2Face))), v);
				result.m_faceObjs.Add(v);
			}

			BS2NetJob.FromBS2Job(&(source->job), result.m_job);

			BS2NetUtils.CharArrayToString(source->phrase, 128, out result.m_phrase);

			for (var i = 0; i < result.m_accessGroupId.Count; ++i)
			{
				result.m_accessGroupId[i] = (uint)source->accessGroupId[i];
			}

			BS2NetEx.BS2NetUserSettingEx.FromBS2UserSettingEx(&(source->settingEx), result.m_settingEx);

			// The face-ex entries are counted with numFace, the same count used for faceObjs.
			// Reading therefore takes one BS2FaceEx per face entry from faceExObjs.
			for (byte i = 0; i < source->numFace; ++i)
			{
				BS2NetFaceEx v = new BS2NetFaceEx();
				BS2NetFaceEx.FromBS2FaceEx((BS2FaceEx*)(source->faceExObjs.ToInt64() + (i * sizeof(BS2FaceEx))), v);
				result.m_faceExObjs.Add(v);
			}
		}

		internal static unsafe void ToBS2UserFaceExBlob(BS2NetUserFaceExBlob source, BS2UserFaceExBlob* result)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			
			BS2NetUser.ToBS2User(source.m_user, (BS2User*)result);
			BS2NetUserSetting.ToBS2UserSetting(source.m_setting, &result->setting);

			BS2NetUtils.StringToUTF8CharArray(source.m_userName, result->name, 192);

			// The photo is written into the memory the result's photo field points to, so that
			// field must already reference a photo struct.
			BS2NetUserPhoto.ToBS2UserPhoto(source.m_userPhoto, (BS2UserPhoto*)result->photo);
			
			for (var i = 0; i < source.m_pin.Count; ++i)
			{
				result->pin[i] = source.m_pin[i];
			}

			for (byte i = 0; i < source.m_cardObjs.Count; ++i)
			{
				// Here cardObjs is turned into a number with ToInt64 before the offset is added,
				// and the caller must already have pointed it at a buffer of at least Count
				// BS2CSNCard entries.
				BS2NetCSNCard.ToBS2CSNCard(source.m_cardObjs[i], (BS2CSNCard*)(result->cardObjs.ToInt64() + (i * sizeof(BS2CSNCard))));
			}

			for (byte i = 0; i < source.m_fingerObjs.Count; ++i)
			{
				BS2NetFingerprint.ToBS2Fingerprint(source.m_fingerObjs[i], (BS2Fingerprint*)(result->fingerObjs.ToInt64() + (i * sizeof(BS2Fingerprint))));
			}

			for (byte i = 0; i < source.m_faceObjs.Count; ++i)
			{
				BS2NetFace.ToBS2Face(source.m_faceObjs[i], (BS2Face*)(result->faceObjs.ToInt64() + (i * sizeof(BS2Face))));
			}

			BS2NetJob.ToBS2Job(source.m_job, &(result->job));

			BS2NetUtils.StringToCharArray(source.m_phrase, result->phrase, 128);

			for (var i = 0; i < source.m_accessGroupId.Count; ++i)
			{
				result->accessGroupId[i] = (uint)source.m_accessGroupId[i];
			}

			BS2NetEx.BS2NetUserSettingEx.ToBS2UserSettingEx(source.m_settingEx, &(result->settingEx));

			// The number written comes from the face-ex list's own Count. On reading, that number
			// is taken from numFace, so a struct only round-trips as written when the two lists
			// have equal length.
			for (byte i = 0; i < source.m_faceExObjs.Count; ++i)
			{
				BS2NetFaceEx.ToBS2FaceEx(source.m_faceExObjs[i], (BS2FaceEx*)(result->faceExObjs.ToInt64() + (i * sizeof(BS2FaceEx))));
			}
		}
		
		/// <summary>
		/// Gets information of user.
		/// </summary>
		public BS2NetUser User
		{
			get { return m_user; }
		}

		public BS2Net.BS2NetUserSetting Setting
		{
			get { return m_setting; }
		}

		/// <summary>
		/// Gets or sets the user's name.
		/// </summary>
		public string UserName
		{
			get { return m_userName; }
			set { m_userName = value; }
		}

		/// <summary>
		/// Gets the user's photo.
		/// </summary>
		public BS2Net.BS2NetUserPhoto UserPhoto
		{
			get { return m_userPhoto; }
		}

		public BS2Net.BS2NetValueArray<byte> Pin
		{
			get { return m_pin; }
		}

		public BS2NetList<BS2NetCSNCard> CardObjs
		{
			get { return m_cardObjs; }
		}

		public BS2NetList<BS2NetFingerprint> FingerObjs
		{
			get { return m_fingerObjs; }
		}

		public BS2NetList<BS2NetFace> FaceObjs
		{
			get { return m_faceObjs; }
		}

		public BS2NetJob Job
		{
			get { return m_job; }
		}

		/// <summary>
		/// Gets or sets the phrase.
		/// </summary>
		public string Phrase
		{
			get { return m_phrase; }
			set { m_phrase = value; }
		}

		/// <summary>
		/// Gets ID list of user belonged to access group.
		/// </summary>
		public BS2Net.BS2NetValueArray<uint> AccessGroupId
		{
			get { return m_accessGroupId; }
		}

		/// <summary>
		/// Gets the extended authentication settings of user.
		/// </summary>
		public BS2NetEx.BS2NetUserSettingEx SettingEx
		{
			get { return m_settingEx; }
		}

		/// <summary>
		/// Each entry read by FromBS2UserFaceExBlob lines up by index with FaceObjs, because both
		/// lists are filled using numFace.
		/// </summary>
		public BS2NetList<BS2NetFaceEx> FaceExObjs
		{
			get { return m_faceExObjs; }
		}

	}

	#endregion	// UserFaceExBlob
}
