/*
 * Four byte-wide enums list authentication mode codes, one enum per first credential: face 11–15,
 * fingerprint 16–20, card 21–35 and ID 36–49. Because these ranges are disjoint, no two enums
 * share a real code. Each enum also reserves 0xFF (Undefined) and 0xFE (CannotUse) as sentinels.
 * The alias names after each list add no new codes; they only point at existing ones. Several
 * distinct aliases collapse onto one value, so turning a code back into a name is not one-to-one.
 */
namespace BS2NetEx
{
	/// <summary>
	/// Card-first codes sit between the fingerprint range (ends at 20) and the ID range (starts at
	/// 36).
	/// </summary>
	public enum BS2NetCardAuthMode : byte
	{
		Undefined = 0xFF, CannotUse = 0xFE,

		Card = 21,
		CardFace = 22,
		CardFingerprint = 23,
		CardPin = 24,

		CardFaceOrFingerprint = 25,
		CardFaceOrPin = 26,
		CardFingerprintOrPin = 27,

		CardFaceOrFingerprintOrPin = 28,

		CardFaceFingerprint = 29,
		CardFacePin = 30,
		CardFingerprintFace = 31,
		CardFingerprintPin = 32,

		CardFaceOrFingerprintPin = 33,
		CardFaceFingerprintOrPin = 34,
		CardFingerprintFaceOrPin = 35,
		// Names the driver (041) uses for the same codes.
		Default = Undefined, CustomMode = Undefined, FingerOnly = CannotUse, CardOnly = Card, CardOrFinger = Card, CardOrPin = Card,
		/// <summary>
		/// CardOnly, CardOrFinger, CardOrPin and CardOrFingerPlusPin all equal Card (21).
		/// Enum.ToString on 21 may therefore print any of these names, so compare numeric values,
		/// never names.
		/// </summary>
		CardOrFingerOrPin = Card, CardOrFingerPlusPin = Card, CardOrFingerThenPin = Card, CardPlusFinger = CardFingerprint, CardPlusPin = CardPin,
		CardThenPin = CardPin, CardPlusFingerOrPin = CardFingerprintOrPin, CardFingerOrPin = CardFingerprintOrPin,
		CardPlusFingerThenPin = CardFingerprintPin, CardFingerPlusPin = CardFingerprintPin, CardFingerThenPin = CardFingerprintPin,
	}

	public enum BS2NetFaceAuthMode : byte
	{
		Undefined = 0xFF, CannotUse = 0xFE,

		Face = 11,
		FaceFingerprint = 12,
		FacePin = 13,

		FaceFingerprintOrPin = 14,
		FaceFingerprintPin = 15,
		// Names the driver (041) uses for the same codes.
		Default = Undefined, CustomMode = Undefined, FaceOnly = Face, FaceOrCard = Face, FaceOrPin = Face, FacePlusPin = FacePin, FaceThenPin = FacePin,
	}

	public enum BS2NetFingerprintAuthMode : byte
	{
		Undefined = 0xFF, CannotUse = 0xFE,

		Fingerprint = 16,
		FingerprintFace = 17,
		FingerprintPin = 18,
		FingerprintFaceOrPin = 19,
		FingerprintFacePin = 20,
		// Names the driver (041) uses for the same codes.
		Default = Undefined, CustomMode = Undefined, FingerprintOnly = Fingerprint, FingerprintOrCard = Fingerprint, FingerprintOrPin = Fingerprint,
		FingerprintPlusPin = FingerprintPin, FingerprintThenPin = FingerprintPin,
	}

	public enum BS2NetIdAuthMode : byte
	{
		Undefined = 0xFF, CannotUse = 0xFE,
		IdFace = 36, IdFingerprint = 37, IdPin = 38, IdFaceOrFingerprint = 39, IdFaceOrPin = 40, IdFingerprintOrPin = 41,
		IdFaceOrFingerprintOrPin = 42,

		IdFaceFingerprint = 43, IdFacePin = 44, IdFingerprintFace = 45, IdFingerprintPin = 46,
		IdFaceOrFingerprintPin = 47, IdFaceFingerprintOrPin = 48, IdFingerprintFaceOrPin = 49,
		// Names the driver (041) uses for the same codes.
		Default = Undefined, CustomMode = Undefined, IdOnly = IdPin, IdPlusFinger = IdFingerprint, IdPlusFingerOrCard = IdFingerprint,
		/// <summary>
		/// IdOnly has no code of its own; it resolves to IdPin (38). FaceOrCard resolves to IdFace
		/// (36), unlike the FaceOrCard in BS2NetFaceAuthMode, which is Face (11).
		/// </summary>
		IdPlusFingerCardOrPin = IdFingerprintOrPin, IdPlusFingerThenCardOrPin = IdFingerprintPin, IdPlusFaceOrCard = IdFace, FaceOrCard = IdFace,
		IdPlusFaceCardOrPin = IdFaceOrPin, FaceCardOrPin = IdFaceOrPin, IdPlusFaceThenCardOrPin = IdFacePin, FaceThenCardOrPin = IdFacePin,
		IdPlusFaceOrFinger = IdFaceOrFingerprint, IdPlusFaceOrFingerOrCard = IdFaceOrFingerprint, IdPlusFaceOrFingerOrPin = IdFaceOrFingerprintOrPin,
	}
}
