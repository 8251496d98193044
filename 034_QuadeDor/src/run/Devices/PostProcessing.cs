/*
 * Converts the data bytes read from a card into card-number and facility strings, steered by the
 * post_processing_options bitmask and related reader parameters. Apply runs a fixed pipeline:
 * optional byte reversal and bit inversion, packing into a 64-bit value, an optional bit window,
 * then up to four parity-bit insertions in order 1 to 4. It ends by extracting the card and
 * facility bit ranges and formatting them, with each step working on the previous result.
 */
using System;
using System.Linq;

using ITV.Misc;


namespace QuadeDor.run.Devices
{
    internal class PostProcessing
    {
        /// <summary>
        /// Bit values of post_processing_options; for example 0x81 enables ReverseBytes and
        /// PickOutCardNumber.
        /// </summary>
        [Flags]
        private enum PostProcessingOptions
        {
            ReverseBytes = 0x0001,
            InverseBits = 0x0002,
            UseFixedBitLength = 0x0004,
            AddParityBit1 = 0x0008,
            AddParityBit2 = 0x0010,
            AddParityBit3 = 0x0020,
            AddParityBit4 = 0x0040,
            PickOutCardNumber = 0x0080,
            PickOutFacility = 0x0100
        }


        private readonly Msg _parms;

        internal PostProcessing(Msg parms)
        {
            _parms = parms;
        }


