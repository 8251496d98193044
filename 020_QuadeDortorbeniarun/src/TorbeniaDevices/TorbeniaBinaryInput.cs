/*
 * Turns readings from one networked binary input object into stored parameters, a device state and
 * outgoing core events. ReadAllProperties fetches the property set and always refreshes the name,
 * type and out-of-service flag. When out of service it sets OUT_OF_SERVICE; otherwise it stores
 * five integer gui parameters and handles param_512. To handle param_512,
 * processBinaryInputStateValue picks one of those stored parameters by the range the reading falls
 * in, looks its value up in the static state map, and sends one event per state when setState
 * reports a change. The instance keeps the last handled param_512 so that repeated readings are
 * skipped.
 */
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using QuadeDor.torbenia_run.BacnetLibrary;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
  class TorbeniaBinaryInput : TorbeniaEquipmentBase
  {
    public TorbeniaBinaryInput(string id, CreateChildDelegate creator, bool deleteOnDisable = true) : base(id, creator, deleteOnDisable) { }
    public TorbeniaBinaryInput(ITV.Misc.Msg prms) : base(prms) { }



    /// <summary>
    /// Present values for this object are limited to the integers 0 and 1.
    /// </summary>
    protected override void InitPresentValueRange()
    {
      PresentValueRange = new TorbeniaPresentValueIntRange(MIN_PRESENT_VALUE, MAX_PRESENT_VALUE);
    }

    internal override void ReadAllProperties(BacnetObjectId objectId)
    {
      base.ReadAllProperties(objectId);

      if (BacnetClient == null)
      {
        OnEmptyBacnetClient();
        return;
      }

      var values = BacnetHelper.ReadPropertyForDevice(BacnetClient, BacnetAddress, objectId, Destination, HopCount);

      if (values == null || values.Count == 0)
        return;

      bool isOutOfService;
      // A missing or unparsable out_of_serv value counts as out of service, so the object is
      // treated as in service only on a clear false reading.
      if (!bool.TryParse(values.First(p => p.Key == "out_of_serv").Value, out isOutOfService))
        isOutOfService = true;

      var parameters = new Dictionary<string, object>();

      parameters["device_name"] = values.First(p => p.Key == "device_name").Value;
      parameters["device_type"] = values.First(p => p.Key == "device_type").Value;
      parameters["out_of_serv"] = isOutOfService;

      if (isOutOfService)
      {
        // While out of service, stored parameters are rewritten only if the stored flag was not
        // already true or the name or type changed; the five gui_param values are left as they
        // are.
        var hasChanges = !ItvParams.GetParamAsBool("out_of_serv")
            || (string)parameters["device_name"] != ItvParams.GetParam("device_name")
            || (string)parameters["device_type"] != ItvParams.GetParam("device_type");

        if (hasChanges)
          UpdateObject(parameters);

        // The OUT_OF_SERVICE event is tied to setState reporting a change rather than to every
        // poll.
        var isStateSet = setState("OUT_OF_SERVICE");
        if (isStateSet)
          CoreMessageSender.Send(CoreType, CoreId, "OUT_OF_SERVICE");

        return;
      }

      try
      {
        // Any missing or non-integer value among the five aborts the whole read: nothing is stored
        // and param_512 is not handled this cycle.
        parameters["gui_param_513"] = int.Parse(values.First(p => p.Key == "param_513").Value);
        parameters["gui_param_514"] = int.Parse(values.First(p => p.Key == "param_514").Value);
        parameters["gui_param_515"] = int.Parse(values.First(p => p.Key == "param_515").Value);
        parameters["gui_param_516"] = int.Parse(values.First(p => p.Key == "param_516").Value);
        parameters["gui_param_517"] = int.Parse(values.First(p => p.Key == "param_517").Value);
      }
      catch
      {
        return;
      }
      
      {
        // A stored out_of_serv of true counts as a change, so a return to service always rewrites
        // the parameters, including out_of_serv as false.
        var hasChanges = ItvParams.GetParamAsBool("out_of_serv")
              || (string)parameters["device_name"] != ItvParams.GetParam("device_name")
              || (string)parameters["device_type"] != ItvParams.GetParam("device_type")
              || (int)parameters["gui_param_513"] != ItvParams.GetParamAsInt32("gui_param_513")
              || (int)parameters["gui_param_514"] != ItvParams.GetParamAsInt32("gui_param_514")
              || (int)parameters["gui_param_515"] != ItvParams.GetParamAsInt32("gui_param_515")
              || (int)parameters["gui_param_516"] != ItvParams.GetParamAsInt32("gui_param_516")
              || (int)parameters["gui_param_517"] != ItvParams.GetParamAsInt32("gui_param_517");

        if (hasChanges)
          UpdateObject(parameters);
      }

      double param512;

      // param_512 is handled only when it differs from the last handled value; the first reading
      // is always handled.
      var paramCanBeProcessed =
        double.TryParse(values.First(p => p.Key == "param_512").Value, out param512)
        && (!_is512ParamValueSet || !param512.EqualsTo(_last512ParamValue));

      if (paramCanBeProcessed)
      {
        _last512ParamValue = param512;
        _is512ParamValueSet = true;
        processBinaryInputStateValue(_last512ParamValue);
      }
    }

    /// <summary>
    /// Example: a reading of 1200 selects gui_param_514. If that parameter holds 5, the states are
    /// ACTIVE and ALARM, and on a state change BIN_IN_ACTIVE and BIN_IN_ALARM are sent in that
    /// order.
    /// </summary>
    private void processBinaryInputStateValue(double val)
    {
      var paramNum = getParamNumForValue(val);
      var guiStateIndex = ItvParams.GetParamAsInt32(paramNum);
      var states = getStateListByGuiStateIndex(guiStateIndex);

      var isStateSet = setState(states);

      if (!isStateSet)
        return;

      // Every name in _statesMap has a matching event, so the filter only matters for names
      // outside the map.
      states
        .Select(getEventForState)
        .Where(s => !s.IsNull())
        .ToList()
        .ForEach(ev => CoreMessageSender.Send(CoreType, CoreId, ev));
    }

    /// <summary>
    /// The bands are half-open: below 500 (including negatives) gives 513, [500,1500) gives 514,
    /// [1500,2500) gives 515, [2500,3500) gives 516, and 3500 or more gives 517. A NaN reading
    /// fails every comparison and also lands on gui_param_517.
    /// </summary>
    private static string getParamNumForValue(double val)
    {
      if (val < 500)
        return "gui_param_513";

      if (500 <= val && val < 1500)
        return "gui_param_514";

      if (1500 <= val && val < 2500)
        return "gui_param_515";

      if (2500 <= val && val < 3500)
        return "gui_param_516";

      return "gui_param_517";
    }

    /// <summary>
    /// Runs once before the type is first used, so _statesMap exists before any reading is handled.
    /// </summary>
    static TorbeniaBinaryInput()
    {
      fillStatesMap();
    }

    private static void fillStatesMap()
    {
      // The keys follow bits: bit 0 chooses ACTIVE over INACTIVE, bit 1 adds FAULT and bit 2 adds
      // ALARM. For example, 6 gives INACTIVE, FAULT and ALARM.
      _statesMap = new Dictionary<int, List<string>>
      {
        { 0, new List<string> { "INACTIVE" } },
        { 1, new List<string> { "ACTIVE" } },
        { 2, new List<string> { "INACTIVE", "FAULT" } },
        { 3, new List<string> { "ACTIVE", "FAULT" } },
        { 4, new List<string> { "INACTIVE", "ALARM" } },
        { 5, new List<string> { "ACTIVE", "ALARM" } },
        { 6, new List<string> { "INACTIVE", "FAULT", "ALARM" } },
        { 7, new List<string> { "ACTIVE", "FAULT", "ALARM" } }
      };
    }

    private static List<string> getStateListByGuiStateIndex(int index)
    {
      List<string> states;

      // Indices outside 0 to 7 give an empty list instead of failing.
      if (!_statesMap.TryGetValue(index, out states))
        return new List<string>();

      return states;
    }

    private static string getEventForState(string state)
    {
      switch (state)
      {
        case "ACTIVE":
          return "BIN_IN_ACTIVE";

        case "INACTIVE":
          return "BIN_IN_INACTIVE";

        case "ALARM":
          return "BIN_IN_ALARM";

        case "FAULT":
          return "BIN_IN_FAULT";

        default:
          Log.Warning("Unknown state: {0}", state);
          return string.Empty;
      }
    }

    /// <summary>
    /// This value is ignored until _is512ParamValueSet is true, so a first reading that equals the
    /// default 0 is still handled.
    /// </summary>
    private double _last512ParamValue;
    private bool _is512ParamValueSet;
    /// <summary>
    /// Shared by all instances and never changed after the static constructor fills it.
    /// </summary>
    private static Dictionary<int, List<string>> _statesMap;
    
    private const int MIN_PRESENT_VALUE = 0;
    private const int MAX_PRESENT_VALUE = 1;
  }
}
