using System;
using WellaTo.NativeComn;
using WellaTo.NativeDa;
using PropertyIDs = WellaTo.NativeDa.PropertyIDs;

namespace FenbeRen.Misc
{
	/// <summary>
	/// Synchoronous operations with a single item property
	/// </summary>
	public sealed class ItemProperty
	{
		// ReSharper disable InconsistentNaming
		public readonly PropertyIDs ID;
		public readonly Type ValueType;
		public readonly String ItemID;
		public readonly String Description;
		public readonly Object Value;
		public readonly Error Error;
		// ReSharper restore InconsistentNaming
		internal ItemProperty(OPCITEMPROPERTY prop)
		{
			ID = Utils.GetPropertyID(prop.dwPropertyID);
			ItemID = prop.szItemID ?? String.Empty;
			Description = prop.szDescription ?? String.Empty;
			Value = prop.vValue;
			Error = Utils.GetError(prop.hrErrorID);
			ValueType = Utils.GetType(prop.vtDataType);
		}
		/// <summary>
		/// Null strings become empty strings, so ItemID and Description are never null.
		/// </summary>
		internal ItemProperty(Int32 propID, String itemID, String description, Object value, Int32 errorId, Int16 dataType)
		{
			ID = Utils.GetPropertyID(propID);
			ItemID = itemID ?? String.Empty;
			Description = description ?? String.Empty;
			Value = value;
			Error = Utils.GetError(errorId);
			ValueType = Utils.GetType(dataType);
		}
	}
	// NOTE OPCITEMSTATE is simply a DA item value + timestamp, so do not duplicate
	/// <summary>
	/// A Quality and Limit (status) of reading. 
	/// Has nothing in common with EC_NAMST 
	/// </summary>
	public sealed class Status
	{
		private const Int16 QUALITY_MASK = 0xC0;
		private const Int16 STATUS_MASK = 0xFC;
		private const Int16 LIMIT_MASK = 0x03;
		// Left as it was
		private readonly Int32 _nativeStatus;
		public readonly Qualities Quality;
		public readonly Limits Limit;
		/// <summary>
		/// Splits the native quality word. A value not defined in the enum falls back to a fixed
		/// member instead of throwing.
		/// </summary>
		public Status(Int32 nativeStatus)
		{
			_nativeStatus = nativeStatus;
			// Quality
			{
				// Example: 0xC1 gives 0xC0 here and 1 as the limit below.
				var q = (Byte)(_nativeStatus & STATUS_MASK);
				// An undefined value falls back to 0xFC truncated to a byte.
				var definedQ = Enum.IsDefined(typeof(Qualities), q) ? (Int32)q : STATUS_MASK;
				Quality = (Qualities)(Byte)definedQ;
			}
			// Limit
			{
				// Only the low two bits count, so l is always 0 to 3.
				var l = (Byte)(_nativeStatus & LIMIT_MASK);
				var definedL = Enum.IsDefined(typeof(Limits), l) ? (Int32)l : (Int32)Limits.UNKNOWN;
				Limit = (Limits)(Byte)definedL;
			}
		}

		public override String ToString()
		{
			return String.Format(@"{0}, {1}", Quality, Limit);
		}
	}

	/// <summary>
	/// Result for a single reading operation
	/// </summary>
	public sealed class ReadResult
	{
		// ReSharper disable once NotAccessedField.Local
		public readonly Error Error;
		public readonly Object Value;
		internal ReadResult(Error error, Object value)
		{
			Error = error;
			Value = value;
		}
		/// <summary>
		/// Value is null when only an error is given.
		/// </summary>
		internal ReadResult(Error error) : this(error, null) { }

	}
}
