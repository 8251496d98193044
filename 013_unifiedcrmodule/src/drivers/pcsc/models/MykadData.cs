/*
 * Groups the four mapped Person files read from one card, in file order 1 to 4.
 */
using System;

namespace unifiedcr.module.drivers.pcsc.models;

public record struct MykadData(JPN_1_1 PersonData,
                                               JPN_1_2 VisualData,
                                               JPN_1_3 BiometricData,
                                               JPN_1_4 LocationData);
