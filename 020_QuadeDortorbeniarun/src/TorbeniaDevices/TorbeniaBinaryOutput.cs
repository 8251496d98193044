/*
 * Drives one networked binary output object: core commands become property writes, and polled
 * readings become states, progress updates and core events. onMessage maps OPEN, CLOSE and AUTO
 * onto the present value, sends test codes to param_522 and clears errors through param_521.
 * ReadAllProperties refreshes the name, type and out-of-service flag, then handles reliability,
 * error code, present value and position in that order. It stops early when the object is out of
 * service or reliability leaves it in error. Both the reliability path and the error-code path set
 * or remove the shared ERROR state, and two fields hold the last readings so that unchanged values
 * are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using ITV.Misc;
using QuadeDor.torbenia_run.BacnetLibrary;
using QuadeDor.torbenia_run.Properties;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
  class TorbeniaBinaryOutput : TorbeniaEquipmentBase
  {
    /// <summary>
    /// Both constructors build _errorEventsMap, which changeErrorState reads on every in-service
    /// poll.
    /// </summary>
    public TorbeniaBinaryOutput(string id, CreateChildDelegate creator, bool deleteOnDisable = true) : base(id, creator, deleteOnDisable)
    {
      createErrorEventsMap();
    }

    
    public TorbeniaBinaryOutput(Msg prms) : base(prms)
    {
      createErrorEventsMap();
    }



    protected override void InitPresentValueRange()
    {
      PresentValueRange = new TorbeniaPresentValueIntRange(MIN_PRESENT_VALUE, MAX_PRESENT_VALUE);
    }

    protected override void onMessage(Msg message)
    {
      base.onMessage(message);

      var action = message.Action;

      switch (action)
      {
        case "CLOSE":
        case "OPEN":
          // OPEN writes 1 and CLOSE writes 0 to the present value.
          controlOutput(action == "OPEN");
          break;

        case "AUTO":
          // AUTO passes null instead of a value to TrySetPresentValue.
          controlOutput(null);
          break;

        case "ADAPTATION":
        case "FIRE_RUN":
        case "FREE_DUMPER":
        case "SYNCH":
          string eventAction;
          // Each test command has its own code; an unknown one yields 0 with an empty event name,
          // and processTestCommand ignores it.
          var val = getTestCommandInfoByReact(action, out eventAction);
          processTestCommand(val, eventAction);
          break;

        case "CLEAR_ERROR":
          processClearErrorCommand();
          break;

        default:
          Log.Error("Unknown action {0} for binary output", action);
          break;
      }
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
      if (!bool.TryParse(values.First(p => p.Key == "out_of_serv").Value, out isOutOfService))
        isOutOfService = true;

      var parameters = new Dictionary<string, object>();

      parameters["device_name"] = values.First(p => p.Key == "device_name").Value;
      parameters["device_type"] = values.First(p => p.Key == "device_type").Value;
      parameters["out_of_serv"] = isOutOfService;

      {
        // The stored flag is compared directly, so a change in either direction rewrites the
        // stored parameters before the state is handled.
        var hasChanges = isOutOfService != ItvParams.GetParamAsBool("out_of_serv")
              || (string)parameters["device_name"] != ItvParams.GetParam("device_name")
              || (string)parameters["device_type"] != ItvParams.GetParam("device_type");

        if (hasChanges)
          UpdateObject(parameters);
      }

      if (isOutOfService)
      {
        var isStateSet = setState("OUT_OF_SERVICE");
        if (isStateSet)
          CoreMessageSender.Send(CoreType, CoreId, "OUT_OF_SERVICE");

        return;
      }
      
      bool isErrorState;
      var reliabilityCode = values.First(p => p.Key == "reliability").Value;
      // A non-numeric or unhandled reliability code also counts as an error, so the rest of the
      // readings are skipped until reliability reports NoError.
      processReliabilityCode(reliabilityCode, out isErrorState);

      if (isErrorState)
        return;
      
      // On each in-service poll the error code, present value and position are handled in this
      // order.
      var errorCode = values.First(p => p.Key == "param_519").Value;
      processErrorCode(errorCode);

      var presentValue = values.First(p => p.Key == "present_value").Value;
      processPresentValue(presentValue);

      var position = values.First(p => p.Key == "param_520").Value;
      processPosition(position);
    }

    private void processPresentValue(string param)
    {
      double val;
      
      var paramCanBeProcessed = 
        double.TryParse(param, out val)
        && (!LastPresentValue.HasValue || !val.EqualsTo(LastPresentValue.Value));

      if (paramCanBeProcessed)
      {
        LastPresentValue = val;
        changeStatesByPresentValue(LastPresentValue.Value);
      }
    }

    private void processErrorCode(string param)
    {
      uint code;

      // Non-numeric error codes are dropped without logging.
      if (uint.TryParse(param, out code))
        changeErrorState(code);
    }

    private void processPosition(string param)
    {
      double val;

      // _lastPositionValue starts at 110, so any first reading other than exactly 110 is sent.
      var paramCanBeProcessed =
        double.TryParse(param, out val)
        && !val.EqualsTo(_lastPositionValue);

      if (!paramCanBeProcessed)
        return;

      _lastPositionValue = val;

      var msg = new Msg(CoreType, CoreId, "PROGRESS_PARAMS");
      // The cast truncates; for example, 47.8 is reported as 47.
      msg.SetParamInt("value", (int) _lastPositionValue);
      msg.SetParam("color", POSITION_INDICATOR_COLOR);
      msg.SetParamInt("hide_progress", 0);

      CoreMessageSender.Send(msg);
    }
    
    private void changeStatesByPresentValue(double val)
    {
      // Only a value equal to 0 under EqualsTo means CLOSE; any other value, such as 0.5, means
      // OPEN.
      var isClose = val.EqualsTo(0);

      var state = isClose ? "CLOSE" : "OPEN";

      var stateChanged = setState(state);

      if (stateChanged)
      {
        var ev = isClose ? "BIN_OUT_CLOSE" : "BIN_OUT_OPEN";
        CoreMessageSender.Send(CoreType, CoreId, ev);
      }
    }

    private uint getTestCommandInfoByReact(string react, out string action)
    {
      action = string.Empty;

      switch (react)
      {
        case "ADAPTATION":
          action = "BIN_OUT_ADAPTATION";
          return 0xAA;

        case "FIRE_RUN":
          action = "BIN_OUT_FIRE_RUN";
          return 0x55;

        case "FREE_DUMPER":
          action = "BIN_OUT_FREE_DUMPER";
          return 0x61;

        case "SYNCH":
          action = "BIN_OUT_SYNCH";
          return 0x62;

        default:
          Log.Warning("Unknown react for test command: {0}", react);
          return 0;
      }
    }

    private void processTestCommand(uint value, string action)
    {
      // 0 marks an unknown command, and then nothing is sent or written.
      if (value == 0)
        return;

      // The core event goes out before the code is written to param_522.
      CoreMessageSender.Send(CoreType, CoreId, action);
      WriteProperty("param_522", value, BacnetApplicationTags.BACNET_APPLICATION_TAG_UNSIGNED_INT, 0);
    }

    private void processClearErrorCommand()
    {
      // This method sends no state change; the ERROR state is left to later polls of the
      // reliability and error code.
      WriteProperty("param_521", true, BacnetApplicationTags.BACNET_APPLICATION_TAG_BOOLEAN, 0);
      CoreMessageSender.Send(CoreType, CoreId, "BIN_OUT_CLEAR");
    }

    private void controlOutput(bool? shouldOpen = null)
    {
      if (shouldOpen != null)
        TrySetPresentValue(Convert.ToUInt32(shouldOpen.Value).ToString(), BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED);
      else
        TrySetPresentValue(null, BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED);
    }

    private void processReliabilityCode(string param, out bool isErrorState)
    {
      // Starts as an error, so an unparsable code stops ReadAllProperties.
      isErrorState = true;

      uint code;

      if (uint.TryParse(param, out code))
        changeReliabilityState(code, out isErrorState);
    }

    private void changeReliabilityState(uint code, out bool isErrorState)
    {
      isErrorState = true;

      OutputReliabilityStatus status;

      // The numeric text is parsed as an enum; a status that matches none of the three cases below
      // leaves isErrorState true and sends nothing.
      if (!OutputReliabilityStatus.TryParse(code.ToString(), out status))
      {
        Log.Error("Unknown reliability status code {0} for binary output", code);
        return;
      }

      string ev = null;

      switch (status)
      {
        case OutputReliabilityStatus.NoError:
          isErrorState = false;
          // BIN_OUT_NORM is sent only when ERROR was actually removed, and only then is
          // LastPresentValue reset.
          if (removeState("ERROR"))
          {
            ev = "BIN_OUT_NORM";
            LastPresentValue = null;
          }

          break;

        case OutputReliabilityStatus.CommunicationFailure:
          if (setState("ERROR"))
            ev = "BIN_OUT_COMMUNIC";

          break;

        case OutputReliabilityStatus.Tripped:
          if (setState("ERROR"))
            ev = "BIN_OUT_TRIPPED";

          break;
      }
      
      // ev stays null when setState or removeState reports no change, so no event is sent.
      if (!ev.IsNull())
        CoreMessageSender.Send(CoreType, CoreId, ev);
    }

    private void createErrorEventsMap()
    {
      // NoError has no entry because changeErrorState handles it separately.
      _errorEventsMap = new Dictionary<OutputErrorStatus, string>
      {
        { OutputErrorStatus.ExcessUtil, Resources.ExcessUtil },
        { OutputErrorStatus.ControlRangeInc, Resources.ControlRangeInc },
        { OutputErrorStatus.Overload, Resources.Overload },
        { OutputErrorStatus.Supercap, Resources.Supercap },
        { OutputErrorStatus.Security, Resources.Security },
        { OutputErrorStatus.DamperTest, Resources.DamperTest },
        { OutputErrorStatus.Temperature, Resources.Temperature },
        { OutputErrorStatus.SmokeDetector, Resources.SmokeDetector }
      };
    }

    private void changeErrorState(uint errorCode)
    {
      OutputErrorStatus val;

      // Codes that parse but are neither NoError nor in the map are logged and ignored, so the
      // lookup below always finds its key.
      if (!OutputErrorStatus.TryParse(errorCode.ToString(), out val)
          || (val != OutputErrorStatus.NoError && !_errorEventsMap.ContainsKey(val)))
      {
        Log.Error("Unknown error status code {0} for binary output", errorCode);
        return;
      }
      
      if (val == OutputErrorStatus.NoError)
      {
        if (removeState("ERROR"))
          CoreMessageSender.Send(CoreType, CoreId, "BIN_OUT_NORM");
      }
      else
      {
        if (setState("ERROR"))
          CoreMessageSender.Send(CoreType, CoreId, "BIN_OUT_ERROR", _errorEventsMap[val]);
      }
    }

    private Dictionary<OutputErrorStatus, string> _errorEventsMap;
    /// <summary>
    /// Compared against each position reading so that only changed positions send PROGRESS_PARAMS.
    /// </summary>
    private double _lastPositionValue = 110;

    
    private const string POSITION_INDICATOR_COLOR = "0:0:255";
    private const int MIN_PRESENT_VALUE = 0;
    private const int MAX_PRESENT_VALUE = 1;
  }
}
