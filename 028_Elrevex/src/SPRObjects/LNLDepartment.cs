using System;
using CfgObjects;

namespace SPRObjects
{
  /// <summary>
  /// Класс, инкапсулирующий параметры департамента Elrevex.
  /// </summary>
  [LNLTypeName ("Lnl_DEPT")]
  public class LNLDepartment : LNLBaseCfg
  {
    /// <summary>
    /// Свойство-идентификатор департамента.
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// Текущее наименование департамента.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The department name is shown in the tree.
    /// </summary>
    internal override string ElrevexName { get { return Name; } }
    /// <summary>
    /// Cardholders use this value as their parent id, through DEPT.
    /// </summary>
    internal override string ElrevexID { get { return ID.ToString (); } }

    internal override string ElrevexParentID
    {
      get { throw new NotImplementedException (); }
    }
  }
}
