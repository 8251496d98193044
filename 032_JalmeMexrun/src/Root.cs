/*
 * Keeps a remote web service and this device tree in step. User, level and time zone changes
 * raised by SprParser are turned into employee, template and schedule calls on Client, each
 * started with Task.Run. Socket events go the other way: the socket calls postMessage, which fills
 * _eventQueue, and doWork drains the queue and turns each event into messages for the root or a
 * Door. onInit and onSetParams start workAsync through tryToConnect, and that loop opens both
 * connections, logs in, subscribes, and starts again whenever a worker task ends or fails. GET_CFG
 * rebuilds the controller, door, entrance and group objects, and the _atWork flag keeps two
 * configuration runs from overlapping.
 */
using ITV;
using ITV.Internals;
using ITV.Logger;
using ITV.Misc;
using JalmeMex.run.DeviceFinder;
using JalmeMex.run.Devices;
using JalmeMex.run.Properties;
using JalmeMex.run.Transport;
using JalmeMex.run.Utils;
using SharpUtils;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;

namespace JalmeMex.run
{
    /// <summary>
    /// The state is split between the connection objects (Client, ApiConnection, SocketConnection),
    /// which are replaced on each connection attempt, and the loop bookkeeping in _cts, _task,
    /// _atWork and _eventQueue.
    /// </summary>
    internal class Root : JalmeMexTreeBase
    {
        #region Dynamic

        /// <summary>
        /// Picks the action by which of the two objects is null: only old means delete, both mean
        /// rewrite, and every other case, including a new user with no old one, means write. The
        /// work runs on the thread pool and is not awaited, so the caller returns at once, and each
        /// task method catches and reports its own errors.
        /// </summary>
        private void onUserDynamic(object sender, DynamicArgs<User> e)
        {
            // Changes that arrive while the web service connection is down, or while the
            // acs_dynamic parameter is off, are dropped, not queued for later.
            if(!ApiConnection.IsConnected) return;
            if(!DynamicEnabled) return;
            if (e.ObjOld != null && e.ObjNew == null)
            {
                Task.Run(async () => await deleteUserFromDevice(e.ObjOld));
            }
            else if(e.ObjOld != null && e.ObjNew != null)
            {
                Task.Run(async () => await rewriteUserToDevice(e.ObjNew));
            }
            else
            {
                Task.Run(async () => await writeUserToDevice(e.ObjNew));
            }
        }

        /// <summary>
        /// addEmployeeAsync has to run first, because findAeosId then finds the new employee by the
        /// personnel number just written and returns the server id that the access level, card and
        /// photo steps attach to. If any step throws, the remaining steps are skipped and only the
        /// generic UserAddError message is sent.
        /// </summary>
        private async Task writeUserToDevice(User objNew)
        {
            try
            {
                EmployeeInfo emp = new EmployeeInfo
                {
                    LastName = objNew.Name,
                    PersonnelNo = objNew.Id
                };
                await Client.addEmployeeAsync(emp);

                var photographedUser = await findAeosId(objNew);
                await addAccessLevels(objNew, photographedUser);

                // A null or empty card list skips the card step. addCard also returns early on its
                // own when the server id is 0.
                if (objNew.Cards != null && objNew.Cards.Count > 0)
                {
                    await addCard(objNew, photographedUser.AeosId);
                }
                // sendImg gets the default rewrite=false here, so no earlier photo is removed
                // before the upload.
                await sendImg(objNew, photographedUser);
                
                SendMessage("SYS_MSG", string.Format(Resources.UserAdded, objNew.Name));
            }
            catch (Exception ex)
            {
                Logging.Error($"User writing error. {ex.Message}");
                SendMessage("SYS_MSG", Resources.UserAddError);
            }
        }

        /// <summary>
        /// Unlike writeUserToDevice, the server id is looked up before the change call, because
        /// changeEmployeeAsync finds the employee by Id. IdSpecified marks the Id as present in the
        /// serialized request. Cards are only added, never removed, so a card dropped from the user
        /// stays assigned on the server.
        /// </summary>
        private async Task rewriteUserToDevice(User objNew)
        {
            try
            {
                var photographedUser = await findAeosId(objNew);

                EmployeeInfo info = new EmployeeInfo
                {
                    Id = photographedUser.AeosId,
                    IdSpecified = true,
                    LastName = objNew.Name,
                    PersonnelNo = objNew.Id
                };
                await Client.changeEmployeeAsync(info);

                if (objNew.Cards != null && objNew.Cards.Count > 0)
                {
                    await addCard(objNew, photographedUser.AeosId);
                }
                // With rewrite=false, sendImg does not remove the current photo before uploading
                // the new file.
                await sendImg(objNew, photographedUser, false);
                await addAccessLevels(objNew, photographedUser);

                SendMessage("SYS_MSG", string.Format(Resources.UserRewrited, objNew.Name));
            }
            catch (Exception ex)
            {
                Logging.Error($"Carrier changing error. {ex.Message}");
                SendMessage("SYS_MSG", Resources.UserRewriteError);
            }
        }

        /// <summary>
        /// A server id of 0 means no employee matched the personnel number. It is also what
        /// findAeosId returns after its own error, so both cases end with UserDeleteError. The
        /// photo is removed before the employee. The rewrite flag only changes which messages are
        /// sent, and the only call in this file passes the default false.
        /// </summary>
        private async Task deleteUserFromDevice(User objOld, bool rewrite = false)
        {
            try
            {
                var photographedUser = await findAeosId(objOld);
                if (photographedUser.AeosId != 0)
                {
                    if (photographedUser.AeosPhotoId != 0)
                    {
                        await aeosImgDelete(photographedUser);
                    }
                    await Client.removeEmployeeAsync(photographedUser.AeosId);
                    if (!rewrite)
                    {
                        SendMessage("SYS_MSG", string.Format(Resources.UserDeleted, objOld.Name));
                    }
                }
                else
                {
                    SendMessage("SYS_MSG", Resources.UserDeleteError);
                }
            }
            catch (Exception ex)
            {
                Logging.Error($"Carrier deleting error. {ex.Message}");
                if (rewrite)
                {
                    SendMessage("SYS_MSG", Resources.UserRewriteError);
                }
                else
                {
                    SendMessage("SYS_MSG", Resources.UserDeleteError);
                }
            }
        }
                
