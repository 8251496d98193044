/*
 * Turns device event packets into typed event objects, and those objects into outgoing messages.
 * Parse reads the event type from bytes 20–21 of the packet's user data and picks a subclass
 * through getDevEvent. It then fills the ids, card, user, object name, extra code, direction and
 * time. Each subclass supplies its own action names and info text; SimpleEvent also updates a
 * caller-owned list of state flags through SetState. CreateMsg yields one Msg per action name,
 * each carrying the info text, user id, card fields, date and time. The property setters are
 * private and only Parse fills them, so an event must come from Parse before CreateMsg,
 * GetEventInfo or SetState is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ITV.Misc;
using SharpUtils;
using QuadeDor.norrinix_run.Properties;
using QuadeDor.BitUtils;

namespace QuadeDor.DeviceProtocol
{
    internal abstract class DevEventBase
    {
        internal string ObjName { get; private set; } // Ид. точки доступа или пользователя - простое событие
        internal IList<byte> RawCard { get; private set; } // "Сырые" данные карты
        internal EventType Type { get; private set; }

        internal CardInfo Card { get; private set; } // Данные карты (фасилити и код)

        internal int ExtCmnd { get; private set; } // Доп. данные, зависят от типа собятия. Код причины запрета, состояния устройства, способа оплаты.
        internal Direction Direction { get; private set; }

        internal DateTime DateTime { get; private set; }
        internal int ApId { get; private set; }
        internal int ObjId { get; private set; }

        /// <summary>
        /// Kept so subclasses can read raw bytes that Parse does not turn into properties:
        /// PassDenyEv reads bytes 38–39 and SimpleEvent reads byte 5.
        /// </summary>
        protected SphinxPacket Packet { get; private set; }

        internal User User { get; private set; }

        /// <summary>
        /// CreateMsg emits one message for every name yielded here, so a yielded empty string still
        /// produces a message with an empty action.
        /// </summary>
        internal abstract IEnumerable<string> GetEventAction();

        protected DevEventBase()
        {
            this.RawCard = new List<byte>();
        }

        /// <summary>
        /// An iterator, so nothing is built until the result is enumerated, and it is rebuilt on
        /// every enumeration. genOnAccessOnGrunted selects which directions get their access action
        /// rewritten into a pass action.
        /// </summary>
        internal IEnumerable<Msg> CreateMsg(TreeBase treeBase, bool useTabNum, AutoPass genOnAccessOnGrunted = AutoPass.Disable)
        {
            foreach (string act in this.GetEventAction())
            {
                Msg msg = new Msg(treeBase.CoreType, treeBase.CoreId, act);
                // A device action that is already ACCESS_OUT1 or ACCESS_IN is dropped when the
                // matching flag is set, so the pass message for that side comes only from the
                // rewrite of an access action below.
                if ((act == "ACCESS_OUT1" && genOnAccessOnGrunted.HasFlag(AutoPass.Out)) ||
                    (act == "ACCESS_IN" && genOnAccessOnGrunted.HasFlag(AutoPass.In)))
                {
                    continue;
                }
                if (genOnAccessOnGrunted != AutoPass.Disable) //генерируем сообщения о проходе
                {
                    // The rewrite needs both a matching direction and its flag. For example,
                    // Direction.In with only AutoPass.Out set keeps ALLOWED_ACCESS unchanged, and
                    // so does Direction.Unknown.
                    if (act == "ALLOWED_ACCESS" || act == "ACCESS_ADUNLOCK")
                    {
                        if (this.Direction == Direction.In && genOnAccessOnGrunted.HasFlag(AutoPass.In))
                        {
                            msg = new Msg(treeBase.CoreType, treeBase.CoreId, "ACCESS_IN");
                        }
                        else if (this.Direction == Direction.Out && genOnAccessOnGrunted.HasFlag(AutoPass.Out))
                        {
                            msg = new Msg(treeBase.CoreType, treeBase.CoreId, "ACCESS_OUT1");
                        }
                    }

                }
                // GetEventInfo is virtual, so param0 carries the subclass's text.
                msg.SetParam("param0", this.GetEventInfo());
                User user = this.User;
                if (user != null)
                {
                    msg.SetParam("param1", user.Id);
                }
                // Card parameters are added only when Parse decoded a card; CardInfo.None marks
                // the no-card case.
                if (this.Card != CardInfo.None)
                {
                    msg.SetParam("card", this.Card.Number);
                    if (useTabNum)
                    {
                        // Example: Facility 0x1234 and Number 0x5678 give facility 0x12, and
                        // tabnum "125678" from 0x120000 | 0x5678. facility_code is then 0x12 for
                        // w34 and the low byte 0x34 for every other card type.
                        int facility = (this.Card.Facility >> 8) & 0xff;
                        msg.SetParam("tabnum", string.Format("{0:X6}", ((ulong)(facility << 16) | this.Card.Number)));
                        msg.SetParam<int>("facility_code", (this.Card.Type != CardType.w34) ? (this.Card.Facility & 255) : (this.Card.Facility >> 8 & 255));
                    }
                    else
                    {
                        // Without tabnum the whole Facility value is sent.
                        msg.SetParam<int>("facility_code", this.Card.Facility);
                    }
                }
                msg.SetParam("date", this.DateTime.ToString("dd.MM.yy"));
                msg.SetParam("time", this.DateTime.ToString("HH:mm:ss"));
                yield return msg;
			}
		}
        /// <summary>
        /// Starts with the object name only when no user was resolved, then adds "(facility)
        /// number" when a card exists. For example, ObjName "Gate " with facility 12 and number 345
        /// gives "Gate (12) 345". The trailing space comes from getObjectName.
        /// </summary>
        internal virtual string GetEventInfo()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}", (this.User == null) ? this.ObjName : "");
            if (this.Card != CardInfo.None)
            {
                stringBuilder.AppendFormat("({0}) {1}", this.Card.Facility, this.Card.Number);
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Returns true only when the list of state flags was changed. The base class never changes
        /// it; SimpleEvent overrides this.
        /// </summary>
        internal virtual bool SetState(ref List<string> states)
        {
            return false;
        }

        internal static DevEventBase Parse(DbWorker db, SphinxPacket packet, bool needFullDecimalCardNumber)
        {
            // The type is a 16-bit value with byte 20 high and byte 21 low, so bytes 0x01, 0x02
            // give 0x0102.
            EventType eventType = (EventType)(ushort)((packet.UserData[20] << 8) + packet.UserData[21]);
            DevEventBase devEvent = DevEventBase.getDevEvent(eventType);
            devEvent.ApId = SphinxUtils.GetInt32(packet.UserData, 8);
            devEvent.ObjId = SphinxUtils.GetInt32(packet.UserData, 12);
            devEvent.Packet = packet;
            devEvent.Type = eventType;
            devEvent.Card = CardInfo.None;
            // Only these four pass-related types get a card and a database user. All other events
            // keep CardInfo.None and a null User.
            if (eventType == EventType.PassDetected ||
                eventType == EventType.PassDeny ||
                eventType == EventType.AccessGranted ||
                eventType == EventType.PassAborted)
            {
                devEvent.Card = DevEventBase.getCard(devEvent.Type, packet.UserData, needFullDecimalCardNumber);
                devEvent.User = db.GetUserBySphinxId(devEvent.ObjId);
            }
            // As a fallback, the shared user directory is searched for a card whose facility and
            // code strings equal the decoded values as decimal text. When full decimal numbers are
            // used, the facility is 0, so a stored facility must read "0" to match.
            if (devEvent.User == null && devEvent.Card != CardInfo.None)
            {
                devEvent.User = SharpUtils.SprParser.Get().IntellectUsers.Values.AsParallel<SharpUtils.User>()
                                .FirstOrDefault((User x) => x.Cards != null && x.Cards.Any((User.Card card) => card.Facility == devEvent.Card.Facility.ToString() && card.Code == devEvent.Card.Number.ToString()));
            }
            // An ObjId of 0 means there is no named object, and the name bytes are not read.
            devEvent.ObjName = ((devEvent.ObjId == 0) ? "" : DevEventBase.getObjectName(packet.UserData));
            // Both the extra code (byte 25) and the direction (byte 24) are guarded by the packet
            // length. Short packets get 0 and Direction.Unknown instead of an index error.
            devEvent.ExtCmnd = (packet.UserData.Count <= 25) ? 0 : packet.UserData[25];
            Direction direction;
            if (packet.UserData.Count <= 24)
            {
                direction = Direction.Unknown;
            }
            else
            {
                direction = (Direction)packet.UserData[24];
            }
            devEvent.Direction = direction;
            string eventInfo = devEvent.GetEventInfo();
            devEvent.DateTime = SphinxUtils.ParseDateTime(packet, 1, true);
            return devEvent;
        }

        /// <summary>
        /// Every type not listed here becomes a SimpleEvent. That includes PassAborted, which Parse
        /// still gives a card and user.
        /// </summary>
        private static DevEventBase getDevEvent(DeviceProtocol.EventType type)
        {
            switch (type)
            {
                case EventType.PassDetected:
                    return new AccessEv();
                case EventType.PassDeny:
                    return new PassDenyEv();
                case EventType.AccessGranted:
                    return new AccessGrantedEv();
                case EventType.DingoAnalysis:
                    return new AlcoEvent();
                case EventType.CarDetect:
                    return new CamEvents();
                default:
                    return new SimpleEvent();
            }
        }

        /// <summary>
        /// The layout shifts by one byte for AccessGranted and PassAborted: the card type is at
        /// byte 29 instead of 30, and the card bytes start right after it.
        /// </summary>
        private static CardInfo getCard(EventType type, IList<byte> data, bool needFullDecimalCardNumber)
        {
            bool flag = type == EventType.AccessGranted || type == EventType.PassAborted;
            CardInfo cardInfo = new CardInfo
            {
                Type = (CardType)data[flag?29:30]
            };

            int index = flag ? 30 : 31;

            switch (cardInfo.Type)
            {
                // Example with bytes 0x0A 0x01 0x02. In full decimal mode they form one number,
                // 655618. Otherwise they give facility 10 and number 258.
                case CardType.w26:
                    if (needFullDecimalCardNumber)
                    {
                        cardInfo.Facility = 0;
                        cardInfo.Number =(ulong)(((data[index] << 16) + (data[index + 1] << 8) + data[index + 2]));
                    }
                    else
                    {
                        cardInfo.Facility = data[index];
                        cardInfo.Number = (ulong)(((data[index + 1] << 8) + data[index + 2]));
                    }
                    break;
                // Four card bytes: in full decimal mode they form one 32-bit number; otherwise the
                // first two are the facility and the last two the number.
                case CardType.w34:
                    if (needFullDecimalCardNumber)
                    {
                        cardInfo.Facility = 0;
                        ulong num = 0uL;
                        for (int i = 0; i < 4; i++)
                        {
                            num = (num << 8) + data[index + i];
                        }
                        cardInfo.Number = num;
                    }
                    else
                    {
                        cardInfo.Facility = (data[index] << 8) + data[index+1];
                        cardInfo.Number = (ulong)(((data[index + 2] << 8) + data[index + 3]));
                    }
                    break;
                // Seven bytes always form a single number with facility 0, whatever
                // needFullDecimalCardNumber says. Other card types leave Facility and Number as
                // construction left them.
                case  CardType.w58:
                    cardInfo.Facility = 0;
                    ulong num2 = 0uL;
                    for (int j = 0; j <= 6; j++)
                    {
                        num2 = (num2 << 8) + data[index + j];
                    }
                    cardInfo.Number = num2;
                    break;
            }
            // A zero facility with a zero number is reported as CardInfo.None, so callers' no-card
            // checks also reject empty card fields.
            return (cardInfo.Facility == 0 && cardInfo.Number == 0uL) ? CardInfo.None : cardInfo;
        }

        /// <summary>
        /// The name starts 20 bytes past the integer read at offset 16. For example, a value of 10
        /// puts it at byte 30, and at least 31 bytes are needed. The name is read as UTF-8 up to
        /// the first zero byte or the end of the data. A name of "?" counts as no name. Any other
        /// name gets a trailing space so card text can follow it.
        /// </summary>
        protected static string getObjectName(IList<byte> data)
        {
            int num = ProtocolUtils.ToInt(data, 16, true) + 20;
            if (data.Count < num + 1)
            {
                return "";
            }
            string text = Encoding.UTF8.GetString((from s in data.Skip(num).TakeWhile((byte s) => s != 0)
                                                   select s).ToArray());
            if (text == "?")
            {
                return "";
            }
            return string.Format("{0} ", text);
        }
    }

    internal class PassDenyEv : DevEventBase
    {
        internal override IEnumerable<string> GetEventAction()
        {
            // Only code 17 has its own action; every other deny reason, including unknown codes,
            // becomes ACCESS_DENIED.
            if (this.ExtCmnd == 17)
            {
                yield return "REG_NOT_COMPLETED";
            }
            else
            {
                yield return "ACCESS_DENIED";
            }
        }

        /// <summary>
        /// Builds the text as a direction word, then ". reason" chosen by ExtCmnd, then ", base
        /// info" when no user is known. Codes not listed add no reason text.
        /// </summary>
        internal override string GetEventInfo()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (this.Direction)
            {
                case Direction.Unknown:
                    stringBuilder.Append(Resources.DirUnk);
                    break;
                case Direction.In:
                    stringBuilder.Append(Resources.DirEntry);
                    break;
                case Direction.Out:
                    stringBuilder.Append(Resources.DirExit);
                    break;
                case Direction.Undefined:
                    stringBuilder.Append(Resources.DirUndef);
                    break;
                default:
                    break;
            }
            int extCmnd = this.ExtCmnd;
            switch (extCmnd)
            {
                case 1:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedExpired);
                    break;
                case 2:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedSys);
                    break;
                case 3:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedUnk);
                    break;
                case 4:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedRule);
                    break;
                case 5:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedAp);
                    break;
                case 6:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedTz);
                    break;
                case 7:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedApb);
                    break;
                case 16:
                    // The value is read as decimal digits from nibbles: the low nibble of byte 38,
                    // then both nibbles of byte 39. For example, 0x01 and 0x25 give (100 + 20 + 5)
                    // / 100 = 1.25.
                    float num = (100 * (this.Packet.UserData[38] & 15) + 10 * (this.Packet.UserData[39] >> 4) + (this.Packet.UserData[39] & 15)) / 100f;
                    stringBuilder.AppendFormat(". {0}{1}", Resources.DeniedDingo, num);
                    break;
                case 17:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedRegNotCompleted);
                    break;
                case 20:
                    stringBuilder.AppendFormat(". {0}", Resources.DeniedTimeOut);
                    break;
                default:
                    break;
            }
            // When a user is known, the base text is left out entirely, so neither the object name
            // nor the card appears.
            if (this.User == null)
            {
                string eventInfo = base.GetEventInfo();
                if (!string.IsNullOrWhiteSpace(eventInfo))
                {
                    stringBuilder.AppendFormat(", {0}", eventInfo);
                }
            }
            return stringBuilder.ToString();
        }
    }

    internal class SimpleEvent : DevEventBase
    {
        /// <summary>
        /// Each type maps to exactly one action. Unlisted types, and DevAction bytes other than
        /// 1–3, yield an empty string, which still becomes a message in CreateMsg.
        /// </summary>
        internal override IEnumerable<string> GetEventAction()
        {
            switch (this.Type)
            {
                case EventType.FireUnlocking:
                    yield return "FIRE_BEGIN";
                    break;
                case EventType.FireUnlockEnd:
                    yield return "FIRE_END";
                    break;
                case EventType.BoxOpened:
                    yield return "BOX_OPENED";
                    break;
                case EventType.BoxClosed:
                    yield return "BOX_CLOSED";
                    break;
                case EventType.PassAborted:
                    yield return "PASS_ABORTED";
                    break;
                case EventType.DoorNotHeld:
                    yield return "DOOR_NOT_HELD";
                    break;
                case EventType.DoorHeld:
                    yield return "DOOR_HELD";
                    break;
                case EventType.ApOnlineStatus:
                    // Direction here comes from byte 24. Unknown means LINK_LOST, and a packet too
                    // short to hold that byte also ends up as LINK_LOST.
                    yield return ((this.Direction == Direction.Unknown) ? "LINK_LOST" : "LINK_SET");
                    break;
                case EventType.DevAction:
                    switch (this.Packet.UserData[5])
                    {
                        case 1:
                            yield return "CLOSING_GATE";
                            break;
                        case 2:
                            yield return "OPENING_GATE";
                            break;
                        case 3:
                            yield return "MOVING_GATE";
                            break;
                        default:
                            yield return "";
                            break;
                    }
                    break;
                case EventType.CustomStatus:
                    yield return ((this.ExtCmnd == 1) ? "POWER_ACCU" : "POWER_LINE");
                    break;
                default:
                    yield return "";
                    break;
            }
        }

        /// <summary>
        /// Only PassAborted gets a direction prefix, and then ", " separates it from the base text.
        /// Every other type returns the base text alone.
        /// </summary>
        internal override string GetEventInfo()
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (this.Type == EventType.PassAborted)
            {
                switch (this.Direction)
                {
                    case Direction.Unknown:
                        stringBuilder.Append(Resources.DirUnk);
                        break;
                    case Direction.In:
                        stringBuilder.Append(Resources.DirEntry);
                        break;
                    case Direction.Out:
                        stringBuilder.Append(Resources.DirExit);
                        break;
                    case Direction.Undefined:
                        stringBuilder.Append(Resources.DirUndef);
                        break;
                    default:
                        break;
                }
            }
            string eventInfo = base.GetEventInfo();
            if (!string.IsNullOrWhiteSpace(eventInfo))
            {
                stringBuilder.AppendFormat((this.Type == EventType.PassAborted) ? ", {0}" : "{0}", eventInfo);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// The list is owned by the caller and changed in place. Each case adds or removes one flag
        /// and returns true only on an actual change, so a repeated event returns false.
        /// FireUnlockEnd and BoxClosed fall to the default case and change nothing.
        /// </summary>
        internal override bool SetState(ref List<string> states)
        {
            switch (this.Type)
            {
                case EventType.FireUnlocking:
                    if (!states.Contains("FIRE"))
                    {
                        states.Add("FIRE");
                        return true;
                    }
                    return false;
                case EventType.BoxOpened:
                    if (!states.Contains("CRACKED"))
                    {
                        states.Add("CRACKED");
                        return true;
                    }
                    return false;
                case EventType.DoorHeld:
                    if (!states.Contains("HELD"))
                    {
                        states.Add("HELD");
                        return true;
                    }
                    return false;
                case EventType.DoorNotHeld:
                    if (states.Contains("HELD"))
                    {
                        states.Remove("HELD");
                        return true;
                    }
                    return false;
                case EventType.CustomStatus:
                    // Code 1 means on battery. Any other code clears POWER_ACCU; a repeated code 1
                    // while the flag is already set is no change.
                    if (this.ExtCmnd == 1 && !states.Contains("POWER_ACCU"))
                    {
                        states.Add("POWER_ACCU");
                        return true;
                    }
                    if (this.ExtCmnd != 1 && states.Contains("POWER_ACCU"))
                    {
                        states.Remove("POWER_ACCU");
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }
    }
}
