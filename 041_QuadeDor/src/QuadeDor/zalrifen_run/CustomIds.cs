/*
 * Keeps a per-user list of cards built from custom identifiers. Initialize reads one settings
 * entry per identifier type from the registry, has the parser load identifiers of those types,
 * then converts each one into a card and groups the cards by user id. After that, the parser's
 * dynamic events add, remove or replace a user's card, and OnUserDynamic is raised for that user.
 * Lists are swapped for new ones rather than edited in place. Initialize must run before UserCards
 * is read.
 */
using Microsoft.Win32;
using QuadeDor.zalrifen_run.Utils;
using SharpUtils;
using static SharpUtils.User;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuadeDor.zalrifen_run
{
    internal class CustomIds
    {
        public static CustomIds Instance => _instance;
        /// <summary>
        /// Throws InvalidOperationException until Initialize has assigned the dictionary.
        /// </summary>
        internal ConcurrentDictionary<string, List<Card>> UserCards => _userCards ?? throw new InvalidOperationException(GetType().Name + " instance is not initialized.");

        /// <summary>
        /// Created eagerly; the private constructor leaves this as the only instance.
        /// </summary>
        private static CustomIds _instance = new CustomIds();
        /// <summary>
        /// Maps each registry subkey name, which is used as the identifier type, to its parsing
        /// settings; idToCard looks types up here.
        /// </summary>
        private Dictionary<string, CIdInfo> _typesInfo;
        private ConcurrentDictionary<string, List<Card>> _userCards;
        private SprParser _spr;

        internal event EventHandler<DynamicArgs<User>> OnUserDynamic;

        private CustomIds() { }

        /// <summary>
        /// The type settings are filled first because ParseCustomIdentifiers gets the type names
        /// from them, and idToCard needs them for every conversion.
        /// </summary>
        internal void Initialize(SprParser spr, ITV.Misc.Msg message)
        {
            _spr = spr;
            _typesInfo = new Dictionary<string, CIdInfo>();
            _spr.OnIdentifierDynamic += onIdentifierDynamic;
            // Uses the 32-bit registry view. CreateSubKey opens the key or creates it, so a
            // missing key gives zero types instead of an error.
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = baseKey.CreateSubKey($"{Suprema.Registry}\\CustomIdentifiers"))
            {
                foreach (var subKeyName in key.GetSubKeyNames() ?? new string[0])
                {
                    using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                    {
                        var cardField = (subKey.GetValue("card_field") as string ?? string.Empty).Trim();
                        var facilityField = (subKey.GetValue("facility_field") as string ?? string.Empty).Trim();
                        var cardFormatVal = (subKey.GetValue("card_format") as string ?? string.Empty).Trim();
                        var facilityFormatVal = (subKey.GetValue("facility_format") as string ?? string.Empty).Trim();
                        var cardTypeVal = (subKey.GetValue("suprema_card_type") as string ?? string.Empty).Trim();
                        // card_field is the only required value; a blank one aborts the whole
                        // Initialize.
                        if (string.IsNullOrWhiteSpace(cardField))
                        {
                            throw new InvalidOperationException("Invalid registry value for card_field");
                        }
                        // The card type is optional and is checked only when present.
                        if (!string.IsNullOrWhiteSpace(cardTypeVal) && !CardConverter.CheckCardType(cardTypeVal))
                        {
                            throw new InvalidOperationException("Invalid registry value for card_type");
                        }
                        // A format name is matched after ToUpper, so "hex" gives HEX; a blank or
                        // unknown name falls back to DEC.
                        if (string.IsNullOrWhiteSpace(cardFormatVal) || !Enum.TryParse(cardFormatVal.ToUpper(), out DataFormat cardFormat))
                        {
                            cardFormat = DataFormat.DEC;
                        }
                        // The facility format falls back to the card format, not to DEC.
                        if (string.IsNullOrWhiteSpace(facilityFormatVal) || !Enum.TryParse(facilityFormatVal.ToUpper(), out DataFormat facilityFormat))
                        {
                            facilityFormat = cardFormat;
                        }
                        _typesInfo[subKeyName] = new CIdInfo { CardField = cardField, FacilityField = facilityField, CardFormat = cardFormat, FacFormat = facilityFormat, CardType = cardTypeVal };
                    }
                }
            }
            // Only identifiers of the configured types are requested.
            _spr.ParseCustomIdentifiers(message, _typesInfo.Keys.ToArray());
            _userCards = new ConcurrentDictionary<string, List<Card>>();
            foreach (var id in _spr.CustomIdentifiers.Values)
            {
                addUserCard(id);
            }
        }

        /// <summary>
        /// Copy-on-write: a new list replaces the old one, so a list already taken from UserCards
        /// is never changed under its reader.
        /// </summary>
        private void addUserCard(CustomIdentifier newId)
        {
            Card newIdCard = idToCard(newId);
            if (newIdCard == null)
            {
                return;
            }
            List<Card> oldCards;
            if (_userCards.TryGetValue(newId.UserId, out oldCards))
            {
                var updCards = new List<Card>(oldCards.Count + 1);
                updCards.AddRange(oldCards);
                updCards.Add(newIdCard);
                _userCards[newId.UserId] = updCards;
            }
            else
            {
                _userCards[newId.UserId] = new List<Card> { newIdCard };
            }
        }

        /// <summary>
        /// An update is a delete followed by an add; if the old identifier yields no card, only the
        /// add has an effect.
        /// </summary>
        private void updateUserCard(CustomIdentifier oldId, CustomIdentifier newId)
        {
            deleteUserCard(oldId);
            addUserCard(newId);
        }

        private void deleteUserCard(CustomIdentifier oldId)
        {
            Card oldIdCard = idToCard(oldId);
            if (oldIdCard == null)
            {
                return;
            }
            List<Card> oldCards;
            if (_userCards.TryGetValue(oldId.UserId, out oldCards))
            {
                // Drops every stored card whose Code and Facility both match the old card, so
                // duplicates of it go together.
                var updatedCards = oldCards.Where(c => c.Code != oldIdCard.Code || c.Facility != oldIdCard.Facility).ToList();
                // A user whose last card is removed is taken out of the dictionary rather than
                // left with an empty list.
                if (updatedCards.Count > 0)
                {
                    _userCards[oldId.UserId] = updatedCards;
                }
                else
                {
                    List<Card> removed;
                    _userCards.TryRemove(oldId.UserId, out removed);
                }
            }
        }

        private void onIdentifierDynamic(object sender, DynamicArgs<CustomIdentifier> e)
        {
            // Whichever side is present gives the user id, so the user is found for adds, deletes
            // and updates alike.
            CustomIdentifier id = e.ObjNew ?? e.ObjOld;
            User user = _spr.IntellectUsers[(id.UserId)];
            if (e.ObjOld == null)
            {
                addUserCard(e.ObjNew);
            }
            else if (e.ObjNew == null)
            {
                deleteUserCard(e.ObjOld);
            }
            else
            {
                updateUserCard(e.ObjOld, e.ObjNew);
            }
            // The same user is passed as both old and new because only that user's cards changed.
            OnUserDynamic?.Invoke(this, new DynamicArgs<User>(user, user));
        }

        /// <summary>
        /// Throws on a null identifier or an unconfigured type; returns null when the card value or
        /// a required facility value doesn't parse.
        /// </summary>
        private Card idToCard(CustomIdentifier id)
        {
            if( id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }
            CIdInfo info;
            if (!_typesInfo.TryGetValue(id.Type, out info))
            {
                throw new InvalidOperationException($"CustomIdentifier type {id.Type} is not supported");
            }
            var resultType = info.CardType;
            string code = null;
            string facility = null;
            ulong valueNum;
            //card
            switch (info.CardFormat)
            {
                // With suprema_0, the low 16 bits become the code and the next 8 bits become the
                // type. For example, hex "1A2B3C" gives code 11068 (0x2B3C) and type 26 (0x1A).
                case DataFormat.HEX:
                    if (ulong.TryParse(id.ExtendedParams[info.CardField], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out valueNum))
                    {
                        if (info.CardType == "suprema_0")
                        {
                            code = $"{valueNum & 0xFFFFul}";
                            resultType = $"{(valueNum >> 16) & 0xFFul}";
                        }
                        else
                        {
                            code = $"{valueNum}";
                        }
                    }
                    break;
                // Text is taken verbatim with no parsing, so this branch always sets a code.
                case DataFormat.TXT:
                    code = id.ExtendedParams[info.CardField];
                    break;
                case DataFormat.DEC:
                default:
                    // Decimal works the same way: "1705020" is 0x1A043C, which gives code 1084 and
                    // type 26 under suprema_0.
                    if (ulong.TryParse(id.ExtendedParams[info.CardField], out valueNum))
                    {
                        if (info.CardType == "suprema_0")
                        {
                            code = $"{valueNum & 0xFFFFul}";
                            resultType = $"{(valueNum >> 16) & 0xFFul}";
                        }
                        else
                        {
                            code = $"{valueNum}";
                        }
                    }
                    break;
            }
            // A value that fails to parse yields a null card, which addUserCard does not store in
            // the user's list.
            if (code == null)
            {
                return null;
            }
            // A blank field or "-" means there is no facility column, so the type from the card
            // step is kept.
            if (!string.IsNullOrWhiteSpace(info.FacilityField) && info.FacilityField != "-")
            {
                //facility
                switch (info.FacFormat)
                {
                    case DataFormat.HEX:
                        // A parsed facility replaces any type set earlier, including the one split
                        // out under suprema_0; hex "FF" gives "255".
                        if (ulong.TryParse(id.ExtendedParams[info.FacilityField], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out valueNum))
                        {
                            resultType = $"{valueNum}";
                        }
                        else
                        {
                            return null;
                        }
                        break;
                    case DataFormat.TXT:
                        resultType = id.ExtendedParams[info.FacilityField];
                        // A text facility must be non-blank; otherwise no card is produced.
                        if (string.IsNullOrWhiteSpace(resultType))
                        {
                            return null;
                        }
                        break;
                    case DataFormat.DEC:
                    default:
                        if (ulong.TryParse(id.ExtendedParams[info.FacilityField], out valueNum))
                        {
                            resultType = $"{valueNum}";
                        }
                        else
                        {
                            return null;
                        }
                        break;
                }
            }
            // Falls back to "suprema_0" when neither the settings nor the facility supplied a
            // type.
            if (string.IsNullOrWhiteSpace(resultType))
            {
                resultType = "suprema_0";
            }
            return new Card(code, resultType);
        }

        /// <summary>
        /// Settings for one identifier type, read from its registry subkey.
        /// </summary>
        private class CIdInfo
        {
            internal string CardField { get; set; }
            internal string FacilityField { get; set; }
            internal DataFormat CardFormat { get; set; }
            internal DataFormat FacFormat { get; set; }
            internal string CardType { get; set; }
        }

        /// <summary>
        /// DEC starts at 1, so the default value 0 matches no name; the switches send it through
        /// their default branch as decimal.
        /// </summary>
        private enum DataFormat
        {
            DEC = 1,
            HEX,
            TXT,
        }
    }
}
