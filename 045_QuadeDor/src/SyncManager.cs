/*
 * Keeps an external access-control service and the local object tree in step with each other and
 * with the SprParser's reference data. SyncConfigAsync mirrors the service's devices and doors
 * into local Device and Door objects. SyncPredefinedSchedulesAndAccessGroups writes two fixed
 * schedules and two fixed access groups and stores their tokens on the root. Four handlers
 * subscribed in the constructor turn changes to time zones, levels, departments and users into
 * export tasks queued through the root's ScheduleSprTask. None of the handlers act unless the
 * root's IsVirtualDynamic is set.
 */
using ITV.Misc;
using QuadeDor.run.Properties;
using QuadeDor.WebAPI;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeDor
{
    class SyncManager
    {
        /// <summary>
        /// Milliseconds that an update task waits, measured from the event, for the changed entry
        /// to leave the parser's table before it decides whether to write.
        /// </summary>
        private const int DYNAMIC_DELETE_TIMEOUT = 30;

        private readonly WebAPI.WebAPIClient _api;
        private readonly Root _root;
        private readonly ExportManager _exportMgr;

        private Core Core => QuadeDor.Core.Instance;
        /// <summary>
        /// Obtained through SprParser.Get() on every access rather than kept in a field.
        /// </summary>
        private SharpUtils.SprParser Spr => SharpUtils.SprParser.Get();

        internal SyncManager(Root root, WebAPIClient api, ExportManager exportManager)
        {
            if (root == null)
                throw new ArgumentNullException(nameof(root));
            if (api == null)
                throw new ArgumentNullException(nameof(api));
            if (exportManager == null)
                throw new ArgumentNullException(nameof(exportManager));

            _root = root;

            _api = api;

            _exportMgr = exportManager;

            // The four subscriptions are made once per instance, and nothing in this class removes
            // them.
            Spr.OnTimeZoneDynamic += Spr_OnTimeZoneDynamic;

            Spr.OnLevelDynamic += Spr_OnLevelDynamic;

            Spr.OnDepartmentDynamic += Spr_OnDepartmentDynamic;

            Spr.OnUserDynamic += Spr_OnUserDynamic;
        }

        internal async Task SyncConfigAsync(CancellationToken token)
        {
            //Copy of the Devices
            var extDevices = (await getDevices(token)).ToDictionary(d => d.Token);

            //To Delete Object which doesn't exist in the Service
            await Task.WhenAll(_root.FindAllChildren<Device>(d => !extDevices.ContainsKey(d.ObjectToken)).Select(d => Core.DeleteAsync<Device>(d, token)));

            // Local devices missing from the service were deleted just above; a duplicate device
            // token from the service makes ToDictionary throw before that deletion. Each remaining
            // service device is matched by token in Core.TokenIndex or created under the root,
            // then its doors get the same delete-then-add pass. Devices and doors that already
            // exist are left as they are.
            foreach (var extDevice in extDevices.Values)
            {
                //Syn Device
                var intDevice = Core.TokenIndex.Find<Device>(extDevice.Token) ?? await Core.CreateAsync<Device>(_root.CoreId, extDevice.GetParams(), token);

                //Copy of the Doors
                var extDoors = (await getDoors(extDevice.Token, token)).ToDictionary(d => d.Token);

                //To Delete Object which doesn't exist in the Service
                await Task.WhenAll(intDevice.FindAllChildren<Door>(d => !extDoors.ContainsKey(d.ObjectToken)).Select(d => Core.DeleteAsync<Door>(d, token)));

                //To Add new Object 
                foreach (var extDoor in extDoors.Values.Where(d => !Core.TokenIndex.Contains<Door>(d.Token)))
                    await Core.CreateAsync<Door>(intDevice.CoreId, extDoor.GetParams(), token);
            }
        }

        /// <summary>
        /// Each lookup first tries the token stored on the root and then falls back to a name
        /// match; if neither matches, token 0 is sent. A result token of 0 throws. The four
        /// collected tokens reach the root only through the final UpdateAsync, so a throw partway
        /// through leaves the root's stored tokens unchanged, while writes the service already
        /// accepted remain in place.
        /// </summary>
        internal async Task SyncPredefinedSchedulesAndAccessGroups(CancellationToken token)
        {
            var updateParms = new Dictionary<string, object>();
            var scheduleList = await _api.ScheduleGetList(new ScheduleGetListRequest(), token);
            // A null list from the service counts as empty, so both lookups below return null and
            // the tokens sent are 0.
            var schedules = scheduleList.Schedule ?? new List<ScheduleDetails>();

            var schedule_ALWAYS = schedules.Find(s => s.Token == _root.ScheduleAlways) ?? schedules.Find(s => s.Name == Resources.ScheduleAlwaysName);
            var schedule_NEVER = schedules.Find(s => s.Token == _root.ScheduleNever) ?? schedules.Find(s => s.Name == Resources.ScheduleNeverName);

            // Weekly schedule with one day that holds one interval ending at 1440; its start date
            // is reset to two days before today's date on every run.
            var scheduleAlways = new ScheduleSetRequest()
            {
                Token = schedule_ALWAYS?.Token ?? 0,
                Name = Resources.ScheduleAlwaysName,
                Period = 1,
                Weekly = true,
                StartDate = DateTime.Now.Date.AddDays(-2),
                Days = new List<DayDetails>() { new DayDetails() { Intervals = new List<IntervalInfo>() { new IntervalInfo() { Finish = 1440 } } } }
            };

            var resultAlways = await _api.ScheduleSet(scheduleAlways, token);
            if (resultAlways.ResultToken == 0)
                throw new Exception(string.Format(Resources.ErrorTimezoneWriteFmt, Resources.ScheduleAlwaysName));

            updateParms["schedule_always"] = resultAlways.ResultToken.ToString();

            // Unlike ALWAYS, Weekly is left unset and the single interval keeps its default
            // values.
            var scheduleNever = new ScheduleSetRequest()
            {
                Token = schedule_NEVER?.Token ?? 0,
                Name = Resources.ScheduleNeverName,
                Period = 1,
                StartDate = DateTime.Now.Date.AddDays(-2),
                Days = new List<DayDetails>() { new DayDetails() { Intervals = new List<IntervalInfo>() { new IntervalInfo() } } }
            };

            var resultNever = await _api.ScheduleSet(scheduleNever, token);
            if (resultNever.ResultToken == 0)
                throw new Exception(string.Format(Resources.ErrorTimezoneWriteFmt, Resources.ScheduleNeverName));

            updateParms["schedule_never"] = resultNever.ResultToken.ToString();

            var accessGroupList = await _api.AccessGroupGetList(new AccessGroupGetListRequest(), token);
            var accessGroups = accessGroupList.AccessGroup ?? new List<AccessGroupDetails>();

            var accessGroup_ALWAYS = accessGroups.Find(ag => ag.Token == _root.AccessGroupAlways) ?? accessGroups.Find(ag => ag.Name == Resources.AccessGroupAlwaysName);
            var accessGroup_NEVER = accessGroups.Find(ag => ag.Token == _root.AccessGroupNever) ?? accessGroups.Find(ag => ag.Name == Resources.AccessGroupNeverName);

            var accessGroupAlways = new AccessGroupSetRequest();
            accessGroupAlways.Name = Resources.AccessGroupAlwaysName;
            accessGroupAlways.Token = accessGroup_ALWAYS?.Token ?? 0;
            // Grant every door with the ScheduleAlways token just written (resultAlways); the root
            // itself is only updated at the end.
            accessGroupAlways.Rules = _root.FindAllChildren<Door>(true).Select(d => new AccessRuleDetails() { DoorToken = d.ObjectToken, ScheduleToken = resultAlways.ResultToken }).ToList();

            // The rule list was rebuilt from the doors present right now, so doors added or
            // removed since the last run change what this request carries.
            var resultAccessGroupAlways = await _api.AccessGroupSet(accessGroupAlways, token);

            if (resultAccessGroupAlways.ResultToken == 0)
                throw new Exception(string.Format(Resources.ErrorAccessLevelWriteFmt, Resources.AccessGroupAlwaysName));

            updateParms["access_group_always"] = resultAccessGroupAlways.ResultToken.ToString();


            var accessGroupNever = new AccessGroupSetRequest();
            accessGroupNever.Name = Resources.AccessGroupNeverName;
            accessGroupNever.Token = accessGroup_NEVER?.Token ?? 0;
            // The NEVER group is always written with an empty rule list.
            accessGroupNever.Rules = new List<AccessRuleDetails>();

            var resultAccessGroupNever = await _api.AccessGroupSet(accessGroupNever, token);

            if (resultAccessGroupNever.ResultToken == 0)
                throw new Exception(string.Format(Resources.ErrorAccessLevelWriteFmt, Resources.AccessGroupNeverName));

            updateParms["access_group_never"] = resultAccessGroupNever.ResultToken.ToString();

            await Core.UpdateAsync(_root, updateParms, token);
        }

        /// <summary>
        /// Pages through DeviceGetList starting at StartToken 0 and passes each response's
        /// NextToken as the next StartToken; a null or empty Device list ends the loop. For
        /// example, pages of 3, 2 and 0 devices return a list of 5.
        /// </summary>
        private async Task<IList<DeviceDetails>> getDevices(CancellationToken token)
        {
            int nextToken = 0;
            var result = new List<DeviceDetails>();
            while (true)
            {
                var request = new DeviceGetListRequest
                {
                    StartToken = nextToken,
                };
                var response = await _api.DeviceGetList(request, token);
                if (response.Device == null || response.Device.Count == 0) break;
                result.AddRange(response.Device);
                nextToken = response.NextToken;
            }
            return result;
        }

        /// <summary>
        /// Same paging as getDevices, limited to one device by DeviceToken.
        /// </summary>
        private async Task<IList<DoorDetails>> getDoors(int deviceToken, CancellationToken token)
        {
            int nextToken = 0;
            var result = new List<DoorDetails>();
            while (true)
            {
                var request = new DoorGetListRequest
                {
                    StartToken = nextToken,
                    DeviceToken = deviceToken,
                };
                var response = await _api.DoorGetList(request, token);
                if (response.Door == null || response.Door.Count == 0) break;
                result.AddRange(response.Door);
                nextToken = response.NextToken;
            }
            return result;
        }

        /// <summary>
        /// A deletion (ObjNew null) queues DeleteSchedule only when the old time zone has a nonzero
        /// token. A creation (ObjOld null) queues WriteSchedule only when the new one still has
        /// token 0. An update with equal tokens queues a delayed write, and an update with
        /// differing tokens queues nothing.
        /// </summary>
        private void Spr_OnTimeZoneDynamic(object sender, DynamicArgs<Timezone> e)
        {
            if (!_root.IsVirtualDynamic) return;

            if (e.ObjNew == null)
            {
                if (e.ObjOld.GetToken() != 0)
                    _root.ScheduleSprTask(t => _exportMgr.DeleteSchedule(e.ObjOld, t));
            }
            else if (e.ObjOld == null)
            {
                if (e.ObjNew.GetToken() == 0)
                    _root.ScheduleSprTask(t => _exportMgr.WriteSchedule(e.ObjNew, t));
            }
            else if (e.ObjNew.GetToken().Equals(e.ObjOld.GetToken()))
            {
                // The wait is timed from the event rather than from the task's start, so a task
                // that starts more than 30 ms late checks the table only once.
                DateTime timestamp = DateTime.Now;
                _root.ScheduleSprTask(t =>
                {
                    var spinWait = new SpinWait();
                    Timezone intTimezone;
                    // Spins while the Number is still in the table and less than 30 ms have
                    // passed. If the entry disappears after 10 ms, TryGetValue fails, intTimezone
                    // becomes null and nothing is written. If the entry stays 30 ms as the event's
                    // object, WriteSchedule runs. If it stays but holds another object, the check
                    // below returns a completed task.
                    while (Spr.IntellectTimeZones.TryGetValue(e.ObjNew.Number, out intTimezone) && DateTime.Now - timestamp < TimeSpan.FromMilliseconds(DYNAMIC_DELETE_TIMEOUT))
                        spinWait.SpinOnce();

                    if (intTimezone != e.ObjNew) return Task.FromResult<int>(0);

                    return _exportMgr.WriteSchedule(e.ObjNew, t);
                });
            }
        }

        /// <summary>
        /// Same three cases as the time zone handler, applied to levels and access groups and keyed
        /// by level Number.
        /// </summary>
        private void Spr_OnLevelDynamic(object sender, DynamicArgs<Level> e)
        {
            if (!_root.IsVirtualDynamic) return;

            if (e.ObjNew == null)
            {
                if (e.ObjOld.GetToken() != 0)
                    _root.ScheduleSprTask(t => _exportMgr.DeleteAccessGroup(e.ObjOld, t));
            }
            else if (e.ObjOld == null)
            {
                if (e.ObjNew.GetToken() == 0)
                    _root.ScheduleSprTask(t => _exportMgr.WriteAccessGroup(e.ObjNew, t));
            }
            else if (e.ObjNew.GetToken().Equals(e.ObjOld.GetToken()))
            {
                DateTime timestamp = DateTime.Now;
                _root.ScheduleSprTask(t =>
                {
                    var spinWait = new SpinWait();
                    Level intLevel;
                    while (Spr.IntellectLevels.TryGetValue(e.ObjNew.Number, out intLevel) && DateTime.Now - timestamp < TimeSpan.FromMilliseconds(DYNAMIC_DELETE_TIMEOUT))
                        spinWait.SpinOnce();

                    if (intLevel != e.ObjNew) return Task.FromResult<int>(0);

                    return _exportMgr.WriteAccessGroup(e.ObjNew, t);
                });
            }
        }

        /// <summary>
        /// Same pattern for departments, except that the parser table is searched by Id rather than
        /// Number.
        /// </summary>
        private void Spr_OnDepartmentDynamic(object sender, DynamicArgs<Department> e)
        {
            if (!_root.IsVirtualDynamic) return;

            if (e.ObjNew == null)
            {
                if (e.ObjOld.GetToken() != 0)
                    _root.ScheduleSprTask(t => _exportMgr.DeleteDepartment(e.ObjOld, t));
            }
            else if (e.ObjOld == null)
            {
                if (e.ObjNew.GetToken() == 0)
                    _root.ScheduleSprTask(t => _exportMgr.WriteDepartment(e.ObjNew, t));
            }
            else if (e.ObjNew.GetToken().Equals(e.ObjOld.GetToken()))
            {
                DateTime timestamp = DateTime.Now;
                _root.ScheduleSprTask(t =>
                {
                    var spinWait = new SpinWait();
                    Department intDept;
                    while (Spr.IntellectDepartments.TryGetValue(e.ObjNew.Id, out intDept) && DateTime.Now - timestamp < TimeSpan.FromMilliseconds(DYNAMIC_DELETE_TIMEOUT))
                        spinWait.SpinOnce();

                    if (intDept != e.ObjNew) return Task.FromResult<int>(0);

                    return _exportMgr.WriteDepartment(e.ObjNew, t);
                });
            }
        }

        /// <summary>
        /// Before the create, delete and update cases, queues DeleteCard for each card in the old
        /// list that is missing from the new one. A creation deletes no cards, because the old list
        /// is then empty.
        /// </summary>
        private void Spr_OnUserDynamic(object sender, DynamicArgs<User> e)
        {
            if (!_root.IsVirtualDynamic) return;

            int token = (e.ObjNew ?? e.ObjOld).GetToken();

            var oldCards = e.ObjOld == null ? Enumerable.Empty<User.Card>() : e.ObjOld.Cards;
            var newCards = e.ObjNew == null ? Enumerable.Empty<User.Card>() : e.ObjNew.Cards;

            // Except relies on the cards' equality and yields each distinct card once; when ObjNew
            // is null, every old card is queued for deletion.
            foreach (var deletedCard in oldCards.Except(newCards))
                _root.ScheduleSprTask(t => _exportMgr.DeleteCard(deletedCard, t));

            if (e.ObjNew == null)
            {
                Trace.TraceInformation("DYNAMIC:OBJ_PERSON:DELETE:OldToken={0}", e.ObjOld.GetToken());

                if (e.ObjOld.GetToken() != 0)
                {
                    _root.ScheduleSprTask(t => _exportMgr.DeleteEmployee(e.ObjOld, t));
                }
            }
            else if (e.ObjOld == null)
            {
                Trace.TraceInformation("DYNAMIC:OBJ_PERSON:CREATE:NewToken={0}", e.ObjNew.GetToken());

                if (e.ObjNew.GetToken() == 0)
                {
                    _root.ScheduleSprTask(t => _exportMgr.WriteEmployee(e.ObjNew, t));
                }
            }
            else if (e.ObjNew.GetToken() == e.ObjOld.GetToken())
            {
                // Equal tokens get the same delayed write as the other handlers, with the user
                // looked up by Id; differing tokens fall through to the last branch, which only
                // logs.
                Trace.TraceInformation("DYNAMIC:OBJ_PERSON:UPDATE:OldToken={0}:NewToken={1}", e.ObjOld.GetToken(), e.ObjNew.GetToken());

                DateTime timestamp = DateTime.Now;
                _root.ScheduleSprTask(t =>
                {
                    var spinWait = new SpinWait();
                    User intUser;
                    while (Spr.IntellectUsers.TryGetValue(e.ObjNew.Id, out intUser) && DateTime.Now - timestamp < TimeSpan.FromMilliseconds(DYNAMIC_DELETE_TIMEOUT))
                        spinWait.SpinOnce();

                    if (intUser != e.ObjNew) return Task.FromResult<int>(0);

                    return _exportMgr.WriteEmployee(e.ObjNew, t);
                });
            }
            else
                Trace.TraceInformation("DYNAMIC:OBJ_PERSON:NULL");
        }
    }
}
