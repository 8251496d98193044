/*
 * Abstract base for typed values that write through a native writer and render as text;
 * TypeInfo2String turns a type code into a readable name.
 */
using System.Runtime.InteropServices;

public abstract class UslData {
  public abstract uint TypeInfo{ get; }
  [return: MarshalAs(UnmanagedType.U1)]
  public abstract unsafe bool serialize(mbw_t* pmbw);
  public abstract string stringify(int indent);

  public UslData() {
  }

  public static string TypeInfo2String(uint ti) {
    // Only the low six bits count, so 81 (64 + 17) gives "string"; codes 3 to 15 and any unknown
    // code come back as their decimal form.
    ti &= 63;
    switch (ti) {
      case 1u: return "uint";
      case 2u: return "int";
      case 3u: break;
      case 4u: break;
      case 5u: break;
      case 6u: break;
      case 7u: break;
      case 8u: break;
      case 9u: break;
      case 10u: break;
      case 11u: break;
      case 12u: break;
      case 13u: break;
      case 14u: break;
      case 15u: break;
      case 16u: return "raw";
      case 17u: return "string";
      case 18u: return "record";
      case 19u: return "bittab";
      case 20u: return "array";
    }
    return ti.ToString();
  }
}
