using System;
using CfgObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharpUtils;

namespace SPRObjects
{
  /// <summary>
  /// Класс, инкапсулирующий параметры карточки пользователя Elrevex.
  /// </summary>
  [LNLTypeName ("Lnl_CardHolder")]
  public class LNLCardholder : LNLBaseCfg
  {

    /// <summary>
    /// Первичная строка домашнего адреса.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string ADDR1 { get; set; }

    /// <summary>
    /// Разрешено добавлять посетителей без обязательной связки с этим пользователем.
    /// </summary>
    public bool? ALLOWEDVISITORS { get; set; }

    /// <summary>
    /// День рождения.
    /// </summary>
    public DateTime? BDATE { get; set; }

    /// <summary>
    /// Идентификатор здания.
    /// </summary>
    public int? BUILDING { get; set; }

    /// <summary>
    /// Домашний город.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string CITY { get; set; }

    /// <summary>
    /// Идентификатор департамента.
    /// </summary>
    public int? DEPT { get; set; }

    /// <summary>
    /// Идентификатор подразделения департамента.
    /// </summary>
    public int? DIVISION { get; set; }

    /// <summary>
    /// Адрес электронной почты.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string EMAIL { get; set; }

    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string EXT { get; set; }

    /// <summary>
    /// Имя пользователя.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string FIRSTNAME { get; set; }

    /// <summary>
    /// Этаж.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string FLOOR { get; set; }

    /// <summary>
    /// Свойство-идентификатор карточки.
    /// </summary>
    [LNLKey]
    public int ID { get; set; }

    /// <summary>
    /// Дата последнего изменения карточки.
    /// </summary>
    public DateTime? LASTCHANGED { get; set; }

    /// <summary>
    /// Фамилия пользователя.
    /// </summary>
    public string LASTNAME { get; set; }

    /// <summary>
    /// Идентификатор месторасположения пользователя.
    /// </summary>
    public int? LOCATION { get; set; }

    /// <summary>
    /// Отчество пользователя.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string MIDNAME { get; set; }

    /// <summary>
    /// Рабочий телефон.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string OPHONE { get; set; }

    /// <summary>
    /// Домашний телефон.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string PHONE { get; set; }

    /// <summary>
    /// Свойство-идентификатор - ключ соответствия с Intellect-ID.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string SSNO { get; set; }

    /// <summary>
    /// Домашный город - штат/провинция.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string STATE { get; set; }

    public int? TITLE { get; set; }

    /// <summary>
    /// Домашный индекс.
    /// </summary>
    [JsonProperty (NullValueHandling = NullValueHandling.Ignore)]
    public string ZIP { get; set; }

    /// <summary>
    /// The parts are joined by single spaces even when one is null. FIRSTNAME "A", MIDNAME null and
    /// LASTNAME "B" give "A  B", with two spaces.
    /// </summary>
    internal override string ElrevexName { get { return FIRSTNAME + " " + MIDNAME + " " + LASTNAME; } }
    internal override string ElrevexID { get { return ID.ToString (); } }

    /// <summary>
    /// A null DEPT gives an empty string, not null, because Nullable.ToString returns "".
    /// </summary>
    internal override string ElrevexParentID { get { return DEPT.ToString (); } }

    /// <summary>
    /// Returns null when the names are unchanged. Otherwise it returns a full update. The user's
    /// Name maps to LASTNAME, "surname" to FIRSTNAME and "patronymic" to MIDNAME.
    /// </summary>
    internal JObject GetChanges (User user, int elrevexId)
    {
      var newLastname = user.Name;
      var newMidname = user.ExtendedParams["patronymic"];
      // Blank values become null so that they compare equal to a missing OnGuard value.
      if (string.IsNullOrWhiteSpace (newMidname))
        newMidname = null;
      var newFirstname = user.ExtendedParams["surname"];
      if (string.IsNullOrWhiteSpace (newFirstname))
        newFirstname = null;

      // Ordinal string comparison, so a change only in letter case still counts as a change.
      if (newMidname == MIDNAME && newLastname == LASTNAME && newFirstname == FIRSTNAME)
        return null;

      var mod = new JObject ();
      // All name fields are always sent, including nulls, so a name cleared on the user is also
      // cleared in OnGuard.
      mod.Add (new JProperty ("ID", elrevexId));
      mod.Add (new JProperty ("FIRSTNAME", newFirstname));
      // SSNO holds the user id and is the key that links this cardholder to the user.
      mod.Add (new JProperty ("SSNO", user.Id));
      mod.Add (new JProperty ("LASTNAME", newLastname));
      mod.Add (new JProperty ("MIDNAME", newMidname));

      return mod;
    }

    /// <summary>
    /// Builds a new cardholder. Blank first and middle names are left out rather than sent as null.
    /// LASTNAME and SSNO are always present.
    /// </summary>
    internal static JObject CreateData (User user)
    {
      var create = new JObject ();
      create.Add (new JProperty ("LASTNAME", user.Name));
      create.Add (new JProperty ("SSNO", user.Id));

      var surname = user.ExtendedParams["surname"];
      if (!string.IsNullOrWhiteSpace (surname))
        create.Add (new JProperty ("FIRSTNAME", surname));

      var patronymic = user.ExtendedParams["patronymic"];
      if (!string.IsNullOrWhiteSpace (patronymic))
        create.Add (new JProperty ("MIDNAME", patronymic));

      return create;
    }
  }
}
