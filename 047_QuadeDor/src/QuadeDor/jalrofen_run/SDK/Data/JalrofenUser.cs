/*
 * Holds one user's access-control record: identity, security level, flags, password, access dates,
 * authentication type, cards, and fingerprint and face data. Every property carries
 * [JsonProperty], so Json.NET serializes these internal members; ComputeHash relies on this to
 * produce both the JSON text and an MD5 digest of it. ToString gives a compact one-line form for
 * logs, with cards formatted by cardsToString.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;

namespace QuadeDor.jalrofen_run.SDK.Data
{
    class JalrofenUser
    {
        /// <summary>
        /// Nine levels from 1 (lowest) to 9 (highest); the constructor starts every user at
        /// SECURITY_LEVEL_NORMAL, which is 5.
        /// </summary>
        internal const int SECURITY_LEVEL_LOWEST = 1;
        internal const int SECURITY_LEVEL_LOWER = 2;
        internal const int SECURITY_LEVEL_LOW = 3;
        internal const int SECURITY_LEVEL_BELOW_NORMAL = 4;
        internal const int SECURITY_LEVEL_NORMAL = 5;
        internal const int SECURITY_LEVEL_ABOVE_NORMAL = 6;
        internal const int SECURITY_LEVEL_HIGH = 7;
        internal const int SECURITY_LEVEL_HIGHER = 8;
        internal const int SECURITY_LEVEL_HIGHEST = 9;

        [JsonProperty]
        internal int UserId { get; set; }

        [JsonProperty]
        internal string UniqueID { get; set; }

        [JsonProperty]
        internal string UserName { get; set; }

        [JsonProperty]
        internal string AccessGroup { get; set; }

        [JsonProperty]
        internal int SecurityLevel { get; set; }

        [JsonProperty]
        internal bool IsCheckSimilarFinger { get; set; }

        [JsonProperty]
        internal bool IsAdmin { get; set; }

        [JsonProperty]
        internal bool IsVisitor { get; set; }

        [JsonProperty]
        internal bool IsIdentify { get; set; }

        [JsonProperty]
        internal bool IsIdentifyFace { get; set; }

        [JsonProperty]
        internal string Password { get; set; }

        [JsonProperty]
        internal bool IsBlackList { get; set; }

        /// <summary>
        /// The private setter still lets Json.NET assign the value during deserialization, because
        /// the property is marked [JsonProperty].
        /// </summary>
        [JsonProperty]
        internal JalrofenAccessDate AccessDate { get; private set; }

        [JsonProperty]
        internal JalrofenAuthType AuthType { get; set; }

        [JsonProperty]
        internal List<JalrofenCard> Cards { get; private set; }

        [JsonProperty]
        internal string FIR { get; set; }

        /// <summary>
        /// Json.NET writes a byte array as a base64 string, so face data goes into the JSON and
        /// therefore into the hash.
        /// </summary>
        [JsonProperty]
        internal byte[] FaceData { get; set; }

        /// <summary>
        /// Every string starts empty rather than null, and FaceData starts as a zero-length array,
        /// so ToString and serialization can run on a new user. IsVisitor is not assigned and keeps
        /// the bool default, false.
        /// </summary>
        public JalrofenUser()
        {
            UserId = 0;
            UniqueID = string.Empty;
            UserName = string.Empty;
            AccessGroup = string.Empty;
            SecurityLevel = SECURITY_LEVEL_NORMAL;
            IsCheckSimilarFinger = false;
            IsAdmin = false;
            IsIdentify = false;
            IsIdentifyFace = false;
            Password = string.Empty;
            IsBlackList = false;
            AccessDate = new JalrofenAccessDate();
            AuthType = JalrofenAuthType.Create(0);
            Cards = new List<JalrofenCard>();
            FIR = string.Empty;
            FaceData = new byte[0];
        }

        /// <summary>
        /// Leaves out IsVisitor, AccessDate, FIR and FaceData; cards appear under the label RFIDs.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("{");
            stringBuilder.AppendFormat("UserId:{0} ", UserId);
            stringBuilder.AppendFormat("UniqueID:\"{0}\" ", UniqueID);
            stringBuilder.AppendFormat("UserName:\"{0}\" ", UserName);
            stringBuilder.AppendFormat("AccessGroup:\"{0}\" ", AccessGroup);
            stringBuilder.AppendFormat("SecurityLevel:{0} ", SecurityLevel);
            stringBuilder.AppendFormat("IsCheckSimilarFinger:{0} ", IsCheckSimilarFinger);
            stringBuilder.AppendFormat("IsAdmin:{0} ", IsAdmin);
            stringBuilder.AppendFormat("IsIdentify:{0} ", IsIdentify);
            stringBuilder.AppendFormat("IsIdentifyFace:{0} ", IsIdentifyFace);
            stringBuilder.AppendFormat("Password:\"{0}\" ", Password);
            stringBuilder.AppendFormat("IsBlackList:{0} ", IsBlackList);
            stringBuilder.AppendFormat("AuthType:{0} ", AuthType);
            stringBuilder.AppendFormat("RFIDs:{0}", cardsToString());
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Quotes each card and follows it with a space, then removes the last space when there is
        /// at least one card: two cards give ["a" "b"] and none gives [].
        /// </summary>
        private string cardsToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            foreach (JalrofenCard card in Cards)
            {
                stringBuilder.AppendFormat("\"{0}\" ", card);
            }
            if (Cards.Count > 0)
            {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            }
            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Serializes this user with default Json.NET settings, returns that exact text through
        /// data, and hashes its UTF-8 bytes with MD5. The result is 32 lowercase hex characters,
        /// two per digest byte, so any change to a serialized property changes the hash.
        /// </summary>
        internal string ComputeHash(out string data)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                using (MD5 mD = MD5.Create())
                {
                    JsonSerializer.Create().Serialize(stringWriter, this);
                    data = stringWriter.ToString();
                    byte[] bytes = Encoding.UTF8.GetBytes(data);
                    mD.TransformFinalBlock(bytes, 0, bytes.Length);
                    return string.Join(string.Empty, mD.Hash.Select((byte b) => b.ToString("x2")));
                }
            }
        }
    }
}