        /// <summary>
        /// Builds the carrier's online authorisation from the user's levels. Template description
        /// "0" is reserved for the empty template that createNeverTemplate makes, and is created on
        /// first use. Any other level is matched to a template whose description is the level
        /// number. Every authorisation runs from now until fifty years from now.
        /// </summary>
        private async Task addAccessLevels(User objNew, PhotographedUser photographedUser)
        {
            TemplateInfo templateInfo = await findTemplateInAeos("0");
            if (templateInfo == null)
            {
                await createNeverTemplate();
            }

            var templateAuthList = new List<TemplateAuthorisationOnline>();
            // A user marked as always-level gets the same empty "0" template as a never-level
            // user, plus a NoAlways message. No template in this code grants every entrance.
            if (objNew.IsAlwaysLevel || objNew.IsNeverLevel)
            {
                if(objNew.IsAlwaysLevel)
                    SendMessage("SYS_MSG", Resources.NoAlways);

                // Looked up again instead of reusing templateInfo, so a template created just
                // above is found with its server Id.
                var currentTemplate = await findTemplateInAeos("0");
                if (currentTemplate != null)
                {
                    templateAuthList.Add(new TemplateAuthorisationOnline
                    {
                        Enabled = true,
                        TemplateId = currentTemplate.Id,
                        DateFrom = DateTime.Now,
                        DateUntil = DateTime.Now.AddYears(50),
                        DateUntilSpecified = true
                    });
                }
            }
            else
            {
                // Each returned level number is matched to a template by description. A level with
                // no template on the server is reported with CannotFindTemplate and skipped, and
                // the remaining levels are still added.
                var levelNumbers = SprParser.Get().GetLevels(objNew, true);
                foreach (var levelNumber in levelNumbers)
                {
                    var currentTemplate = await findTemplateInAeos(levelNumber.Number.ToString());

                    if (currentTemplate == null)
                    {
                        SendMessage("SYS_MSG", Resources.CannonFindTemplate);
                        continue;
                    }

                    templateAuthList.Add(new TemplateAuthorisationOnline
                    {
                        Enabled = true,
                        TemplateId = currentTemplate.Id,
                        DateFrom = DateTime.Now,
                        DateUntil = DateTime.Now.AddYears(50),
                        DateUntilSpecified = true
                    });
                }
            }

            // If no template matched, no profile request is sent and the carrier keeps whatever
            // profile it already had on the server.
            if (templateAuthList.Count > 0)
            {
                AuthorisationOnline authOnline = new AuthorisationOnline()
                {
                    TemplateAuthorisation = templateAuthList.ToArray()
                };

                // The profile is tied to the carrier through the server id from findAeosId, not
                // through the personnel number.
                ProfileInfo info = new ProfileInfo
                {
                    CarrierId = photographedUser.AeosId,
                    AuthorisationOnline = authOnline
                };

                var resp = await Client.changeCarrierProfileAsync(info);
            }
        }
                
        #endregion

        #region Level Dynamic

        /// <summary>
        /// Same dispatch as onUserDynamic. For a changed level, the device is only rewritten when
        /// the access point lists differ, so a change that leaves every access point as it was (for
        /// example a new level name) never reaches the server.
        /// </summary>
        private void onLevelDynamic(object sender, DynamicArgs<Level> e)
        {
            if(!ApiConnection.IsConnected) return;
            if (!DynamicEnabled) return;

            if (e.ObjOld != null && e.ObjNew == null)
            {
                Task.Run(async () => await deleteAccProfileFromDevice(e.ObjOld));
            }
            else if (e.ObjOld != null && e.ObjNew != null)
            {
                // Each access point becomes a six-field tuple so that SequenceEqual compares field
                // values, not object references. The comparison follows list order: the same
                // points in a different order count as a change and cause a rewrite.
                var currentApList = new List<Tuple<bool, bool, string, bool, int, string>>();
                var oldApList = new List<Tuple<bool, bool, string, bool, int, string>>();

                foreach (var accessPoint in e.ObjNew.AccessPoints)
                {
                    currentApList.Add(
                        new Tuple<bool, bool, string, bool, int, string>(
                            accessPoint.Arm, accessPoint.Disarm, accessPoint.Id,
                            accessPoint.NotDownload, accessPoint.TimeZone, accessPoint.Type));
                }

                foreach (var accessPoint in e.ObjOld.AccessPoints)
                {
                    oldApList.Add(
                        new Tuple<bool, bool, string, bool, int, string>(
                            accessPoint.Arm, accessPoint.Disarm, accessPoint.Id,
                            accessPoint.NotDownload, accessPoint.TimeZone, accessPoint.Type));
                }

                if (currentApList.SequenceEqual(oldApList))
                {
                    return;
                }
                Task.Run(async () => await rewriteAccProfileToDevice(e.ObjNew));
            }
            else
            {
                Task.Run(async () => await writeAccProfileToDevice(e.ObjNew));
            }
        }

        /// <summary>
        /// Templates are keyed by the level number held in their Description. If one with that
        /// number already exists, the add turns into a rewrite that is still reported with the
        /// "added" texts. Otherwise a new template is built and added.
        /// </summary>
        private async Task writeAccProfileToDevice(Level objNew)
        {
            var isTemplatePresent = await findTemplateInAeos(objNew.Number.ToString());

            if (isTemplatePresent != null)
            {
                await rewriteAccProfileToDevice(objNew, true);

                return;
            }

            var tempInfo = await getTemplateInfo(objNew);
            if (tempInfo == null)
            {
                Logging.Error("Template info is null.");
                if (tempInfo == null)
                    return;
            }

            // An exception from the add call is logged and reported with a fixed English text, and
            // the method returns without a retry.
            addTemplateResponse addTemplateResult;
            try
            {
                addTemplateResult = await Client.addTemplateAsync(tempInfo);
            }
            catch (Exception e)
            {
                Logging.Error(e.Message);
                SendMessage("SYS_MSG", "Error when trying to write a template.");
                return;
            }
            // A null response, or a response with a null TemplateResult, gets the same fixed error
            // text as an exception.
            if (addTemplateResult != null && addTemplateResult.TemplateResult != null)
            {
                sendResult(tempInfo.Name, addTemplateResult, Resources.TemplateAdded, Resources.TemplateWasNotAdded);
            }
            else
            {
                SendMessage("SYS_MSG", "Error when trying to write a template.");
            }
        }

        /// <summary>
        /// Only the item list of the template found on the server is replaced. Its Id, name and
        /// other fields are sent back as found, so changeTemplateAsync updates the existing
        /// template and does not create a new one. reportAsAdd only chooses between the "added" and
        /// "changed" message texts.
        /// </summary>
        private async Task rewriteAccProfileToDevice(Level objNew, bool reportAsAdd=false)
        {
            var currentTemplate = await findTemplateInAeos(objNew.Number.ToString());
            if (currentTemplate == null)
            {
                Logging.Error("Cannot find the template.");
                return;
            }

            var tempInfo = await getTemplateInfo(objNew);
            // The entrance and schedule pairs just built from the level's access points overwrite
            // the template's current items.
            currentTemplate.TemplateItem = tempInfo.TemplateItem;
            if (tempInfo == null)
            {
                Logging.Error("Template info is null.");
                if (tempInfo == null)
                    return;
            }

            // An exception here is only logged and no message is sent, unlike the add path in
            // writeAccProfileToDevice.
            changeTemplateResponse changeTempResult;
            try
            {
                changeTempResult = await Client.changeTemplateAsync(currentTemplate);
            }
            catch (Exception e)
            {
                Logging.Error(e.Message);
                return;
            }
            if (changeTempResult != null)
            {                
                if (reportAsAdd)
                {
                    sendResult(tempInfo.Name, changeTempResult, Resources.TemplateAdded, Resources.TemplateWasNotAdded);
                }
                else
                {
                    sendResult(tempInfo.Name, changeTempResult, Resources.TemplateChanged, Resources.TemplateWasNotChanged);
                }
            }
            else
            {
                SendMessage("SYS_MSG", "Error when trying to rewrite a template.");
            }
        }

        /// <summary>
        /// The name is read before the remove call, so the result message still names the template
        /// after it is gone. A level with no matching template is only logged.
        /// </summary>
        private async Task deleteAccProfileFromDevice(Level objOld)
        {
            var tempInfo = await findTemplateInAeos(objOld.Number.ToString());
            if (tempInfo == null)
            {
                Logging.Error("Cannot delete the template.");
                return;
            }

            var oldName = tempInfo.Name;
            var removeTempResult = await Client.removeTemplateAsync(tempInfo.Id);
            sendResult(oldName, removeTempResult, Resources.TemplateDeleted, Resources.TemplateWasNotDeleted);
        }

