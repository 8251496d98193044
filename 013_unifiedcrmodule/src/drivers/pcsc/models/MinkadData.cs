using System;

namespace unifiedcr.module.drivers.pcsc.models;

/// <summary>
/// Holds the four person files read in order 1 to 4.
/// </summary>
public record struct MykadData(JPN_1_1 PersonData,
                                               JPN_1_2 VisualData,
                                               JPN_1_3 BiometricData,
                                               JPN_1_4 LocationData);

/// <summary>
/// Fields mapped from person file 1, 459 bytes after status bytes are removed.
/// </summary>
public record struct JPN_1_1(
  string OrgName,
  string GmpcName1,
  string GmpcName2,
  string GmpcName3,
  string KptName1,
  string KptName2,
  string IdNum,
  bool Gender,
  string OldIdNum,
  DateTime BirthDate,
  string BirthPlace,
  DateTime DateIssued,
  string Citizenship,
  string Race,
  string Religion,
  string OtherId,
  DateTime GreenCardExpiry,
  string GreenCardNationality
);

/// <summary>
/// Photo taken from person file 2, 4011 bytes.
/// </summary>
public record struct JPN_1_2(
    string Photo
);

/// <summary>
/// Both thumbprints come from person file 3, 1227 bytes.
/// </summary>
public record struct JPN_1_3(
    string RightThumprint,
    string LeftThumprint
);
