/*
 * Records returned by JPNConverter. Dates that fail to parse hold DateTime.MinValue, and PHOTO and
 * both BIOMETRICS fields are Base64 text.
 */
using System;

namespace unifiedcr.module.drivers.pcsc.models;

public readonly record struct JPN_1_1(string ICNO_NEW, string ICNO_OLD, string NAME, string NATIONALITY, string RACE, string RELIGION,
    string DOB_REGISTERED, bool SEX, string DOB_ACTUAL, DateTime CARD_ISSUANCE_DATE, string ADDRESS_LINE_1, DateTime ICNO_EXPIRY,
    string CARD_ISSUANCE_SITE, string ADDRESS_LINE_2, string ADDRESS_LINE_3, string CITY,
    DateTime PASSPORT_OBTAIN_DATE, string PASSPORT_NO);

public readonly record struct JPN_1_2(string PHOTO);

public readonly record struct JPN_1_3(string BIOMETRICS1, string BIOMETRICS2);

/// <summary>
/// Unlike the three types above, this and the next two are not readonly, so their properties can be
/// reassigned after creation.
/// </summary>
public record struct JPN_1_4(string Address1, string Address2, string Address3, string Postcode, string City, string State);

public record struct JPN_1_5(string SocsoNum);

public record struct JPN_1_6(string Locality);
