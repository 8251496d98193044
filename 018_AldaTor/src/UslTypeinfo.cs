/// <summary>
/// Holds type codes: a six-bit mask, numeric base kinds, and flag bit 0x10, which every code from
/// 16 upward has set.
/// </summary>
public class UslTypeinfo {

  // Base data types
  public const uint T_MASK      = 0x3f;
  public const uint UNDEFINED	= 0;
  public const uint UINT	= 1;
  public const uint INT		= 2;
  public const uint RAW		= 16;
  public const uint STRING	= 17;
  public const uint RECORD	= 18;
  public const uint BITTAB	= 19;
  public const uint ARRAY	= 20;
  // Falgs
  public const uint FLAG_COMPLEX= 0x10;
}
