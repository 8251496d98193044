/*
 * Maps integer auth-mode codes 0 to 25 to fixed sets of Identifier values, each combined either
 * with AND (_and true) or with OR. Create looks a code up in the shared read-only table and
 * returns a shared Invalid instance for unknown codes. IsValid checks the same table, and
 * PersonOptions uses it to reset bad AuthMode values to 0. Callers then ask an instance whether an
 * identifier belongs to the mode (Any), comes first in it (IsFirst) or completes it (IsFinal).
 * Description gives a short text form built once in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace QuadeDor.jalrofen_run.SDK.Data
{
    internal class JalrofenAuthType
    {
        private static readonly JalrofenAuthType Invalid = new JalrofenAuthType(false, new Identifier[0]);

        /// <summary>
        /// Instances are shared by every caller and must stay unchanged, which is why all their
        /// fields are readonly. The order of identifiers matters for AND modes, because IsFirst and
        /// IsFinal check the first and last positions.
        /// </summary>
        private static readonly IReadOnlyDictionary<int, JalrofenAuthType> _sync = new Dictionary<int, JalrofenAuthType>
        {
            {0, new JalrofenAuthType(false, Identifier.FP)},
            {1, new JalrofenAuthType(false, Identifier.FPCard)},
            {2, new JalrofenAuthType(false, Identifier.Pass)},
            {3, new JalrofenAuthType(false, Identifier.Card)},
            {4, new JalrofenAuthType(false, Identifier.Card, Identifier.FP)},
            {5, new JalrofenAuthType(true, Identifier.Card, Identifier.FP)},
            {6, new JalrofenAuthType(false, Identifier.Card, Identifier.Pass)},
            {7, new JalrofenAuthType(true, Identifier.Card, Identifier.Pass)},
            {8, new JalrofenAuthType(false, Identifier.CardID, Identifier.FP)},
            {9, new JalrofenAuthType(false, Identifier.CardID, Identifier.Pass)},
            {10, new JalrofenAuthType(true, Identifier.Pass, Identifier.FP)},
            {11, new JalrofenAuthType(false, Identifier.Pass, Identifier.FP)},
            {12, new JalrofenAuthType(true, Identifier.Card, Identifier.Pass, Identifier.FP)},
            {13, new JalrofenAuthType(false, Identifier.Face)},
            {14, new JalrofenAuthType(false, Identifier.Face, Identifier.Pass)},
            {15, new JalrofenAuthType(false, Identifier.Card, Identifier.Face)},
            {16, new JalrofenAuthType(false, Identifier.FP, Identifier.Face)},
            {17, new JalrofenAuthType(false, Identifier.Card, Identifier.FP, Identifier.Face)},
            {18, new JalrofenAuthType(true, Identifier.Card, Identifier.Face)},
            {19, new JalrofenAuthType(true, Identifier.CardID, Identifier.Face)},
            {20, new JalrofenAuthType(true, Identifier.FP, Identifier.Face)},
            {21, new JalrofenAuthType(true, Identifier.Face, Identifier.Pass)},
            {22, new JalrofenAuthType(true, Identifier.Card, Identifier.FP, Identifier.Face)},
            {23, new JalrofenAuthType(true, Identifier.Card, Identifier.Face, Identifier.Pass)},
            {24, new JalrofenAuthType(true, Identifier.FP, Identifier.Face, Identifier.Pass)},
            {25, new JalrofenAuthType(true, Identifier.Card, Identifier.FP, Identifier.Face, Identifier.Pass)}
        };


        internal enum Identifier
        {
            CardID,
            Card,
            Pass,
            FP,
            FPCard,
            Face
        }

        /// <summary>
        /// JsonProperty lets Newtonsoft.Json serialize these private fields.
        /// </summary>
        [JsonProperty]
        private readonly bool _and;
        [JsonProperty]
        private readonly IReadOnlyList<Identifier> _identifiers;

        /// <summary>
        /// Joins identifier names with "+" for AND and "/" for OR; for example, code 12 gives
        /// "@[Card+Pass+FP]" and code 4 gives "@[Card/FP]".
        /// </summary>
        internal readonly string Description;

        internal static bool IsValid(int value)
        {
            return _sync.ContainsKey(value);
        }

        private JalrofenAuthType(bool and, params Identifier[] identifiers)
        {
            _and = and;
            // Duplicate identifiers are removed before the list is built.
            _identifiers = new HashSet<Identifier>(identifiers).ToList();
            Description = _identifiers.Count == 0 ? "@Unknown" : $"@[{string.Join(_and ? "+" : "/", _identifiers.Select(i => i.ToString()))}]";
        }

        internal bool IsFinal(Identifier identifier)
        {
            // In AND modes only the last identifier completes the mode, so mode 5 (Card, FP) is
            // final on FP but not on Card. In OR modes any listed identifier is final, so mode 4
            // is final on either Card or FP.
            return _and ? _identifiers.Count > 0 && _identifiers.Last() == identifier : _identifiers.Contains(identifier);
        }
        
        internal bool IsOr()
        {
            return !_and;
        }

        internal bool Any(Identifier identifier)
        {
            return _identifiers.Count > 0 && _identifiers.Contains(identifier);
        }

        /// <summary>
        /// Checks only position 0; for mode 14 (Face, Pass) this is true for Face and false for
        /// Pass.
        /// </summary>
        internal bool IsFirst(Identifier identifier)
        {
            return _identifiers.Count > 0 && _identifiers.First() == identifier;
        }

        /// <summary>
        /// Unknown codes return the shared Invalid instance rather than null, so callers can query
        /// the result without checking for null.
        /// </summary>
        internal static JalrofenAuthType Create(int digitValue)
        {
            JalrofenAuthType result;
            return _sync.TryGetValue(digitValue, out result) ? result : Invalid;
        }
    }
}
