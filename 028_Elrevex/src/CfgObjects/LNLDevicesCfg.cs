/*
 * Declares the four reader input and output records. Each is a thin subclass of the shared reader
 * I/O base that fixes its number as 1 or 2, its core type and a fallback display name. The base
 * uses Number to build the dotted id, so input 1 and output 1 of one reader end in the same part
 * and differ only in type.
 */
namespace CfgObjects
{
  [LNLTypeName ("LNL_ReaderInput1")]
  public class LNLReaderInput1 : LNLReaderIOCfg
  {
    /// <summary>
    /// Number 1 makes the id end in ".1", so PanelID 3 and ReaderID 5 give "3.5.1".
    /// </summary>
    public override int Number { get { return 1; } }

    internal override string ElrevexName
    {
      // Falls back to a fixed label when Name is null or empty, so every reader input or output
      // still has a display name.
      get { return string.IsNullOrEmpty (Name) ? "Reader first Input" : Name; }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_READER_INPUT1";
      }
    }
  }

  [LNLTypeName ("LNL_ReaderInput2")]
  public class LNLReaderInput2 : LNLReaderIOCfg
  {
    public override int Number { get { return 2; } }

    internal override string ElrevexName
    {
      get { return string.IsNullOrEmpty (Name) ? "Reader second Input" : Name; }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_READER_INPUT2";
      }
    }
  }

  [LNLTypeName ("LNL_ReaderOutput1")]
  public class LNLReaderOutput1 : LNLReaderIOCfg
  {
    public override int Number { get { return 1; } }

    internal override string ElrevexName
    {
      get { return string.IsNullOrEmpty (Name) ? "Reader first Output" : Name; }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_READER_OUTPUT1";
      }
    }
  }

  [LNLTypeName ("LNL_ReaderOutput2")]
  public class LNLReaderOutput2 : LNLReaderIOCfg
  {
    public override int Number { get { return 2; } }

    internal override string ElrevexName
    {
      get { return string.IsNullOrEmpty (Name) ? "Reader second Output" : Name; }
    }

    internal override string IntellectCoreType
    {
      get
      {
        return "LENELOG_READER_OUTPUT2";
      }
    }
  }
}
