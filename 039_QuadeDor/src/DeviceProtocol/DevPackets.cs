/*
 * Builds byte payloads for database requests sent with command 133. PktDb keeps the payload in
 * _data, subclasses fill it in their constructors, and Serialize hands back that same sequence.
 * Every helper starts the payload with ReqType and then the ids it needs. getUserData adds the
 * user's name and one or more card blocks with expiry, built by fillCards. getRuleModifyData adds
 * time intervals for one day, getBindData two ids, and removeObj one id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using QuadeDor.BitUtils;
using SharpUtils;
using SharpUtils.Utils;

namespace QuadeDor.DeviceProtocol
{
    internal abstract class PktDb : ISphinxRequestData, ISerializable<IEnumerable<byte>>, IPacketType
    {
        internal const byte CMND = 133;
        private const string FULL_ACCESS = "ITVFullAccess";

        protected IEnumerable<byte> _data;
        internal const int PWRDX_MAIN_RULE   = 15;
        internal const int PWRDX_HOLIDAY     = 14;
        internal const int PWRDX_MODE        = 13;
        internal const int PWRDX_DECREE      = 12;
        internal const int RULE_MODIFY       = 10; // Правило (создание/изменение)

        public byte Command { get { return PktDb.CMND; } }
        /// <summary>
        /// Counts the bytes of _data, or gives 0 before a subclass has set it. Count() walks the
        /// sequence each time.
        /// </summary>
        public int Lenght { get { return (_data == null) ? 0 : _data.Count(); } }
        public PacketType Type { get { return PacketType.Request; } }

        public int ReqType { get; protected set; }

        internal  PktDb(int reqType)
        {
            ReqType = reqType;
        }

        public IEnumerable<byte> Serialize()
        {
            return _data;
        }

        /// <summary>
        /// Layout: ReqType, then castleId, or parentId when castleId is 0, then the zero-terminated
        /// UTF-8 text "ITV{id}|{name} {surname}", then the first card block. Only when there are
        /// extra cards does a count follow, with one block per extra card. A user with a single
        /// card therefore has no count field. Throws UserException when no card passes validate.
        /// </summary>
        protected IEnumerable<byte> getUserData(User user, byte wiegandTypeByte, bool includeDay, int parentId, int castleId = 0)
        {
            List<byte> list = new List<byte>();
            list.AddRange(ProtocolUtils.ToByteArray(ReqType, true));
            if (castleId == 0)
            {
                list.AddRange(ProtocolUtils.ToByteArray(parentId, true));
            }
            else
            {
                list.AddRange(ProtocolUtils.ToByteArray(castleId, true));
            }
            list.AddRange(Encoding.UTF8.GetBytes(string.Format("ITV{0}|{1} {2}\0", user.Id, user.Name, user.ExtendedParams["surname"])));

            // The caller's Wiegand byte is the default, with 0x39 replaced by 0x38. The user's
            // norrinix_wtype overrides it: W26 gives 24, W34 gives 32, and W58 or W58DEC give 56.
            // Common or any other value keeps the default.
            byte wType = (wiegandTypeByte == 0x39) ? (byte)0x38 : wiegandTypeByte;
            switch (user.ExtendedParams["norrinix_wtype"])
            {
                case "W26":
                    wType = 24;
                    break;
                case "W34":
                    wType = 32;
                    break;
                case "W58":
                case "W58DEC":
                    wType = 56;
                    break;
                case "Common":
                default:
                    break;
            }
            // Lazy query, so the filter runs again on each use below. Validation is what keeps the
            // later ushort.Parse and ulong.Parse calls in fillCards from throwing.
            var cards = user.Cards.Where(x => validate(x));

            if (!cards.Any())
                 throw new UserException("Cards is empty", user.Id);

            var fc=fillCards(wType, cards.FirstOrDefault(), user.Expired, includeDay);
            list.AddRange(fc);

            List<User.Card> otherCards = cards.Skip(1).ToList();
            if (otherCards.Any())
            {
                list.AddRange(ProtocolUtils.ToByteArray(otherCards.Count, true));
                foreach (User.Card card in otherCards)
                {
                    IEnumerable<byte> collection = fillCards(wType, card, user.Expired, includeDay);
                    list.AddRange(collection);
                }
            }
            return list;
        }

        private bool validate(User.Card ucard)
        {
            ulong num;
            if (!ulong.TryParse(ucard.Code, out num))
                return false;
            ushort num2;
            if (!ushort.TryParse(ucard.Facility, out num2))
                return false;
            return true;
        }

        /// <summary>
        /// Each block is one type byte, card bytes padded to 8 bytes in total, and then 7 expiry
        /// bytes, so every block is 15 bytes long.
        /// </summary>
        private IEnumerable<byte> fillCards(byte wType, User.Card uCard, DateTime? expired, bool includeDay)
        {
            List<byte> list = new List<byte>();
            ushort num = ushort.Parse(uCard.Facility);
            ulong num2 = ulong.Parse(uCard.Code);
            list.Add(wType);
            switch (wType)
            {
                // Only the facility's low byte and the code's low 16 bits are sent. For example,
                // facility 300 becomes 44 and code 70000 becomes 4464.
                case 24:
                    list.Add((byte)(num & 255));
                    list.AddRange(ProtocolUtils.ToByteArray((ushort)(num2 & 65535), true));
                    break;
                case 32:
                    list.AddRange(ProtocolUtils.ToByteArray(num, true));
                    list.AddRange(ProtocolUtils.ToByteArray((ushort)(num2 & 65535), true));
                    break;
                // The facility is written as 0, 1 or 2 bytes depending on its size. The code
                // follows as reversed BitConverter bytes with leading zeros dropped. The result is
                // left-padded with zeros to 7 bytes and cut to its first 7. Example: facility 5
                // and code 1000 give 00 00 00 00 05 03 E8.
                default:
                    List<byte> list2 = new List<byte>();
                    if (num != 0)
                    {
                        if (num <= 255)
                        {
                            list2.Add((byte)(num & 255));
                        }
                        else
                        {
                            list2.AddRange(ProtocolUtils.ToByteArray(num, true));
                        }
                    }
                    ulong num3 = ulong.Parse(uCard.Code);
                    byte[] array = BitConverter.GetBytes(num3).Reverse<byte>().ToArray<byte>();
                    int num4 = Array.FindIndex(array, (byte b) => b != 0);
                    if (num4 < 0)
                    {
                        num4 = array.Length;
                    }
                    byte[] array2 = new byte[array.Length - num4];
                    Array.Copy(array, num4, array2, 0, array2.Length);
                    list2.AddRange(array2);
                    while (list2.Count < 7)
                    {
                        list2.Insert(0, 0);
                    }
                    list.AddRange(list2.Take(7));
                    break;
            }

            // Padding to 8 bytes keeps the expiry at the same offset in every block. The 24 and 32
            // types end short, at 4 and 5 bytes.
            if (list.Count < 8)
            {
                list.AddRange(Enumerable.Repeat((byte)0, 8 - list.Count));
            }
            // No expiry is written as seven zero bytes.
            if (expired == null)
            {
                list.AddRange(Enumerable.Repeat<byte>(0, 7));
            }
            else
            {
                // When includeDay is false, the stored expiry is one day later than the user's.
                // The year takes two bytes, followed by one byte each for month, day, hour, minute
                // and second.
                DateTime value2 = includeDay ? expired.Value : expired.Value.AddDays(1);
                list.AddRange(BitConverter.GetBytes((ushort)value2.Year).Reverse());
                list.AddRange(new byte[]
                {
                    (byte)value2.Month,
                    (byte)value2.Day,
                    (byte)value2.Hour,
                    (byte)value2.Minute,
                    (byte)value2.Second
                });
            }

            return list;
        }

        /// <summary>
        /// Layout: ReqType, castle id, day byte, 8 zero bytes, an entry count, then entries. Each
        /// entry is a direction byte (1 or 2) followed by begin and end minutes as 16-bit values.
        /// </summary>
        protected IEnumerable<byte> getRuleModifyData(int castleid, byte day, List<Timezone.Interval> intervals, bool bidirection)
        {
            List<byte> data = new List<byte>(ProtocolUtils.ToByteArray(ReqType, true));
            data.AddRange(ProtocolUtils.ToByteArray(castleid, true));
            data.Add(day);
            data.AddRange(new byte[8]);
            bool isEntry = true;
            // With no intervals, the whole day, minute 0 to 1439, is written once for each of the
            // two directions.
            if (intervals == null)
            {
                data.AddRange(ProtocolUtils.ToByteArray(2, true));
                for (byte i = 1; i <= 2; i++)
                {
                    data.Add(i);
                    data.AddRange(ProtocolUtils.ToByteArray((ushort)0, true));
                    data.AddRange(ProtocolUtils.ToByteArray((ushort)1439, true));
                }                
                return data;
            }
            // Bidirectional mode needs an even count of at least 2; otherwise it is turned off.
            // With it on, entries alternate directions 1 and 2. With it off, each interval is
            // written for both directions, so 3 intervals give a count of 6.
            if (intervals.Count < 2 || intervals.Count % 2 > 0)
            {
                bidirection = false;
            }
            data.AddRange(ProtocolUtils.ToByteArray(bidirection ? intervals.Count : intervals.Count * 2, true));
            intervals.ForEach(x =>
                                  {
                                      // A null interval writes fixed bytes in place of times: 1, 0
                                      // for begin and two zeros for end.
                                      IEnumerable<byte> tBeg = x != null ? ProtocolUtils.ToByteArray((ushort)ProtocolUtils.GetIntMinuts(x.BeginTime.TimeOfDay), true) : new byte[]{1,0};
                                      IEnumerable<byte> tEnd = x != null ? ProtocolUtils.ToByteArray((ushort)ProtocolUtils.GetIntMinuts(x.EndTime.TimeOfDay), true) : new byte[2];
                                      if (bidirection)
                                      {
                                          data.Add(isEntry?(byte)1:(byte)2);
                                          data.AddRange(tBeg);
                                          data.AddRange(tEnd);
                                          isEntry = !isEntry;
                                      } 
                                      else
                                      {
                                          for (byte i = 1; i <= 2; i++)
                                          {
                                              data.Add(i);
                                              data.AddRange(tBeg);
                                              data.AddRange(tEnd);
                                          }                                          
                                      }
                                  });
            return data;
        }

        protected IEnumerable<byte> getBindData(int firstId, int secondId)
        {
            List<byte> list = new List<byte>(ProtocolUtils.ToByteArray(ReqType, true));
            list.AddRange(ProtocolUtils.ToByteArray(firstId, true));
            list.AddRange(ProtocolUtils.ToByteArray(secondId, true));
            return list;
        }

        protected IEnumerable<byte> removeObj(int castleId)
        {
            List<byte> list = new List<byte>(ProtocolUtils.ToByteArray(ReqType, true));
            list.AddRange(ProtocolUtils.ToByteArray(castleId, true));
            return list;
        }
    }

    internal class PktDbModify : PktDb
    {
        internal const byte RT_DEP_MODIFY    = 3;  // Подразделение (создание/изменение)
        internal const byte RT_EMP_MODIFY    = 6;  // Сотрудник (создание/изменение)
        internal const byte RT_RULE_MODIFY   = 9;  // Правило (создание/изменение)
        internal const byte RT_RULE_DAY_MODIFY = 10; //правило для одного дня

        /// <summary>
        /// Passes -1 as parentId, which getUserData uses only when castleId is 0.
        /// </summary>
        internal PktDbModify(int reqType, User user, byte wiegandTypeByte, bool includeDay, int castleId) : base(reqType)
        {
            _data = getUserData(user, wiegandTypeByte, includeDay, -1, castleId);
        }

        /// <summary>
        /// Always uses RT_RULE_MODIFY as the request type.
        /// </summary>
        internal PktDbModify(int norrinixId, string nameRule = "", int doubleReadAction = 0) : base(RT_RULE_MODIFY)
        {
            _data = getRuleData(norrinixId, nameRule, doubleReadAction);
        }

        /// <summary>
        /// Layout: ReqType, id, PWRDX_HOLIDAY, the value 7, two fixed 4-byte groups, then
        /// doubleReadAction.
        /// </summary>
        private IEnumerable<byte> getRuleData(int norrinixId, string nameRule, int doubleReadAction)
        {
            List<byte> data = new List<byte>(ProtocolUtils.ToByteArray(ReqType, true));
            data.AddRange(ProtocolUtils.ToByteArray(norrinixId, true));
            data.AddRange(ProtocolUtils.ToByteArray(PWRDX_HOLIDAY, true));
            data.AddRange(ProtocolUtils.ToByteArray(7, true));
            data.AddRange(new byte[] {0x07, 0xDA, 0x01, 0x04});
            data.AddRange(new byte[] {0x07, 0xF8, 0x01, 0x01});
            data.AddRange(ProtocolUtils.ToByteArray(doubleReadAction, true));
            return data;
        }
    }
}
