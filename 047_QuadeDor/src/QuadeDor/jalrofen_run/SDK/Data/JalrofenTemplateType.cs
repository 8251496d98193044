/*
 * Template type codes: two format values (1 and 2), then size values from 256 to 800 whose codes
 * equal the size.
 */
namespace QuadeDor.jalrofen_run.SDK.Data {
    enum JalrofenTemplateType {
        Fmr = 1,
        Ansi = 2,
        Size256 = 256,
        Size320 = 320,
        Size400 = 400,
        Size500 = 500,
        Size600 = 600,
        Size800 = 800
    }
}
