/*
 * Unsigned 32-bit value: parse reads one word and converts it, serialize hands Value to the native
 * writer, and stringify prints it in decimal.
 */
using System.Runtime.InteropServices;

public partial class UslUint: UslData {
  public uint Value;

  public override uint TypeInfo { get { return UslTypeinfo.UINT; } }
  [return: MarshalAs(UnmanagedType.U1)]
  public override unsafe bool serialize(mbw_t* pmbw) {
    return Module1.usl_put_uint_from_u32(pmbw, Value) != 0;
  }
  /// <summary>
  /// Returns the number of characters consumed from spos, leading blanks included; r is nulled
  /// first so it stays null if conversion throws.
  /// </summary>
  public static int parse(string s, int spos, int epos, ref UslUint r) {
    var sr = (string) null;
    int xpos = spos;
    r = null;
    spos += Module1.skip_blanks(s, spos, epos);
    spos += Module1.scan_word(s, spos, epos, ref sr);
    if (sr == null) {
      throw new EConvertException("Spodziewano siê wartoœci typu uint");
    }
    r = new UslUint(Module1.ConvString2Uint_crules(sr));
    return spos - xpos;
  }
  public override string stringify(int indent) {
    return Value.ToString();
  }
}
