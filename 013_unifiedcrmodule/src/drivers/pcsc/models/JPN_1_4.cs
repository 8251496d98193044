/*
 * Holds the address and status fields mapped from the fourth Person file of the card.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Reflection.Metadata;

namespace unifiedcr.module.drivers.pcsc.models;

/// <summary>
/// Immutable value type whose equality compares every field.
/// </summary>
public readonly record struct JPN_1_4(
       bool MarriageStatus,
       bool DobConfidential,
       DateTime DateIssued,
       string Birthplace,
       string AddressCode,
       string Address1,
       string Address2,
       string Address3,
       string PostcodeCity,
       string State,
       string Country
    );
