/*
 * Root node of the module. The constructor subscribes to change events from SprParser and
 * CustomIds. Initialize marks the object dynamic, starts the BS2Net SDK, configures SDK file
 * logging from the registry, applies the keep-alive timeout, parses the SPR configuration and
 * initializes the ids before sending CHECK_TREE. TREE_READY sets IsInitialized and restarts every
 * host child, while WRITE_USERS and SET_TIME fan out to the hosts. Any other action goes to
 * Spr.OnDynamic, and the resulting change events reach the hosts as add, delete or update calls
 * only while "_dynamic" is set.
 */
using System;
using CSharpRunUtils;
using System.Collections.Generic;
using System.Linq;
using BS2Net;
using ITV.AppSetting;
using ITV.Misc;
using log4net;
using Microsoft.Win32;
using QuadeDor.zalrifen_run.IntellectObjects.Base;
using QuadeDor.zalrifen_run.Utils;
using QuadeDor.zalrifen_run.Utils.AM;
using QuadeDor.zalrifen_run.Utils.Error;
using SharpUtils;
using static QuadeDor.zalrifen_run.Properties.Resources;

namespace QuadeDor.zalrifen_run.IntellectObjects
{
    internal class ZalrifenIntellectObject : ZalrifenTreeBase
    {
        #region params

        /// <summary>
        /// Both are fetched through their shared accessors on every use, not held in fields.
        /// </summary>
        private SprParser Spr => SprParser.Get();
        private CustomIds Ids => CustomIds.Instance;
        /// <summary>
        /// Gates every dynamic change handler; when it is false, changes are not pushed to hosts.
        /// </summary>
        private bool Dynamic => ItvParams.GetParamAsBool("_dynamic");

        /// <summary>
        /// Set only when TREE_READY arrives.
        /// </summary>
        internal bool IsInitialized { get; private set; }

        #endregion params

        #region ctor

        internal ZalrifenIntellectObject(string id, CreateChildDelegate creator) : base(id, creator)
        {
            Spr.OnHolidaysDynamic += onHolidaysDynamic;
            Spr.OnTimeZoneDynamic += onTimeZoneDynamic;
            Spr.OnLevelDynamic += onLevelDynamic;
            Spr.OnUserDynamic += onUserDynamic;
            // Users from both sources share one handler, so either source produces the same add,
            // delete or update calls on the hosts.
            Ids.OnUserDynamic += onUserDynamic;
            AMConverter.Notice += (_, e) => SendMessage("SYSTEM_MESSAGE", e.Message);
        }

        #endregion ctor

        #region Message handlers

        protected override void Initialize(Msg msg)
        {
            base.Initialize(msg);

            // Writes dynamic=1 back to the object whenever the init message does not already carry
            // it.
            if (msg.GetParamAsInt32("dynamic") != 1)
                UpdateObject(new Dictionary<string, object> { ["dynamic"] = 1 });

            // An SDK start failure is reported as INNER_MODULE_ERROR, but initialization continues
            // with the remaining steps.
            var rc = BS2NetConnection.Initialize();
            if (rc != BS2NetError.Success)
                SendCoreEvent("INNER_MODULE_ERROR", string.Format(ErrorInitializingSdk, rc.GetString()), nameof(Initialize));

            setupLogging();
            setKeepAliveTimout();

            Spr.ParseSPRConfig(msg, "time_zones", "access_levels", "accounts", "departments", "holidays");
            Ids.Initialize(Spr, msg);
            SendCoreEvent("CHECK_TREE");
        }

        protected override void ProcessMessage(Msg msg)
        {
            base.ProcessMessage(msg);
            switch (msg.Action)
            {
                case "WRITE_USERS":
                    FindAllChildren<HostIntellectObject>(false).ForEach(x => x.WriteAllUsers());
                    break;

                case "SET_TIME":
                    FindAllChildren<HostIntellectObject>(false).ForEach(x => x.SetTime());
                    break;

                case "TREE_READY":
                    IsInitialized = true;
                    // Hosts are restarted only here, after the tree is reported ready.
                    FindAllChildren<HostIntellectObject>(false).ForEach(host => host.Restart());
                    break;

                default:
                    // Unrecognized actions are treated as configuration changes; MessageSender is
                    // passed along to Spr.OnDynamic.
                    Spr.OnDynamic(msg, MessageSender);
                    break;
            }
        }

