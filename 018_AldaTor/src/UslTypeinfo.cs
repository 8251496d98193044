public class UslTypeinfo {

  // Base data types
  public const uint T_MASK      = 0x3f;
  public const uint UNDEFINED	= (uint)0;
  public const uint UINT	= (uint)1;
  public const uint INT		= (uint)2;
  public const uint RAW		= (uint)16;
  public const uint STRING	= (uint)17;
  public const uint RECORD	= (uint)18;
  public const uint BITTAB	= (uint)19;
  public const uint ARRAY	= (uint)20;
  // Falgs
  public const uint FLAG_COMPLEX= (uint)0x10;
}
