/*
 * Models typed USL values that write themselves into an mbw_t buffer and print as text. An int
 * writes a one-byte type code and then four value bytes. Strings, records and arrays open a block
 * with usl_begin, write their contents and close the block with usl_end, which is passed back the
 * int that usl_begin returned; a negative value means failure. Records and arrays serialize their
 * children recursively, and the first failing write makes serialize return false at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

public partial class UslUint {
  public UslUint() { }
  public UslUint(uint v) { Value = v; }
}

// element types of UslArray (UslTypeinfo codes)
public enum UildType : uint {
  UINT = UslTypeinfo.UINT,
  RECORD_ELEM = UslTypeinfo.RECORD
}

public enum DeviceType { }

public class UslInt : UslData {
  public int Value;
  public UslInt(int v) { Value = v; }
  public override uint TypeInfo { get { return UslTypeinfo.INT; } }
  /// <summary>
  /// The non-short-circuit &amp; runs both puts even when the first returns 0, and the result is
  /// true only when both are nonzero.
  /// </summary>
  public override unsafe bool serialize(mbw_t* m) { return (Module1.mbw_put(m, UslTypeinfo.INT, 1) & Module1.mbw_put(m, (uint)Value, 4)) != 0; }
  public override string stringify(int indent) { return Value.ToString(); }
}

public class UslString : UslData {
  public string Value;
  public UslString(string v) { Value = v; }
  public override uint TypeInfo { get { return UslTypeinfo.STRING; } }
  public override unsafe bool serialize(mbw_t* m) {
    int at = Module1.usl_begin(m, UslTypeinfo.STRING);
    // A null Value is written as zero bytes, the same as an empty string.
    return at >= 0 && Module1.mbw_put(m, Encoding.UTF8.GetBytes(Value ?? "")) != 0 && Module1.usl_end(m, at);
  }
  public override string stringify(int indent) { return "\"" + Value + "\""; }
}

public class UslRecord : UslData {
  /// <summary>
  /// This is a list, not a dictionary, so items keep their insertion order and a repeated id is
  /// kept twice.
  /// </summary>
  private readonly List<KeyValuePair<uint, UslData>> items = new List<KeyValuePair<uint, UslData>>();
  public override uint TypeInfo { get { return UslTypeinfo.RECORD; } }
  public void Add(uint id, UslData v) { items.Add(new KeyValuePair<uint, UslData>(id, v)); }
  public void AddUint(uint id, uint v) { Add(id, new UslUint(v)); }
  public void AddInt(uint id, int v) { Add(id, new UslInt(v)); }
  public void AddString(uint id, string v) { Add(id, new UslString(v)); }
  public override unsafe bool serialize(mbw_t* m) {
    int at = Module1.usl_begin(m, UslTypeinfo.RECORD);
    foreach (var i in items)
      if (at < 0 || Module1.mbw_put(m, i.Key, 2) == 0 || !i.Value.serialize(m)) return false;
    return Module1.usl_end(m, at);
  }
  public override string stringify(int indent) {
    // For example, AddInt(1, 5) followed by AddString(2, "a") prints {1: 5, 2: "a"}.
    return "{" + string.Join(", ", items.Select(i => i.Key + ": " + i.Value.stringify(indent + 1))) + "}";
  }
}

public class UslArray : UslData {
  private readonly uint elemType;
  private readonly List<UslData> items = new List<UslData>();
  public UslArray(uint aElemType) { elemType = aElemType; }
  public override uint TypeInfo { get { return UslTypeinfo.ARRAY; } }
  public void Add(UslData v) { items.Add(v); }
  public override unsafe bool serialize(mbw_t* m) {
    int at = Module1.usl_begin(m, UslTypeinfo.ARRAY);
    // The element type is written once, as one byte, ahead of the items.
    if (at < 0 || Module1.mbw_put(m, elemType, 1) == 0) return false;
    foreach (var i in items)
      if (!i.serialize(m)) return false;
    return Module1.usl_end(m, at);
  }
  public override string stringify(int indent) {
    return TypeInfo2String(elemType) + "[" + string.Join(", ", items.Select(i => i.stringify(indent + 1))) + "]";
  }
}