        protected override void SetParams(Msg oldParams)
        {
            base.SetParams(oldParams);
            // The timeout is reapplied only when its raw parameter value differs from the previous
            // parameters.
            if (ItvParams.GetParam("_keep_alive_timeout") != oldParams.GetParam("_keep_alive_timeout"))
                setKeepAliveTimout();
        }

        public override void Release()
        {
            Logging.Debug("method=Release");
            BS2NetConnection.UnInitialize();
            base.Release();
        }

        #endregion Message handlers

        #region Dynamics handlers

        //HOLIDAYS
        private void onHolidaysDynamic(object sender, DynamicArgs<List<DateTime>> e)
        {
            // Holidays are not diffed: the whole new list is pushed to every host.
            if (Dynamic)
                FindAllChildren<HostIntellectObject>(false).ForEach(x => x.SetHolidays(e.ObjNew));
        }

        //TIMEZONE
        private void onTimeZoneDynamic(object sender, DynamicArgs<Timezone> e)
        {
            // Time zones are matched by Number and compared interval by interval.
            onDynamic(e, (x, y) => x.AddTimeZone(y),
                         (x, y) => x.DeleteTimeZone(y),
                         (x, y, u) => x.UpdateTimeZone(y, u),
                         (x, y) => x.Number == y.Number,
                         equalsTimeZone);
        }

        //LEVEL
        private void onLevelDynamic(object sender, DynamicArgs<Level> e)
        {
            onDynamic(e, (x, y) => x.AddAccessLevel(y),
                         (x, y) => x.DeleteAccessLevel(y),
                         (x, y, u) => x.UpdateAccessLevel(y, u),
                         (x, y) => x.Number == y.Number,
                         equalsAccessLevel);
        }

        //USER
        private void onUserDynamic(object sender, DynamicArgs<User> e)
        {
            System.Diagnostics.Trace.TraceInformation("onUserDynamic");
            // Users are matched by Id. Because equalsPerson returns false, any change to a user
            // with the same Id is pushed as an update.
            onDynamic(e, (x, y) => x.AddUser(y),
                         (x, y) => x.DeleteUser(y),
                         (x, y, u) => x.UpdateUser(y, u),

                         (x, y) => x.Id == y.Id,
                         equalsPerson);
        }

        /// <summary>
        /// A missing old object means add and a missing new object means delete. When both exist,
        /// an update is sent only if compare matches the keys and equals finds a difference.
        /// Objects whose keys differ produce no call at all.
        /// </summary>
        private void onDynamic<T>(DynamicArgs<T> e, Action<HostIntellectObject, T> addFunc,
                                                    Action<HostIntellectObject, T> deleteFunc,
                                                    Action<HostIntellectObject, T, T> updateFunc,
                                                    Func<T, T, bool> compare,
                                                    Func<T, T, bool> equals)
        {
            if (!Dynamic)
                return;

            if (e.ObjOld == null)
                FindAllChildren<HostIntellectObject>(false).ForEach(x => addFunc(x, e.ObjNew));
            else if (e.ObjNew == null)
                FindAllChildren<HostIntellectObject>(false).ForEach(x => deleteFunc(x, e.ObjOld));
            else if (compare(e.ObjOld, e.ObjNew) && !equals(e.ObjOld, e.ObjNew))
                FindAllChildren<HostIntellectObject>(false).ForEach(x => updateFunc(x, e.ObjOld, e.ObjNew));
        }

        /// <summary>
        /// The comparison depends on order: the same intervals in a different order count as a
        /// change and trigger an update.
        /// </summary>
        private bool equalsTimeZone(Timezone oldObj, Timezone newObj)
        {
            if (oldObj.Number != newObj.Number)
                return false;

            if (oldObj.Intervals.Count != newObj.Intervals.Count)
                return false;

            for (int i = 0; i < oldObj.Intervals.Count; i++)
            {
                if (!equalsInterval(oldObj.Intervals[i], newObj.Intervals[i]))
                    return false;
            }

            return true;
        }

        private bool equalsInterval(Timezone.Interval oldObj, Timezone.Interval newObj)
        {
            if (oldObj.Day.Equals(newObj.Day) &&
                    oldObj.BeginTime.Equals(newObj.BeginTime) &&
                        oldObj.EndTime.Equals(newObj.EndTime))
                return true;
            return false;
        }