        /// <summary>
        /// The description is passed as the search filter, and the returned list is then checked
        /// again for an exact description match. The first exact match is returned, or null when
        /// there is none. For example, level 12 looks for description "12", and a template
        /// described as "120" is not returned.
        /// </summary>
        private async Task<TemplateInfo> findTemplateInAeos(string levelNumber)
        {
            TemplateInfo templateTemplate = new TemplateInfo { Description = levelNumber };
            TemplateSearchInfo templateSearchInfo = new TemplateSearchInfo { TemplateInfo = templateTemplate };
            var findTempResult = await Client.findTemplateAsync(templateSearchInfo);
            return findTempResult.TemplateList.FirstOrDefault(t => t.Description == levelNumber);
        }

        /// <summary>
        /// Builds a template from a level with one item per usable access point, each allowing one
        /// entrance under one schedule. For a JALMEMEX_DOOR point, the code finds the tree Door
        /// whose CoreId is the point Id, then the server access point whose numeric Id equals the
        /// door's GetId(), then that access point's entrance, then the schedule whose description
        /// is the point's TimeZone number. A point that fails any of these steps is skipped without
        /// a message. Points of any other type are ignored.
        /// </summary>
        private async Task<TemplateInfo> getTemplateInfo(Level objNew)
        {
            List<TemplateItem> templateItems = new List<TemplateItem>();

            foreach (var point in objNew.AccessPoints)
            {
                if (point.Type == "JALMEMEX_DOOR")
                {
                    var intellectAccessPoint = FindFirstChild<Door>(d => d.CoreId == point.Id, true);
                    if (intellectAccessPoint != null)
                    {
                        // The search object sets no access point fields, and the matching is then
                        // done on the returned list by Id. All three searches are repeated for
                        // every access point of the level.
                        AccessPointSearchInfo accessPointSearchInfo = new AccessPointSearchInfo { AccessPointInfo = new AccessPointSearchInfoAccessPointInfo { } };
                        var findAccessPointResult = await Client.findAccessPointAsync(accessPointSearchInfo);

                        long localId;
                        // The link between a tree Door and a server access point is the door's
                        // GetId() read as a long. A door whose id is not numeric contributes no
                        // item.
                        if (long.TryParse(intellectAccessPoint.GetId(), out localId))
                        {
                            var aeosAccessPoint = findAccessPointResult.AccessPointList.FirstOrDefault(p => p.Id == localId);

                            EntranceSearchInfo entranceSearchInfo = new EntranceSearchInfo { EntranceInfo = new EntranceInfo() };
                            var findEntranceResult = await Client.findEntranceAsync(entranceSearchInfo);
                            // The null check in the predicate makes the entrance lookup give null
                            // when the access point was not found, so that point is skipped.
                            var currentEntrance = findEntranceResult.EntranceList.FirstOrDefault(e => aeosAccessPoint != null && e.Id == aeosAccessPoint.EntranceId);

                            if (currentEntrance != null)
                            {
                                DayTimeScheduleInfo dayTimeScheduleInfo = new DayTimeScheduleInfo();
                                var findDayTimeScheduleResult = await Client.findDayTimeScheduleAsync(dayTimeScheduleInfo);
                                if (findDayTimeScheduleResult != null && findDayTimeScheduleResult.DayTimeScheduleList.Count() != 0)
                                {
                                    // Schedules are matched by description, which getScheduleInfo
                                    // sets to the time zone number. Time zone 3 therefore needs a
                                    // schedule described as "3", written earlier by
                                    // writeTimeZoneToDevice.
                                    var currentTimeZone = findDayTimeScheduleResult.DayTimeScheduleList.FirstOrDefault(s => s.Description == point.TimeZone.ToString());

                                    if (currentTimeZone != null)
                                    {
                                        try
                                        {
                                            TemplateItem tempItem = new TemplateItem
                                            {
                                                SubjectId = currentEntrance.Id,
                                                SubjectIdSpecified = true,
                                                ScheduleId = currentTimeZone.Id,
                                                ScheduleIdSpecified = true,
                                                AuthorisationType = AuthSubject.Entrance,
                                                AuthorisationTypeSpecified = true
                                            };

                                            templateItems.Add(tempItem);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logging.Error($"Failed to add item. {ex.Message}");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Description carries the level number. That is the key findTemplateInAeos matches on
            // later. For level 7, Description is "7" and Name is the prefix followed by 7.
            var tempInfo = new TemplateInfo
            {
                Name = $"IntellectAccessLevel_{objNew.Number}",
                Description = objNew.Number.ToString(),
                UnitOfAuthType = UnitOfAuthType.OnLine,
                TemplateItem = templateItems.ToArray()
            };
            return tempInfo;
        }

        /// <summary>
        /// Chooses a format string only by whether the response object is null, and puts the name
        /// into {0}. The contents of the response are not checked.
        /// </summary>
        private void sendResult<H>(string name, H result, string okFormat, string failedFormat) 
            where H : class
        {
            if (result != null)
            {
                SendMessage("SYS_MSG", string.Format(okFormat, name));
            }
            else
            {
                SendMessage("SYS_MSG", string.Format(failedFormat, name));
            }
        }
        #endregion


        #region Time Zone

        /// <summary>
        /// Same dispatch as onLevelDynamic. Time zone changes are detected by comparing (begin,
        /// end, day mask) tuples in list order, so a change to any other field is not sent to the
        /// server.
        /// </summary>
        private void onTimeZoneDynamic(object sender, DynamicArgs<Timezone> e)
        {
            if(!ApiConnection.IsConnected) return;
            if (!DynamicEnabled) return;

            if (e.ObjOld != null && e.ObjNew == null)
            {
                Task.Run(async () => await deleteTimeZoneFromDevice(e.ObjOld));
            }
            else if (e.ObjOld != null && e.ObjNew != null)
            {
                var currentIntervals = new List<Tuple<DateTime, DateTime, int>>();
                var oldIntervals = new List<Tuple<DateTime, DateTime, int>>();

                foreach (var interval in e.ObjNew.Intervals)
                {
                    currentIntervals.Add(new Tuple<DateTime, DateTime, int>(interval.BeginTime, interval.EndTime, interval.Day));
                }

                foreach (var interval in e.ObjOld.Intervals)
                {
                    oldIntervals.Add(new Tuple<DateTime, DateTime, int>(interval.BeginTime, interval.EndTime, interval.Day));
                }
                if (currentIntervals.SequenceEqual(oldIntervals))
                {
                    return;
                }
                Task.Run(async () => await rewriteTimeZoneToDevice(e.ObjNew));
            }
            else
            {
                Task.Run(async () => await writeTimeZoneToDevice(e.ObjNew));
            }
        }

        /// <summary>
        /// Schedules are keyed by the time zone number in their Description. When the add fails
        /// with an exception message containing "NotUniqueException", the schedule is treated as
        /// already present and is rewritten, with the "added" texts. Any other error is only
        /// logged.
        /// </summary>
        private async Task writeTimeZoneToDevice(Timezone objNew)
        {
            var schedInfo = getScheduleInfo(objNew);
            addDayTimeScheduleResponse addSched;
            try
            {
                addSched = await Client.addDayTimeScheduleAsync(schedInfo);
                sendResult(schedInfo.Name, addSched, Resources.ScheduleAdded, Resources.ScheduleWasNotAdded);
            }
            catch (Exception e)
            {
                Logging.Error($"Write TZ exception. {e.Message}");
                if (e.Message.Contains("NotUniqueException"))
                {
                    // The rewrite is started as its own task and not awaited, so this method
                    // returns before the rewrite finishes.
                    Task.Run(async () => await rewriteTimeZoneToDevice(objNew, true));
                }
            }
        }

        /// <summary>
        /// Only DayPeriod is replaced on the schedule found on the server, so its Id and name are
        /// kept and changeDayTimeScheduleAsync updates it in place. Every exception, including one
        /// from the search, ends in the fixed English error text.
        /// </summary>
        private async Task rewriteTimeZoneToDevice(Timezone objNew, bool reportAsAdd=false)
        {
            changeDayTimeScheduleResponse changeSched;
            try
            {
                var curSchedInfo = await findScheduleInAeos(objNew.Number.ToString());
                if(curSchedInfo == null)
                {
                    Logging.Error("Cannot find schedule.");
                    return;
                }
                var scheduleInfo = getScheduleInfo(objNew);
                if (scheduleInfo == null)
                {
                    Logging.Error("Schedule info is null.");
                    return;
                }
                curSchedInfo.DayPeriod = scheduleInfo.DayPeriod;

                changeSched = await Client.changeDayTimeScheduleAsync(curSchedInfo);
                if (reportAsAdd)
                {
                    sendResult(scheduleInfo.Name, changeSched, Resources.ScheduleAdded, Resources.ScheduleWasNotAdded);
                }
                else
                {
                    sendResult(scheduleInfo.Name, changeSched, Resources.ScheduleChanged, Resources.ScheduleWasNotChanged);
                }
            }
            catch (Exception e)
            {
                SendMessage("SYS_MSG", "Error while rewriting schedule.");
                Logging.Error(e.Message);
            }
        }
        /// <summary>
        /// The name and Id are taken before the remove call, for the result message and the
        /// request. withMessage only suppresses the report, and the only caller here uses the
        /// default true.
        /// </summary>
        private async Task deleteTimeZoneFromDevice(Timezone objOld, bool withMessage=true)
        {
            var Sched = await findScheduleInAeos(objOld.Number.ToString());
            if (Sched == null)
            {
                Logging.Error("No schedule.");
                return;
            }

            var oldName = Sched.Name;
            long id = Sched.Id;

            var removeSched = await Client.removeDayTimeScheduleAsync(id);
            if (withMessage)
            {
                sendResult(oldName, removeSched, Resources.ScheduleDeleted, Resources.ScheduleWasNotDeleted);
            }
        }

        /// <summary>
        /// Same pattern as findTemplateInAeos: search by description, then keep only the first
        /// entry whose description matches exactly, or return null.
        /// </summary>
        private async Task<DayTimeScheduleInfo> findScheduleInAeos(string number)
        {
            DayTimeScheduleInfo info = new DayTimeScheduleInfo
            {
                Description = number
            };

            var findSched = await Client.findDayTimeScheduleAsync(info);

            return findSched.DayTimeScheduleList.FirstOrDefault(s => s.Description == number);
        }

        /// <summary>
        /// Turns a time zone into a weekly schedule. Each interval's Day value is a bit mask in
        /// which bit n stands for day n, and each set bit becomes one period on that day with the
        /// interval's start and end hour and minute. Example: Day 5 (binary 101) with 08:00 to
        /// 17:30 gives two periods, day 0 and day 2, both 08:00 to 17:30. A null time zone or null
        /// interval list gives one period from day 0 at 00:00 to day 6 at 00:00, described as
        /// "always".
        /// </summary>
        private static DayTimeScheduleInfo getScheduleInfo(Timezone objNew)
        {
            var dayPeriods = new List<DayPeriodInfo>();
            var nameAddition = string.Empty;
            if (objNew == null || objNew.Intervals == null)
            {
                nameAddition = "always";
                var daytimeSchedPeriod = new DayPeriodInfo
                {
                    StartDay = 0,
                    StartHour = 0,
                    StartMinute = 0,
                    EndDay = 6,
                    EndHour = 0,
                    EndMinute = 0
                };
                dayPeriods.Add(daytimeSchedPeriod);
            }
            else
            {
                // The number becomes the Description, which findScheduleInAeos and getTemplateInfo
                // look schedules up by.
                nameAddition = objNew.Number.ToString();
                foreach (var interval in objNew.Intervals)
                {
                    int currentFlg = interval.Day;
                    int currentDay = 0;
                    // Trace for Day 6 (binary 110): the flag is 6 for day 0 (low bit clear,
                    // skipped), 3 for day 1 (added), 1 for day 2 (added), then 0 ends the loop.
                    // The highest set bit decides how many days are checked.
                    while (currentFlg != 0)
                    {
                        DayPeriodInfo dayPeriod = new DayPeriodInfo();
                        if ((currentFlg & 1) == 1)
                        {
                            dayPeriod.StartHour = interval.BeginTime.Hour;
                            dayPeriod.StartMinute = interval.BeginTime.Minute;
                            dayPeriod.EndHour = interval.EndTime.Hour;
                            dayPeriod.EndMinute = interval.EndTime.Minute;
                            dayPeriod.StartDay = currentDay;
                            dayPeriod.EndDay = currentDay;
                            dayPeriods.Add(dayPeriod);
                        }
                        // For a non-negative mask, dividing by two shifts it right one bit, so the
                        // next pass tests the next day's bit.
                        currentFlg /= 2;
                        currentDay++;
                    }
                }
            }

            DayTimeScheduleInfo scheduleInfo = new DayTimeScheduleInfo
            {
                Name = $"IntellectSchedule_{nameAddition}",
                Description = nameAddition,
                Type = "Week",
                DayPeriod = dayPeriods.ToArray()
            };

            return scheduleInfo;
        }
        #endregion

        #region Receive

        /// <summary>
        /// Returns the server's employee id and first photo id for a user, found by personnel
        /// number. 0 in either field means not found. An exception gives (0, 0) after a
        /// UserFindError message, so callers cannot tell a failed search from a missing employee.
        /// </summary>
        private async Task<PhotographedUser> findAeosId(User userObj)
        {
            try
            {
                EmployeeSearchInfo empSearchInfo = new EmployeeSearchInfo();
                EmployeeInfo employeeInfo = new EmployeeInfo
                {
                    PersonnelNo = userObj.Id
                };
                empSearchInfo.EmployeeInfo = employeeInfo;

                var getEmp = await Client.findEmployeeAsync(empSearchInfo);
                // Both ids are taken from the first entry whose personnel number matches, and a
                // missing match gives 0. A photo id of 0 means the user has no photo.
                var match = getEmp.EmployeeList.FirstOrDefault(e => e.EmployeeInfo.PersonnelNo == userObj.Id);
                var result = new PhotographedUser(
                    match != null ? match.EmployeeInfo.Id : 0,
                    match != null && match.FirstPhoto != null ? match.FirstPhoto.Id : 0);
                return result;
            }
            catch (Exception e)
            {
                Logging.Error($"Carrier searching error. {e.Message}");
                SendMessage("SYS_MSG", Resources.UserFindError);
                return new PhotographedUser(0, 0);
            }
        }

        /// <summary>
        /// The template with description "0" has an empty item list, so a carrier given it gets no
        /// entrance authorisations. addAccessLevels relies on the "0" description to find it again.
        /// </summary>
        private async Task createNeverTemplate()
        {
            var neverTemplate = new TemplateInfo
            {
                Name = "Never",
                Description = "0",
                UnitOfAuthType = UnitOfAuthType.OnLine,
                TemplateItem = new TemplateItem[] { }
            };
            await Client.addTemplateAsync(neverTemplate);
        }

        /// <summary>
        /// Every card uses the same identifier type, the first one the server returns for an empty
        /// filter. A type id of 0, whether from an empty list or a failed search, stops the whole
        /// card step with NoIdentifier. Cards are assigned one at a time, and a failed card sends
        /// CardLinkFailed and moves on to the next.
        /// </summary>
        private async Task addCard(User objNew, long aeosCarrierId)
        {
            if (aeosCarrierId == 0)
            {
                return;
            }

            long typeId = 0;

            IdentifierTypeInfo[] identifierTypeSearchInfo = new IdentifierTypeInfo[] { };

            try
            {
                var info = new IdentifierTypeInfo();
                // Unlike the other Client calls in this file, this lookup is the synchronous
                // version.
                identifierTypeSearchInfo = Client.findIdentifierType(info);
                if (identifierTypeSearchInfo != null && identifierTypeSearchInfo.Count() > 0)
                {
                    typeId = identifierTypeSearchInfo.First().Id;
                }
            }
            catch (Exception e)
            {
                SendMessage("SYS_MSG", Resources.IdTypeSearchFailed);
                Logging.Error($"Identifier type search error. {e.Message}");
            }

            if (typeId == 0)
            {
                SendMessage("SYS_MSG", Resources.NoIdentifier);
                return;
            }

            foreach (var card in objNew.Cards)
            {
                var transCard = cardCodeToLong(card);
                try
                {
                    CarrierIdentifierData carrIdentData = new CarrierIdentifierData
                    {
                        CarrierId = aeosCarrierId,
                        IdentifierType = typeId,
                        BadgeNumber = transCard
                    };

                    await Client.assignTokenAsync(carrIdentData);
                }
                catch (Exception)
                {
                    SendMessage("SYS_MSG", Resources.CardLinkFailed);
                }
            }
        }

        /// <summary>
        /// Builds the badge number text from a card's facility and code. The facility must parse as
        /// a byte (0 to 255) and the code as an int, and a failed parse leaves 0. With facility 0
        /// and a code above 65535, the code is used as it is. Otherwise the low 16 bits of the code
        /// are combined with the facility shifted 16 bits left. Example: facility 12, code 3456
        /// gives 12 × 65536 + 3456 = 789888. Facility 0, code 70000 gives "70000".
        /// </summary>
        private static string cardCodeToLong(User.Card card)
        {
            byte.TryParse(card.Facility, out var fasility);
            int.TryParse(card.Code, out var code);

            if (fasility == 0 && (code > ushort.MaxValue))
            {
                return code.ToString();
            }

            // Shift binds tighter than &, and & tighter than |, so this reads as (code & 0xFFFF) |
            // (fasility << 16). A code above 65535 with a non-zero facility loses its high bits.
            int result = code & 0x0000FFFF | fasility << 16;
            return result.ToString();
        }

        /// <summary>
        /// Uploads the photo stored as &lt;user id&gt;.bmp in the Bmp\Person folder under
        /// AppSetting.IntellectRoot.Root. If that file is not there, nothing happens and no message
        /// is sent. When rewrite is set and the carrier already has a photo, that photo is removed
        /// before the upload. Directory.GetFiles runs outside the try, so a missing folder throws
        /// to the caller.
        /// </summary>
        private async Task sendImg(User objNew, PhotographedUser aeosCarrierId, bool rewrite = false)
        {
            string imgDirectoryPath = Path.Combine(AppSetting.IntellectRoot.Root, "Bmp", "Person");

            string[] files = Directory.GetFiles(imgDirectoryPath);

            var fullImgAddress = Path.Combine(imgDirectoryPath, $"{objNew.Id}.bmp");
            // The file list is compared with the built path as exact strings, so a path that
            // differs only in letter case or separators counts as missing.
            if (files.Contains(fullImgAddress))
            {
                try
                {
                    if (rewrite && aeosCarrierId.AeosPhotoId != 0)
                    {
                        await aeosImgDelete(aeosCarrierId);
                    }

                    // The file is loaded as a Bitmap and saved again as BMP bytes, so the upload
                    // is always in BMP format.
                    var tempImg = toByteArray(new Bitmap(fullImgAddress), ImageFormat.Bmp);
                    CarrierImageAddImage image = new CarrierImageAddImage { Type = "Photo", Picture = tempImg };
                    CarrierImageAdd addImage = new CarrierImageAdd { CarrierId = aeosCarrierId.AeosId, Image = image };

                    await Client.addCarrierImageAsync(addImage);
                }
                catch (Exception e)
                {
                    Logging.Error($"Photo upload error. {e.Message}");
                    // For a message size error, the text between the first "(" and the first ")"
                    // of the exception message, normally the size limit, is put into ImgTooLarge.
                    // For example, "...incoming messages (65536) has been exceeded" gives "65536".
                    if (e.Message.Contains("The maximum message size quota for incoming messages"))
                    {
                        var firstChar = '(';
                        var secondChar = ')';
                        var first = e.Message.IndexOf(firstChar) + 1;
                        var second = e.Message.IndexOf(secondChar);
                        var size = e.Message.Substring(first, second - first);
                        SendMessage("SYS_MSG", string.Format(Resources.ImgTooLarge, size));
                    }
                    else
                    {
                        SendMessage("SYS_MSG", Resources.ImgError);
                    }
                }
            }
        }

        /// <summary>
        /// The photo is identified by both the carrier's server id and the photo id, so findAeosId
        /// must have run first.
        /// </summary>
        private async Task aeosImgDelete(PhotographedUser aeosCarrierId)
        {
            CarrierImageRemove removeImage = new CarrierImageRemove
            {
                CarrierId = aeosCarrierId.AeosId,
                ImageId = aeosCarrierId.AeosPhotoId
            };

            await Client.removeCarrierImageAsync(removeImage);
        }

        /// <summary>
        /// The stream is disposed when the method returns, and ToArray copies its contents out
        /// first.
        /// </summary>
        private byte[] toByteArray(Bitmap image, ImageFormat format)
        {
            using (var memoryStream = new MemoryStream())
            {
                image.Save(memoryStream, format);
                return memoryStream.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// Replaced on every connection attempt in tryToConnectViaApi. The dynamic handlers check
        /// its IsConnected before doing any work.
        /// </summary>
        public Transport.Connection ApiConnection { get; private set; }
        public SocketConnection SocketConnection { get; private set; }
        public string Login { get; private set; }
        public string Pass { get; private set; }
        public string Address { get; private set; }
        public string Port { get; private set; }
        public string SocketPort { get; private set; }
        /// <summary>
        /// Read from the parameters on every access, so a change to acs_dynamic takes effect
        /// without a reconnect.
        /// </summary>
        internal bool DynamicEnabled => ItvParams.GetParamAsBool("acs_dynamic");
        /// <summary>
        /// A missing or unparsable log_mark gives DateTime.MinValue.
        /// </summary>
        public DateTime LastLog => DateTime.TryParse(ItvParams.GetParam("log_mark"), out var lastLogTime) ? lastLogTime : DateTime.MinValue;
        internal AeosWebServiceTypeClient Client { get; private set; }

        /// <summary>
        /// Description types for which processGeEvent sets the matching door's Alarm state and
        /// sends ALARM, after the connection codes have been checked.
        /// </summary>
        private List<string> alarmMessagesList = new List<string>
        {
            "1005",
            "1006",
            "1007",
            "1008",
            "1043",
            "1045",
            "1092",
            "1093",
            "1094",
            "1095",
            "1103",
            "1104",
            "1120",
            "1127",
            "1200",
            "1233",
            "1234",
            "1235",
            "1236",
            "1237",
            "1238",
            "1239",
            "1241",
            "1243",
            "1245",
            "1246",
            "1247",
            "1248",
            "1249",
            "1253",
            "1268",
            "1277",
            "1323",
            "1326",
            "1329",
            "1409",
            "1411",
            "1412",
            "1416",
            "1419",
            "1420",
            "1444",
            "1445",
            "1451",
            "1459",
            "1622"

        };

        /// <summary>
        /// Cancels the current connection loop. tryToConnect cancels it and puts a new source in
        /// its place on every restart.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// The chain of connection loops. Each new workAsync is added as a continuation of the
        /// previous one, so at most one loop runs at a time.
        /// </summary>
        private Task _task;
        /// <summary>
        /// Stops a second GET_CFG or SET_CFG from starting while one is running. A reconnect or a
        /// parameter change clears it.
        /// </summary>
        private bool _atWork;

        /// <summary>
        /// Filled by postMessage on the socket's side and emptied by doWork. The concurrent queue
        /// keeps arrival order and allows the two sides to run on different threads.
        /// </summary>
        private IProducerConsumerCollection<string> _eventQueue;



        internal Root(string id, CreateChildDelegate childFactory) : base(id, childFactory)
        {
            _eventQueue = new ConcurrentQueue<string>();
        }


        /// <summary>
        /// The order matters: the configuration is parsed and the parser handlers are attached
        /// before the connection starts, and _task starts as an already finished task, so the first
        /// workAsync continuation runs at once. Connection settings come from the init message.
        /// </summary>
        protected override void onInit(Msg message)
        {
            TreeBase.SendMessage(CoreMessageHelper.GetUpdateObjectMessage(CoreType, CoreId, new Dictionary<string, object> { { "dynamic", 1 } }));
            SprParser.Get().ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays");
            var parser = SprParser.Get();
            parser.OnUserDynamic += onUserDynamic;
            parser.OnLevelDynamic += onLevelDynamic;
            parser.OnTimeZoneDynamic += onTimeZoneDynamic;
            Login = message.GetParam("login");
            Pass = message.GetParam("pass");
            Address = message.GetParam("ip_address");
            Port = message.GetParam("port");
            SocketPort = message.GetParam("socket_port");
            State = new DeviceState();
            _cts = new CancellationTokenSource();
            _atWork = false;
            _task = Task.FromResult(0);
            // tryToConnect cancels the source made two lines above and creates another before
            // starting the loop.
            tryToConnect(_cts.Token);
        }

        /// <summary>
        /// Address and ports are taken from the incoming message, but login and password from
        /// ItvParams. The connection loop is restarted and _atWork is cleared.
        /// </summary>
        protected override void onSetParams(Msg message)
        {
            Address = message.GetParam("ip_address");
            Port = message.GetParam("port");
            SocketPort = message.GetParam("socket_port");
            Login = ItvParams.GetParam("login");
            Pass = ItvParams.GetParam("pass");
            _atWork = false;
            tryToConnect(_cts.Token);
        }

        /// <summary>
        /// The parser's dynamic handling runs on the calling thread and may raise the user, level
        /// and time zone handlers above. The GET_CFG and SET_CFG work then runs on the thread pool.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            var parser = SprParser.Get();
            parser.OnDynamic(message, MessageSender);
            try
            {
                Task.Run(async () => await onMessageAsync(message));
            }
            catch (Exception e)
            {
                Logging.Error(e.Message);
            }
        }

        /// <summary>
        /// Any other action is ignored. If GetDevices or writeUsers throws, _atWork stays set, and
        /// further configuration requests are skipped until a reconnect or onSetParams clears it.
        /// </summary>
        private async Task onMessageAsync(Msg message)
        {
            switch (message.Action)
            {
                case "GET_CFG":
                    if (_atWork)
                        return;
                    _atWork = true;
                    await GetDevices();
                    _atWork = false;
                    break;

                case "SET_CFG":
                    if (_atWork)
                        return;
                    _atWork = true;
                    await writeUsers();
                    _atWork = false;
                    break;
            }
        }

        /// <summary>
        /// The handlers are detached before the unsubscribe command is sent, so no more events are
        /// queued. The connection loop is then cancelled and the base object is released.
        /// </summary>
        public override void Release()
        {
            var socket = SocketConnection;
            if (socket != null)
            {
                SocketConnection.OnEventMessage -= postMessage;
                SocketConnection.OnDisconnect -= reconnect;
                SocketConnection.Send("unsubscribeEvents()\n", "Root release");
            }
            _cts?.Cancel();
            base.Release();
        }

        /// <summary>
        /// Runs on the socket listener's side and only queues the raw text. Parsing waits for
        /// doWork.
        /// </summary>
        private void postMessage(string source)
        {
            _eventQueue.TryAdd(source);
        }

        /// <summary>
        /// Task.Yield hands the task back to workAsync before the loop starts, so it can be placed
        /// next to the socket listener. Each pass takes up to ten events and then waits 50 ms,
        /// which limits handling to about 200 events per second.
        /// </summary>
        private async Task doWork(CancellationToken token)
        {
            await Task.Yield();
            while (!token.IsCancellationRequested)
            {
                try
                {
                    for (int marker = 0; marker < 10 && _eventQueue.Count > 0; marker++)
                    {
                        string msg;
                        if (_eventQueue.TryTake(out msg))
                        {
                            var parameters = new Dictionary<string, object>();
                            var currentEvent = SocketResponseParser.EventParse(msg);
                            if (currentEvent == null)
                            {
                                // An event that cannot be parsed ends doWork itself, not just this
                                // event. workAsync then sees a finished task and starts a new
                                // connection attempt.
                                SendMessage("SYS_MSG", Resources.CannotRecognize);
                                return;
                            }
                            switch (currentEvent.Type)
                            {
                                case "Event:GE":
                                    processGeEvent(parameters, currentEvent);
                                    break;

                                // Heartbeat events are taken off the queue without any message.
                                case "Event:HB":
                                    processHbEvent();
                                    break;

                                case "State:Event":
                                case "State:Dunno":
                                    processStateEvent(currentEvent);
                                    break;

                                default:
                                    ifAnything(currentEvent);
                                    break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any processing error faults doWork with the same message, and workAsync
                    // reports it once for each new message text and then reconnects.
                    throw new Exception(e.Message);
                }
                await Task.Delay(50);
            }
        }

        /// <summary>
        /// Event types not handled above are sent from the root as EVENT_&lt;description type&gt;,
        /// or as Unknown when there is no description type.
        /// </summary>
        private void ifAnything(AeosEvent currentEvent)
        {
            if (string.IsNullOrEmpty(currentEvent.DescriptionType))
            {
                SendMessage("SYS_MSG", Resources.Unknown);
            }
            else
            {
                SendMessage($"EVENT_{currentEvent.DescriptionType}", "");
            }
        }
        
        /// <summary>
        /// The door is matched by its GetKey() against the event's ServiceName. Its Reserved text,
        /// or "-" when that is empty, goes to the door if one is found, otherwise to the root.
        /// </summary>
        private void processStateEvent(AeosEvent currentEvent)
        {
            Door accessPoint = null;
            accessPoint = FindFirstChild<Door>(d => d.GetKey() == currentEvent.ServiceName, true);
            if (accessPoint == null)
            {
                SendMessage("SYS_MSG", string.IsNullOrEmpty(currentEvent.Reserved) ? "-" : currentEvent.Reserved);
            }
            else
            {
                accessPoint.SendMessage("SYS_MSG", string.IsNullOrEmpty(currentEvent.Reserved) ? "-" : currentEvent.Reserved);
            }
        }

        private void processHbEvent()
        {

        }

        /// <summary>
        /// Handles general events in a fixed order: access events, then link loss, then link
        /// restore, then alarms and a plain EVENT_ message. The parameters (carrier with badge,
        /// local date and time) are only sent with access events.
        /// </summary>
        private void processGeEvent(Dictionary<string, object> parameters, AeosEvent currentEvent)
        {
            parameters.Add("param0", $"{currentEvent.Carrier}. Card: {currentEvent.Badge}");
            // DateTime.ToLocalTime takes a Date whose Kind is unspecified as UTC before converting
            // it.
            parameters.Add("date", $"{currentEvent.Date.ToLocalTime():dd-MM-yy}");
            parameters.Add("time", $"{currentEvent.Date.ToLocalTime():HH:mm:ss}");

            Door accessPoint = FindFirstChild<Door>(d => d.GetKey() == currentEvent.ServiceName, true);

            // Description type 1015 only produces ACCESS_IN or ACCESS_OUT1 when a door matches.
            // Without a door it falls through to the checks below and ends as an EVENT_1015
            // message on the root.
            if (currentEvent.DescriptionType == "1015" && accessPoint != null)
            {
                // Only Direction.Out is sent as ACCESS_OUT1, and every other direction counts as
                // an entry.
                if (currentEvent.Direction == Direction.Out)
                {
                    accessPoint.SendMessage("ACCESS_OUT1", parameters);
                }
                else
                {
                    accessPoint.SendMessage("ACCESS_IN", parameters);
                }
                return;
            }

            // When no door matches ServiceName, accessPoint is null, and changeConnectionState
            // then sets the root, every controller and every device to this state, not one door.
            if (currentEvent.DescriptionType == "1043" || currentEvent.DescriptionType == "1061")
            {
                changeConnectionState(accessPoint, "DISCONNECTED");
                return;
            }
            if (currentEvent.DescriptionType == "1042" || currentEvent.DescriptionType == "1060")
            {
                changeConnectionState(accessPoint, "CONNECTED");
                return;
            }


            // An alarm code sets Alarm and sends ALARM, and the door still gets the EVENT_ message
            // afterwards.
            if (accessPoint != null)
            {
                if (alarmMessagesList.Contains(currentEvent.DescriptionType))
                {
                    accessPoint.State.Alarm = true;
                    accessPoint.SendStateMessage("ALARM");
                }

                accessPoint.SendMessage($"EVENT_{currentEvent.DescriptionType}", "");
            }
            else
            {
                SendMessage($"EVENT_{currentEvent.DescriptionType}", "");
            }
        }

        /// <summary>
        /// Runs until its token is cancelled. Each pass marks the root disconnected, makes new web
        /// service and socket connections, logs in and subscribes, then runs doWork and the socket
        /// listener until one of them ends, and starts again with no pause between passes. A
        /// failure with the same message text as the previous one is not reported again.
        /// </summary>
        private async Task workAsync(Msg prms, CancellationToken token)
        {
            string error = null;
            SendMessage("SYS_MSG", Resources.EstablishingConnection);

            try
            {
                while (true)
                {
                    token.ThrowIfCancellationRequested();
                    try
                    {
                        State.Connected = false;
                        await tryToConnectViaApi();
                        tryToConnectViaSocket();

                        // If either connection is not up, login and the subscriptions are skipped,
                        // but the worker tasks are still started below.
                        if (ApiConnection.IsConnected && SocketConnection.IsConnected)
                        {
                            loginToAeosViaSocket();
                            SocketConnection.Send("setRmiCommandConnection(true);\n", "Try to connect API connection");
                            // The reply to the command is read before the subscription exchange,
                            // so the subscription reads that follow do not pick it up.
                            string rmiResponse = SocketConnection.Receiving();

                            if (!tryToSubscribeEventsViaSocket())
                            {
                                Logging.Error("Subscription events via a socket failed.");
                                throw new Exception("An error occurred while trying to subscribe to events via a socket.");
                            }
                            if (!tryToSubscribeStatesViaSocket())
                            {
                                Logging.Error("Subscription to object states failed.");
                                throw new Exception("An error occurred while trying to subscribe to object states.");
                            }
                        }
                        using (CancellationTokenSource linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(token))
                        {
                            // The two tasks run side by side: the listener feeds the queue through
                            // postMessage and doWork drains it.
                            var tasks = new Task[] { doWork(_cts.Token), SocketConnection.SocketListener(token) };

                            // CONNECTED is reported only if both tasks are still running after one
                            // second, so a socket that fails straight away never shows as
                            // connected. Cancelling the token during this wait throws out of the
                            // pass.
                            await Task.Delay(1000, token);
                            if (!tasks.Any(t => t.IsCompleted))
                            {
                                SendMessage("CONNECTED", "");
                                changeConnectionState(null, "CONNECTED");
                                error = null;
                            }

                            // WhenAny returns the first finished task without throwing. Awaiting
                            // it again rethrows its error into the catch below, and a task that
                            // finished without error just starts the next pass.
                            var task = await Task.WhenAny(tasks);
                            await task;
                        }
                    }
                    catch (Exception ex)
                    {
                        // After cancellation this throws again and leaves the while loop, so the
                        // outer catch ends the method.
                        token.ThrowIfCancellationRequested();
                        // Example: three attempts in a row failing with the same refusal message
                        // send DISCONNECTED once. error is cleared after a successful connect, so
                        // the next failure is reported again.
                        if (error != ex.Message)
                        {
                            error = ex.Message;
                            State.Connected = false;
                            SendMessage("DISCONNECTED", "");

                            changeConnectionState(null, "DISCONNECTED");
                            SendStateMessage("DISCONNECTED");

                            Logging.Error(error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A cancellation normally has no inner exception, so the loop ends without a
                // message.
                if (e.InnerException != null)
                {
                    SendMessage("SYS_MSG", e.InnerException.Message);
                }
            }
        }

        /// <summary>
        /// Cancels the running loop and chains a new workAsync after it. LazyCancellation keeps the
        /// continuation from being cancelled before the previous task finishes, so the new loop
        /// starts only after the old one has ended. If another restart cancels cts first, this
        /// workAsync never runs. Unwrap makes _task finish when the inner loop finishes.
        /// </summary>
        private void tryToConnect(CancellationToken token)
        {
            _cts.Cancel();
            var cts = _cts = new CancellationTokenSource();
            var prms = ItvParams;
            _task = _task.ContinueWith(_ => workAsync(prms, cts.Token), cts.Token,
                TaskContinuationOptions.LazyCancellation, TaskScheduler.Current).Unwrap();
        }

        /// <summary>
        /// A new client and connection object are made on every attempt. The endpoint is built from
        /// Address and Port over HTTPS.
        /// </summary>
        private async Task tryToConnectViaApi()
        {
            Client = new AeosWebServiceTypeClient();
            EndpointAddress add = new EndpointAddress($"https://{Address}:{Port}/aeosws?wsdl");
            Client.Endpoint.Address = add;
            ApiConnection = new Transport.Connection();
            await ApiConnection.Connect(Client, Login, Pass);
        }

        /// <summary>
        /// Replaces the socket connection. The new one is connected, its first message is read and
        /// shown as a system message, and only then are the event and disconnect handlers attached.
        /// </summary>
        private void tryToConnectViaSocket()
        {
            if (SocketConnection != null)
            {
                // The previous connection is closed without a reconnect, so its listener ends and
                // the server stops sending it events.
                SocketConnection.OnEventMessage -= postMessage;
                SocketConnection.OnDisconnect -= reconnect;
                SocketConnection.Socket?.Close();
            }
            SocketConnection = new SocketConnection();
            SocketConnection.Connect(Address, SocketPort);

            string greetings = SocketConnection.Receiving();
            if (!string.IsNullOrEmpty(greetings))
            {
                SendMessage("SYS_MSG", greetings);
            }
            SocketConnection.OnEventMessage += postMessage;
            SocketConnection.OnDisconnect += reconnect;
        }

        /// <summary>
        /// Called when the socket drops. It clears _atWork and restarts the whole loop, so both the
        /// web service and the socket are connected again.
        /// </summary>
        private void reconnect()
        {
            SocketConnection.OnEventMessage -= postMessage;
            _atWork = false;
            tryToConnect(_cts.Token);
        }

        /// <summary>
        /// Two replies are read after subscribeEvents, and only the second is checked. When it
        /// contains "Response:acknowledgement=on;", it is sent back to the server as is and the
        /// subscription counts as successful.
        /// </summary>
        private bool tryToSubscribeEventsViaSocket()
        {
            SocketConnection.Send("subscribeEvents();\n", "Try to subscribe events via socket");
            SocketConnection.Receiving();

            string response = SocketConnection.Receiving();
            if (response.Contains("Response:acknowledgement=on;"))
            {
                SocketConnection.Send(response, "Try to subscribe events via socket. Step 2");
                SendMessage("SYS_MSG", Resources.SubscriptionSuccessful);
                return true;
            }
            SendMessage("SYS_MSG", Resources.SubscriptionFailed);
            return false;
        }

        /// <summary>
        /// Sends one subscription per Door anywhere under the root and reads one reply for each
        /// without checking its content. Only an exception gives false, and a tree with no doors
        /// gives true.
        /// </summary>
        private bool tryToSubscribeStatesViaSocket()
        {
            try
            {
                foreach (Door door in this.FindAllChildren<Door>(true))
                {
                    SocketConnection.Send($"subscribeForStateEvents({door.GetKey()});\n", "Try to subscribe events via socket");
                    SocketConnection.Receiving();
                }
            }
            catch (Exception e)
            {
                Logging.Error($"Try to subscribe states via socket failed. {e.Message}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The result only chooses the message. workAsync goes on to subscribe whether the login
        /// succeeded or not.
        /// </summary>
        private void loginToAeosViaSocket()
        {
            var loginSuccess = SocketConnection.Authorization(Login, Pass);
            if (loginSuccess)
            {
                SendMessage("SYS_MSG", Resources.AuthCompleted);
            }
            else
            {
                SendMessage("SYS_MSG", Resources.AuthFailed);
            }
        }

        /// <summary>
        /// Rebuilds the tree in dependency order: existing direct Controller children are deleted,
        /// controllers are created from the socket, then doors from each controller, entrances from
        /// the doors and entrance groups from the entrances. Each step searches the objects made by
        /// the step before, so the order cannot change.
        /// </summary>
        private async Task GetDevices()
        {
            var controllers = FindAllChildren<Controller>(false);
            if (controllers != null && controllers.Count > 0)
            {
                foreach (Controller controller in controllers)
                {
                    controller.DeleteObject();
                }
            }
            var finder = new Finder();
            await findControllers(finder);
            // The creation requests are only sent as messages, and the controller children are
            // read again after a 500 ms wait.
            await Task.Delay(500);

            var cntrls = FindAllChildren<Controller>(false);
            foreach (var cnt in cntrls)
            {
                cnt.State = new DeviceState { Connected = true };
                cnt.SendStateMessage("CONNECTED");
            }

            // GetPoints gets the controllers again, so it sees the ones created above.
            var pointsParamList = await finder.GetPoints(SocketConnection, Client, FindAllChildren<Controller>(false));
            if (pointsParamList.Count > 0)
            {
                await createIntellectDevice(pointsParamList, "JALMEMEX_DOOR", Resources.AccessPoint, "door_name");
            }

            var entranceParamList = await finder.GetEntrances(Client, FindAllChildren<Door>(true));
            if (entranceParamList.Count > 0)
                await createIntellectDevice(entranceParamList, "JALMEMEX_ENTRANCE", Resources.Entrance, "e_name");

            var entranceGroupParamList = await finder.GetEntranceGroups(Client, FindAllChildren<Entrance>(true));
            await createIntellectDevice(entranceGroupParamList, "JALMEMEX_ENTRANCE_GROUPE", Resources.EntranceGroup, "eg_name");
        }

        /// <summary>
        /// Each controller is created under the root's CoreId. Every parameter set must contain
        /// "ctrl_name", because the created message reads it.
        /// </summary>
        private async Task findControllers(Finder finder)
        {
            var controllerParamList = await finder.GetControllers(SocketConnection);

            foreach (var item in controllerParamList)
            {
                TreeBase.SendMessage(CoreMessageHelper.GetCreateObjectMessage("JALMEMEX_CONTROLLER", CoreId, item));
                SendMessage("SYS_MSG", string.Format(Resources.DeviceCreated, Resources.Controller, item["ctrl_name"]));
            }
        }

        /// <summary>
        /// Each tuple carries the parent object, whose CoreId becomes the new object's parent, and
        /// the parameters, which must contain deviceNameParam for the message. An empty list just
        /// waits 100 ms.
        /// </summary>
        private async Task createIntellectDevice(List<Tuple<Controller, Dictionary<string, object>>> pointsParamList, string deviceType, string deviceName, string deviceNameParam)
        {
            foreach (var item in pointsParamList)
            {
                TreeBase.SendMessage(CoreMessageHelper.GetCreateObjectMessage(deviceType, item.Item1.CoreId, item.Item2));
                SendMessage("SYS_MSG", string.Format(Resources.DeviceCreated, deviceName, item.Item2[deviceNameParam]));
            }
            await Task.Delay(100);
        }

        /// <summary>
        /// A door that is given gets only the state message and a plain message. A null door
        /// applies the state to the root, every direct controller and every device anywhere under
        /// the root. Doors are sent NORMAL instead of CONNECTED, and each device's Connected flag
        /// follows the state.
        /// </summary>
        private void changeConnectionState(Door accessPoint, string state)
        {
            if (accessPoint != null)
            {
                accessPoint.SendStateMessage(state);
                accessPoint.SendMessage(state, "");
                accessPoint.State.Connected = false;
            }
            else
            {
                SendStateMessage(state);

                var controllers = FindAllChildren<Controller>(false);
                foreach (var item in controllers)
                {
                    item.SendStateMessage(state);
                }
                var devices = FindAllChildren<Device>(true);
                foreach (var item in devices)
                {
                    item.SendStateMessage(item is Door && state == "CONNECTED" ? "NORMAL" : state);
                    item.State.Connected = state == "CONNECTED" ? true : false;
                }
            }
        }

        /// <summary>
        /// Reached only from SET_CFG in onMessageAsync, while _atWork is set.
        /// </summary>
        private async Task writeUsers()
        {
            
            await Task.Delay(10);
        }
    }
}
