/*
 * Holds the fields and id scheme shared by the four reader input and output records. The id is
 * built from the panel, the reader and the subclass's fixed Number, and the parent is the reader.
 */
namespace CfgObjects
{
  public abstract class LNLReaderIOCfg : LNLDeviceBaseCfg
  {
    public abstract int Number { get; }

    public string Name { get; set; }
    public string HostName { get; set; }
    public int ReaderID { get; set; }
    public int PanelID { get; set; }

    internal override string ElrevexID
    {
      get
      {
        // PanelID 3, ReaderID 5 and Number 2 give "3.5.2".
        return string.Format ("{0}.{1}.{2}", PanelID, ReaderID, Number);
      }
    }

    internal override string ElrevexParentID
    {
      get { return string.Format ("{0}.{1}", PanelID, ReaderID); }
    }

    internal override string IntellectCoreParentType
    {
      get
      {
        return "LENELOG_READER";
      }
    }
  }
}
