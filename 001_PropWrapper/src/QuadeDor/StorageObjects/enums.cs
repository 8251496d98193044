/*
 * Declares enumerations for PIN entry modes, card types, card fields and their formats, masking,
 * access, card counts, and the internal FieldModes levels. Several members set explicit numbers so
 * that their numeric values stay fixed.
 */
using System;

namespace QuadeDor.StorageObjects
{
	public enum PINInputModes
	{
		Unlimited,
		/// <summary>
		/// The explicit 3 makes the next members count up from 4 to 9, so each LengthN has the
		/// numeric value N. Unlimited is 0 and Range stands apart at 100.
		/// </summary>
		Length3 = 3,
		Length4,
		Length5,
		Length6,
		Length7,
		Length8,
		Length9,
			
		Range = 100
	}

	public enum PINLeadingZerosModes
	{
		Ignore,
		Reqired,
		Auto
	}
		
	public enum IncrementModes : int
	{
		Both,
		Increment,
		Decrement
	}

	[Serializable]
	public enum CardFields : byte
	{
		Facility,
		Code
	}

	[Serializable]
	public enum CardTypes : byte
	{
		Undefined,
		Wiegand26,
		Wiegand32,
		Wiegand26CardOnly,
		Wiegand32CardOnly,
		TouchMemory,
		Hikvision = 127,
		/// <summary>
		/// Custom is 0xFF (255), the top of the byte range. The members from Undefined (0) to
		/// TouchMemory (5) count up automatically.
		/// </summary>
		Custom = 0xFF
	};

	[Serializable]
	public enum CardFieldModes : byte
	{
		String,
		Digital,
		HEX,
		FixedChar,
		FixedDigital,
		RegexPattern
	}

	public enum MaskModes : int
	{
		NoMask,
		MaskReading,
		MaskAlways
	}

	public enum AccessModes : int
	{
		Prohibition,
		Permission
	}

	[Serializable]
	public enum CardCounts : byte
	{
		Unlimited,
		/// <summary>
		/// One to Ten equal their counts (Ten is 10), and Deprecated takes 255, the largest byte
		/// value.
		/// </summary>
		One,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten,
			
		Deprecated = 0xFF
	}
}

namespace QuadeDor
{
	internal enum FieldModes
	{
		Hidden,
		Readonly,
		Full,
		Required
	}
}
