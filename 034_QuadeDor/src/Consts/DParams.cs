/*
 * String keys for named settings: reader and protocol choice, card output options, bit lengths,
 * and up to four parity ranges. Each parity group pairs a start, end and position key with a
 * separate type key. Card number and facility fields get their own range keys.
 */
namespace QuadeDor.Consts {
	class DParams {
		internal const string NAME = "name";
		internal const string NAME_READER = "reader_name";
		internal const string PROTOCOL_TYPE = "protocol_type";

		/// <summary>
		/// Protocol-type values rather than parameter names, alongside the key names.
		/// </summary>
		internal const string PICC = "picc";
		internal const string SAM = "sam";
		internal const string ICC = "icc";
        internal const string OMNY = "omnikey";

        internal const string ONLY_CARD = "only_card";
        internal const string HEX = "hex";

        internal const string FAC_LENGHT = "fac_lenght";

        internal const string POST_PROCESSING_OPTIONS = "post_processing_options";

        internal const string BIT_LENGTH = "bit_length";
        internal const string BIT_LENGTH_OFFSET = "bit_length_offset";

        /// <summary>
        /// Groups 1 to 4 repeat the same from, to and at pattern, differing only in the numeric
        /// suffix.
        /// </summary>
        internal const string PARITY_FROM1 = "parity_from1";
        internal const string PARITY_TO1 = "parity_to1";
        internal const string PARITY_AT1 = "parity_at1";

        internal const string PARITY_FROM2 = "parity_from2";
        internal const string PARITY_TO2 = "parity_to2";
        internal const string PARITY_AT2 = "parity_at2";

        internal const string PARITY_FROM3 = "parity_from3";
        internal const string PARITY_TO3 = "parity_to3";
        internal const string PARITY_AT3 = "parity_at3";

        internal const string PARITY_FROM4 = "parity_from4";
        internal const string PARITY_TO4 = "parity_to4";
        internal const string PARITY_AT4 = "parity_at4";

        internal const string CARD_FROM="card_from";
        internal const string CARD_TO="card_to";

        /// <summary>
        /// Besides a from/to range, facility also has a fixed-value key.
        /// </summary>
        internal const string FACILITY_FROM="facility_from";
        internal const string FACILITY_TO="facility_to";
        internal const string FACILITY_FIXED="facility_fixed";
         
        /// <summary>
        /// One type key per parity group, matching suffixes 1 to 4.
        /// </summary>
        internal const string PARITY_TYPE1="parity_type1";
        internal const string PARITY_TYPE2="parity_type2";
        internal const string PARITY_TYPE3="parity_type3";
        internal const string PARITY_TYPE4="parity_type4";
        internal const string OUTPUT_FORMAT = "output_format";
    }
}