        /// <summary>
        /// Access points are compared position by position on type, id, time zone and NotDownload,
        /// so reordering alone counts as a change.
        /// </summary>
        private bool equalsAccessLevel(Level oldObj, Level newObj)
        {
            if (oldObj.Number != newObj.Number)
                return false;

            if (oldObj.AccessPoints.Count != newObj.AccessPoints.Count)
                return false;

            for (int i = 0; i < oldObj.AccessPoints.Count; i++)
            {
                if (!equalsAccessPoint(oldObj.AccessPoints[i], newObj.AccessPoints[i]))
                    return false;
            }

            return true;
        }

        private bool equalsIdentifier(CustomIdentifier oldObj, CustomIdentifier newObj)
        {
            return false;
        }

        private bool equalsAccessPoint(Level.AccessPoint oldObj, Level.AccessPoint newObj)
        {
            if (oldObj.Type.Equals(newObj.Type) && oldObj.Id.Equals(newObj.Id) &&
                    oldObj.TimeZone.Equals(newObj.TimeZone) &&
                        oldObj.NotDownload.Equals(newObj.NotDownload))
                return true;
            return false;
        }

        private bool equalsPerson(User oldObj, User newObj)
        {
            return false;
        }

        #endregion Dynamics handlers

        #region PrivateMethods

        #region logging

        /// <summary>
        /// Missing registry values are filled with defaults: level 2, module -1, and a log path
        /// under the Intellect root, or a relative "zalrifen" when no root is set. Values already
        /// present are kept, so settings edited in the registry survive a restart.
        /// </summary>
        private void setupLogging()
        {
            // Uses the 32-bit registry view of HKLM; CreateSubKey opens the key or creates it if
            // absent.
            using (var bkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = bkey.CreateSubKey(Suprema.Registry + "\\Logging"))
            {
                var names = key.GetValueNames();
                if (!names.Contains("level"))
                    key.SetValue("level", 2, RegistryValueKind.DWord);
                if (!names.Contains("module"))
                    key.SetValue("module", -1, RegistryValueKind.DWord);
                if (!names.Contains("logPath"))
                {
                    var directory = !string.IsNullOrWhiteSpace(IntellectRoot.Root) ? System.IO.Path.Combine(IntellectRoot.Root, "Modules", "zalrifen") : "zalrifen";
                    key.SetValue("logPath", System.IO.Path.GetFullPath(directory), RegistryValueKind.String);
                }

                // Reads back after any defaults are written, so all three values exist; level and
                // module are cast to SDK enums.
                var level = (DebugLevel)key.GetValue("level");
                var module = (DebugModule)key.GetValue("module");
                var logPath = (string)key.GetValue("logPath");
                // A failure is reported as INNER_MODULE_ERROR with the SDK's error text.
                var rc = BS2NetConnection.SetDebugFileLog(level, module, logPath);
                if (rc != BS2NetError.Success)
                    SendCoreEvent("INNER_MODULE_ERROR", string.Format(ErrorInitializingSdk, rc.GetString()), nameof(setupLogging));
            }
        }

        private void watcher_LoggingChanged(object sender, System.Management.EventArrivedEventArgs e)
        {
            // Reruns the whole registry read so the SDK picks up the current logging settings.
            setupLogging();
        }

        #endregion logging

        /// <summary>
        /// Last timeout, in seconds, that the SDK accepted. It starts at 0, and since the clamped
        /// value is at least 1, the first call always applies.
        /// </summary>
        private long _keepAliveTimeout;

        private void setKeepAliveTimout()
        {
            var newKeepAliveTimeout = ItvParams.GetParamAsInt32("_keep_alive_timeout");
            // Clamped to 1–300000 seconds: 0 becomes 1 and 500000 becomes 300000. Multiplied by
            // 1000, the largest value is 300000000 ms, which fits in an int.
            newKeepAliveTimeout = Math.Max(1, Math.Min(300000, newKeepAliveTimeout));
            if (_keepAliveTimeout == newKeepAliveTimeout)
                return;

            var rc = BS2NetConnection.SetKeepAliveTimeout(newKeepAliveTimeout * 1000);
            if (rc == BS2NetError.Success)
            {
                SendMessage("SYSTEM_MESSAGE", string.Format(KeepAliveTimeoutIsSetTo, newKeepAliveTimeout));
                // The value is stored only after the SDK accepts it, so after a failure the next
                // call tries again.
                _keepAliveTimeout = newKeepAliveTimeout;
            }
            else
                SendMessage("SYSTEM_MESSAGE", string.Format(ErrorSetKeepAliveTimeout, rc.GetString()));
        }

        #endregion PrivateMethods
    }
}
