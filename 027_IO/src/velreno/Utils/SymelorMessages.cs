/*
 * JSON shapes of push notifications. SymelorMessage holds the envelope fields shared by all
 * messages, and the two subclasses add a Values payload: either a catalogue change
 * (SymelorChangeValue) or an access event (AccessValue). Fields are bound by name through
 * JsonProperty.
 */
using System;
using Newtonsoft.Json;

namespace velreno
{
    namespace Utils
    {
        /// <summary>
        /// Представляет объект хранения полей в архиве событий СКО
        /// </summary>
        internal sealed class SymelorChangeValue
        {
            #region properties
            [JsonProperty]
            internal readonly string Action;
            [JsonProperty]
            internal readonly string AssignedEntityType;
            [JsonProperty]
            internal readonly Guid? AssignedUid;
            [JsonProperty]
            internal readonly string EntityType;
            [JsonProperty]
            internal readonly Guid UID;
            [JsonProperty]
            internal readonly string Version;
            #endregion properties            
        }
        /// <summary>
        /// Payload of an access event: time, person, numeric event type and the name of the
        /// registration unit involved.
        /// </summary>
        internal sealed class AccessValue
        {
            [JsonProperty]
            internal readonly string Action;
			[JsonProperty]
            internal string EntityType;
			[JsonProperty]
            internal DateTime AccessDateTime;
			[JsonProperty]
            internal string PersonId;
			[JsonProperty]
            internal uint EventType;
			[JsonProperty]
            internal string RegistrationUnitName;
            [JsonProperty]
            internal readonly string Version;

        }
        /// <summary>
        /// Представляет класс записи событий (Сообщений) из КСО
        /// </summary>
        internal class SymelorMessage
        {
            #region properties
            [JsonProperty]
            internal readonly DateTime Created;
            [JsonProperty]
            internal readonly ulong DeliveryTag;
            [JsonProperty]
            internal readonly Guid EventId;
            [JsonProperty]
            internal readonly DateTime ExpireDateTime;
            [JsonProperty]
            internal readonly string TypeName;
            [JsonProperty]
            internal readonly string RoutingKey;
            #endregion properties

            /// <summary>
            /// Serializes the runtime object, so the text of a derived message also includes its
            /// Values payload.
            /// </summary>
            public override string ToString() => JsonConvert.SerializeObject(this);
        }
        internal sealed class SymelorChangesMessage : SymelorMessage
        {
            [JsonProperty]
            internal readonly SymelorChangeValue Values;
        }
        internal sealed class SymelorAccessMessage : SymelorMessage
        {
            [JsonProperty]
            internal readonly AccessValue Values;
        }
    }
}
