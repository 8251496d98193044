namespace CfgObjects
{
  /// <summary>
  /// Базовый класс структур данных, используемых в конфигурации компонент для
  /// сопоставления сущностей из LNL API и Intellect API
  /// </summary>
  public abstract class LNLBaseCfg
  {
    /// <summary>
    /// Наименование объекта из ObjectServer
    /// </summary>
    internal abstract string ElrevexName { get; }

    /// <summary>
    /// Идентификатор объекта из ObjectServer
    /// </summary>
    internal abstract string ElrevexID { get; }

    /// <summary>
    /// Свойство, реализующее получение устойчивого идентификатора родителя объекта
    /// </summary>
    internal abstract string ElrevexParentID { get; }
  }

  /// <summary>
  /// Базовый класс структур данных устройств,  используемых в конфигурации
  /// компонент для синхронизации, описывающий общие свойства устройств.
  /// </summary>
  public abstract class LNLDeviceBaseCfg : LNLBaseCfg
  {
    /// <summary>
    /// Core type of this object in the target tree.
    /// </summary>
    internal abstract string IntellectCoreType { get; }
    /// <summary>
    /// Core type of the parent. ElrevexParentID must point to an object of this type, or be null when
    /// the parent is the root "LENELOG".
    /// </summary>
    internal abstract string IntellectCoreParentType { get; }
  }
}
