/*
 * Parses fixed-width card records into typed JPN_1_x values for AutoMapper. Each Convert overload
 * wraps the buffer in a BinaryReader and skips a 3-byte header. It then reads fields strictly in
 * sequence, so a field's offset is the sum of every width before it. Changing any width or the
 * order of reads shifts every later field. Text fields are ASCII with NUL or space padding, dates
 * are four packed bytes, and binary blobs come back as Base64.
 */
using AutoMapper;
using System;
using System.IO;
using System.Linq;
using System.Text;
using unifiedcr.module.drivers.pcsc.models;

namespace unifiedcr.module.drivers.pcsc.map
{
    public class JPNConverter : ITypeConverter<byte[], JPN_1_1>,
                                ITypeConverter<byte[], JPN_1_2>,
                                ITypeConverter<byte[], JPN_1_3>,
                                ITypeConverter<byte[], JPN_1_4>,
                                ITypeConverter<byte[], JPN_1_5>,
                                ITypeConverter<byte[], JPN_1_6>
    {
        /// <summary>
        /// The layout covers 459 bytes: the 3-byte header plus 456 of fields and filler. ReadBytes
        /// returns a shorter array at the end of the buffer rather than throwing, but ReadByte does
        /// throw.
        /// </summary>
        public JPN_1_1 Convert(byte[] source, JPN_1_1 destination, ResolutionContext context)
        {
            using var ms = new MemoryStream(source);
            using var reader = new BinaryReader(ms);
            reader.ReadBytes(3);

            string ICNO_NEW = getTrimString(reader.ReadBytes(150));
            string ICNO_OLD = getTrimString(reader.ReadBytes(30));
            string NAME = getTrimString(reader.ReadBytes(30));
            string NATIONALITY = getTrimString(reader.ReadBytes(20));
            string RACE = getTrimString(reader.ReadBytes(20));
            string RELIGION = getTrimString(reader.ReadBytes(20));

            byte[] dobregistered = reader.ReadBytes(13);
            // This field starts at offset 273; SEX is the single byte right after it, at offset
            // 286.
            string DOB_REGISTERED = getTrimString(dobregistered);

            // True only when the byte is ASCII 'P'; any other byte, including padding, gives
            // false.
            bool SEX = reader.ReadByte() == 'P';
            string DOB_ACTUAL = getTrimString(reader.ReadBytes(8));
            DateTime CARD_ISSUANCE_DATE = getDate(reader.ReadBytes(4));
            string ADDRESS_LINE_1 = getTrimString(reader.ReadBytes(25));
            DateTime ICNO_EXPIRY = getDate(reader.ReadBytes(4));
            string CARD_ISSUANCE_SITE = getTrimString(reader.ReadBytes(18));
            string ADDRESS_LINE_2 = getTrimString(reader.ReadBytes(25));
            string ADDRESS_LINE_3 = getTrimString(reader.ReadBytes(11));
            reader.ReadByte(); // remove unused space
            reader.ReadBytes(2); // postcode
            reader.ReadBytes(2); // city code

            string CITY = getTrimString(reader.ReadBytes(11));
            reader.ReadBytes(2); // state code

            DateTime PASSPORT_OBTAIN_DATE = getDate(reader.ReadBytes(4));

            string PASSPORT_NO = getTrimString(reader.ReadBytes(20));
            reader.ReadBytes(35);

            return new JPN_1_1(ICNO_NEW, ICNO_OLD, NAME, NATIONALITY, RACE, RELIGION, DOB_REGISTERED, SEX,
                               DOB_ACTUAL, CARD_ISSUANCE_DATE, ADDRESS_LINE_1, ICNO_EXPIRY, CARD_ISSUANCE_SITE,
                               ADDRESS_LINE_2, ADDRESS_LINE_3, CITY, PASSPORT_OBTAIN_DATE, PASSPORT_NO);
        }

        /// <summary>
        /// Layout: 3-byte header, 4000 bytes of photo data, then 8 trailing bytes that are read and
        /// dropped, 4011 in total.
        /// </summary>
        public JPN_1_2 Convert(byte[] source, JPN_1_2 destination, ResolutionContext context)
        {
            using var ms = new MemoryStream(source);
            using var reader = new BinaryReader(ms);
            reader.ReadBytes(3);

            var photoBytes = reader.ReadBytes(4000);

            reader.ReadBytes(8);
            var photoStr = System.Convert.ToBase64String(photoBytes);
            return new JPN_1_2(photoStr);
        }

        /// <summary>
        /// Layout: header, a 20-byte key, two 598-byte blocks and an 8-byte date, 1227 bytes in
        /// all. Only the two blocks are kept, each Base64-encoded.
        /// </summary>
        public JPN_1_3 Convert(byte[] source, JPN_1_3 destination, ResolutionContext context)
        {
            using var ms = new MemoryStream(source);
            using var reader = new BinaryReader(ms);

            reader.ReadBytes(3);
            reader.ReadBytes(20); // encToBioKey
            var BIOMETRICS1 = reader.ReadBytes(598);
            var BIOMETRICS2 = reader.ReadBytes(598);
            reader.ReadBytes(8); // locDate

            var str1 = System.Convert.ToBase64String(BIOMETRICS1);
            var str2 = System.Convert.ToBase64String(BIOMETRICS2);
            return new JPN_1_3(str1, str2);
        }

        /// <summary>
        /// Layout is 171 bytes. The postcode is the 3-byte packed field at offset 93, between the
        /// third address line and the city.
        /// </summary>
        public JPN_1_4 Convert(byte[] source, JPN_1_4 destination, ResolutionContext context)
        {
            using var ms = new MemoryStream(source);
            using var reader = new BinaryReader(ms);

            reader.ReadBytes(3);
            string CurrentAddress_L1 = getTrimString(reader.ReadBytes(30));
            string CurrentAddress_L2 = getTrimString(reader.ReadBytes(30));
            string CurrentAddress_L3 = getTrimString(reader.ReadBytes(30));
            string CurrentAddress_Postcode = getPostcode(reader.ReadBytes(3));
            string CurrentAddress_City = getTrimString(reader.ReadBytes(25));
            string CurrentAddress_State = getTrimString(reader.ReadBytes(30));
            reader.ReadBytes(20); // filler

            return new JPN_1_4(CurrentAddress_L1, CurrentAddress_L2, CurrentAddress_L3,
                               CurrentAddress_Postcode, CurrentAddress_City,
                               CurrentAddress_State);
        }

        /// <summary>
        /// Layout is 43 bytes: header, 9 bytes of text, 31 of padding.
        /// </summary>
        public JPN_1_5 Convert(byte[] source, JPN_1_5 destination, ResolutionContext context)
        {
            using var ms = new MemoryStream(source);
            using var reader = new BinaryReader(ms);

            reader.ReadBytes(3);
            string SocsoNum = getTrimString(reader.ReadBytes(9));
            reader.ReadBytes(31); // pad

            return new JPN_1_5(SocsoNum);
        }

        /// <summary>
        /// Layout is 43 bytes: header, 10 bytes of text, 30 of filler.
        /// </summary>
        public JPN_1_6 Convert(byte[] source, JPN_1_6 destination, ResolutionContext context)
        {
            using var ms = new MemoryStream(source);
            using var reader = new BinaryReader(ms);

            reader.ReadBytes(3);
            string LOCALITY = getTrimString(reader.ReadBytes(10));
            reader.ReadBytes(30); // filler

            return new JPN_1_6(LOCALITY);
        }

        /// <summary>
        /// Trims NUL and space only at both ends; interior padding stays, and bytes above 0x7F
        /// decode as '?'.
        /// </summary>
        private string getTrimString(byte[] data) => Encoding.ASCII.GetString(data).Trim('\0', ' ');

        /// <summary>
        /// Each byte becomes two hex digits, and the first five are kept. For example, bytes 0x50
        /// 0x48 0x0F give "50480F", which becomes "50480".
        /// </summary>
        private string getPostcode(byte[] data) => String.Join(string.Empty, data.Select(x => x.ToString("X2"))).Substring(0, 5);

        /// <summary>
        /// Each byte's hex digits are read as decimal digits, giving "yyyy-MM-dd". For example,
        /// 0x20 0x19 0x05 0x31 becomes "2019-05-31". A result that does not parse, such as all-zero
        /// bytes giving "0000-00-00", returns DateTime.MinValue.
        /// </summary>
        private DateTime getDate(byte[] data)
        {
            var arr = data.Select(x => x.ToString("X2")).ToArray();
            if (!DateTime.TryParse($"{arr[0]}{arr[1]}-{arr[2]}-{arr[3]}", out var result)) return DateTime.MinValue;
            return result;
        }
    }
}