        internal void Apply(byte[] data, out string card, out string facility)
        {
            var postProcessingOptions = (PostProcessingOptions)_parms.GetParamAsInt32("post_processing_options");

            // Both branches copy, so the caller's array is left unchanged by the inversion below.
            var dataBytes = postProcessingOptions.HasFlag(PostProcessingOptions.ReverseBytes)
                ? data.Reverse().ToArray()
                : data.ToArray();

            // инвертирование битов
            if (postProcessingOptions.HasFlag(PostProcessingOptions.InverseBits))
            {
                for (int i = 0; i < dataBytes.Length; i++)
                {
                    dataBytes[i] = (byte)(~dataBytes[i] & 0xFF);
                }
            }

            // нормализация до UInt64 (8 байт)
            dataBytes = dataBytes.Length == sizeof(UInt64)
                ? dataBytes
                : dataBytes.Concat(Enumerable.Repeat((byte)0x00, Math.Max(0, 8 - dataBytes.Length))).ToArray();

            // BitConverter uses machine byte order; on little-endian Windows the first byte is
            // least significant, so data 04 A1 gives 0xA104. Shorter data was zero-padded at the
            // end; for longer data only the first eight bytes are read.
            UInt64 totalKeyValue = BitConverter.ToUInt64(dataBytes, 0);

            // обрезка по длине
            if (postProcessingOptions.HasFlag(PostProcessingOptions.UseFixedBitLength))
            {
                var iBitLen = _parms.GetParamAsInt32("bit_length");
                var iBitLenOffset = _parms.GetParamAsInt32("bit_length_offset");
                // Keeps bit_length bits starting at bit_length_offset: length 26 with offset 1
                // drops bit 0 and masks to 26 bits. A length of 0 makes the shift 64, which C#
                // reduces to 0, so all bits are kept.
                totalKeyValue = (totalKeyValue >> iBitLenOffset) & (UInt64.MaxValue >> (64 - iBitLen));
            }

            // добавление бит четности
            if (postProcessingOptions.HasFlag(PostProcessingOptions.AddParityBit1))
            {
                // Each insertion moves the bits at and above its position up by one, so later
                // parity steps' from, to and at refer to positions after earlier insertions.
                addParityBit(ref totalKeyValue,
                                _parms.GetParamAsBool("parity_type1"),
                                    _parms.GetParamAsInt32("parity_from1"),
                                        _parms.GetParamAsInt32("parity_to1"),
                                            _parms.GetParamAsInt32("parity_at1")
                );
            }

            if (postProcessingOptions.HasFlag(PostProcessingOptions.AddParityBit2))
            {
                addParityBit(ref totalKeyValue,
                                _parms.GetParamAsBool("parity_type2"),
                                    _parms.GetParamAsInt32("parity_from2"),
                                        _parms.GetParamAsInt32("parity_to2"),
                                            _parms.GetParamAsInt32("parity_at2")
                );
            }
            if (postProcessingOptions.HasFlag(PostProcessingOptions.AddParityBit3))
            {
                addParityBit(ref totalKeyValue,
                                _parms.GetParamAsBool("parity_type3"),
                                    _parms.GetParamAsInt32("parity_from3"),
                                        _parms.GetParamAsInt32("parity_to3"),
                                            _parms.GetParamAsInt32("parity_at3")
                );
            }
            if (postProcessingOptions.HasFlag(PostProcessingOptions.AddParityBit4))
            {
                addParityBit(ref totalKeyValue,
                                _parms.GetParamAsBool("parity_type4"),
                                    _parms.GetParamAsInt32("parity_from4"),
                                        _parms.GetParamAsInt32("parity_to4"),
                                            _parms.GetParamAsInt32("parity_at4")
                );
            }

            // обработка номера карты и проверка на обработку идентификатора производителя
            UInt64 lCid = totalKeyValue;
            UInt64 lMfiid = 0;

            if (postProcessingOptions.HasFlag(PostProcessingOptions.PickOutCardNumber))
            {
                var iBitCardFrom = _parms.GetParamAsInt32("card_from");
                var iBitCardTo = _parms.GetParamAsInt32("card_to");
                // card_from is inclusive and card_to exclusive: values 1 and 17 take the 16 bits 1
                // through 16.
                lCid = (totalKeyValue >> iBitCardFrom) & (UInt64.MaxValue >> (64 - (iBitCardTo - iBitCardFrom)));
            }

            if (postProcessingOptions.HasFlag(PostProcessingOptions.PickOutFacility))
            {
                var iBitFacilityFrom = _parms.GetParamAsInt32("facility_from");
                var iBitFacilityTo = _parms.GetParamAsInt32("facility_to");
                lMfiid = (totalKeyValue >> iBitFacilityFrom) & (UInt64.MaxValue >> (64 - (iBitFacilityTo - iBitFacilityFrom)));
            }

            string outputFormat = _parms.GetParam("output_format");
            // A blank output_format falls back to D, plain decimal.
            outputFormat = String.IsNullOrWhiteSpace(outputFormat) ? "D" : outputFormat;

            try
            {
                card = lCid.ToString(outputFormat);
                facility = lMfiid.ToString(outputFormat);
            }
            catch
            {
                // An invalid format string makes ToString throw FormatException, and both values
                // then use default decimal.
                card = lCid.ToString();
                facility = lMfiid.ToString();
            }

            // facility_fixed replaces the extracted facility only when facility extraction is
            // enabled.
            if (postProcessingOptions.HasFlag(PostProcessingOptions.PickOutFacility))
            {
                var fixedFacility = _parms.GetParam("facility_fixed");
                facility = String.IsNullOrEmpty(fixedFacility) ? facility : fixedFacility;
            }
        }


        /// <summary>
        /// Counts set bits from from to to inclusive, flipping type for each one, so false yields
        /// even parity and true odd parity. The parity bit is inserted at bit at; lower bits stay,
        /// higher bits move up one and bit 63 is lost. Example: value 1011b, range 0 to 3, type
        /// false, at 4 gives three set bits, parity 1, and a result of 11011b, which is 27.
        /// </summary>
        private void addParityBit(ref UInt64 value, bool type, int from, int to, int at)
        {
            for (int i = from; i <= to; ++i)
            {
                if ((value & (1UL << i)) != 0)
                    type = !type;
            }

            ulong mask;
            ulong result = Convert.ToUInt64(type) << at;

            // At position 0 the lower mask must be empty, since a shift by 64 would give a full
            // mask.
            mask = at == 0 ? 0UL : UInt64.MaxValue >> (64 - at);
            result |= value & mask;

            // Selects the bits at and above at, which move up by one to open the gap for the
            // parity bit.
            mask = (ulong)(at == 64 ? 0x0000 : -1L << at);
            result |= (value & mask) << 1;

            value = result;
        }
    }
}
