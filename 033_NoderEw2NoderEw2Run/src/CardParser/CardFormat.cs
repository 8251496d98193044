/*
 * Card encoding formats used for card parsing: three Wiegand widths plus 32.
 */
namespace NoderEw2.NoderEw2Run.CardParser {
	internal enum CardFormat { WIEGAND34, WIEGAND37, WIEGAND50, WIEGAND32 }

}
