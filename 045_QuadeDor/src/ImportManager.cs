/*
 * Imports schedules, access groups and departments from the web API into Core as Timezone, Level
 * and Department objects, skipping any item whose token is already in Core.TokenIndex. Each import
 * fetches lists through WebAPIClient and throws if the name already exists in the SprParser
 * collections. It then builds a flat parameter dictionary of indexed entries plus counts and
 * passes it to Core.CreateAsync. The Root's always/never tokens are never created as objects;
 * references to them become "*" or "-". Later imports look up earlier ones by token, so the call
 * order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SharpUtils;
using QuadeDor.WebAPI;
using System.Windows.Forms;
using QuadeDor.run.Properties;
using System.Drawing.Imaging;

namespace QuadeDor
{
  internal partial class ImportManager
  {
    private readonly WebAPIClient _api;
    private readonly Root _root;
    /// <summary>
    /// Both properties fetch the shared instance on every access rather than caching it in a field.
    /// </summary>
    private Core Core { get { return Core.Instance; } }
    private SprParser Spr { get { return SprParser.Get(); } }

    internal ImportManager(Root root, WebAPIClient api)
    {
      if (root == null)
        throw new ArgumentNullException("root");

      if (api == null)
        throw new ArgumentNullException("api");

      _root = root;
      _api = api;
    }

    /// <summary>
    /// Access group rules look up Timezone entries by schedule token, and departments look up Level
    /// entries by access group token, so each step runs after the one it depends on. An exception
    /// in any step stops the ones after it.
    /// </summary>
    internal async Task ImportSprAsync(CancellationToken token)
    {
      await ImportSchedules(token);
      await ImportAccessGroups(token);
      await ImportDepartments(token);
      await ImportEmployees(token);
    }

    internal async Task ImportSchedules(CancellationToken token)
    {
      var scheduleListResponse = await _api.ScheduleGetList(new ScheduleGetListRequest(), token);
      var scheduleList = scheduleListResponse.Schedule ?? Enumerable.Empty<ScheduleDetails>();
      // Only schedules not yet indexed as a Timezone are processed, so a repeated import passes
      // over what already exists.
      foreach (var schedule in scheduleList
        .Where(s => !Core.TokenIndex.Contains<Timezone>(s.Token)))
      {
        // A zero Root token means no special schedule is set, so the check is skipped instead of
        // matching a schedule whose token is zero.
        if (_root.ScheduleAlways != 0 &&
            _root.ScheduleAlways == schedule.Token)
          continue;

        if (_root.ScheduleNever != 0 &&
            _root.ScheduleNever == schedule.Token)
          continue;

        // A name clash throws and ends the whole import, but timezones created earlier in this
        // loop stay in place.
        var existing = Spr.IntellectTimeZones.Values
          .FirstOrDefault(tz => tz.ExtendedParams["name"] == schedule.Name);

        if (existing != null)
        {
          throw new Exception(string.Format(
            Resources.ErrorScheduleImportNameConflictFmt, schedule.Name));
        }

        var scheduleIntervalsRequest = new ScheduleGetIntervalsRequest {ScheduleToken = schedule.Token};
        var scheduleIntervalsResponse = await _api.ScheduleGetIntervals(scheduleIntervalsRequest, token);
        var dayInfos = scheduleIntervalsResponse.Days ?? new List<DayDetails>();
        var timezoneParams = new Dictionary<string, object>();
        int zoneIndex = 0;
        // Pairs every day with each of its intervals and groups the pairs by interval value, so
        // each group lists the days sharing an equal interval. zoneIndex numbers the emitted zones
        // so every INTERVAL key is unique; a repeated key would make Dictionary.Add throw.
        foreach (var ig in dayInfos
          .SelectMany(d => d.Intervals, (d, i) => new { d, i })
          .GroupBy(di => di.i))
        {
          foreach (var d in ig.Select(di => di.d))
          {
            string daysParam = string.Format("INTERVAL.days.{0}", zoneIndex);
            string time1Param = string.Format("INTERVAL.time1.{0}", zoneIndex);
            string time2Param = string.Format("INTERVAL.time2.{0}", zoneIndex);
            zoneIndex++;
            timezoneParams.Add(time1Param, TimeSpan.FromMinutes(ig.Key.Start));
            // Start and Finish are minutes from midnight. A Finish of 1440 or more is pulled back
            // one second: 1440 gives 86399 s (23:59:59), while 600 gives exactly 10:00.
            timezoneParams.Add(time2Param, TimeSpan.FromSeconds(ig.Key.Finish * 60 - ((ig.Key.Finish >= 1440) ? 1 : 0)));
            // Weekly seven-day schedules emit one zone per interval, with one bit per day index.
            // For example, days at indices 0 and 2 give 1|4 = 5. The break then leaves the day
            // loop.
            if (schedule.Weekly && schedule.Period == 7)
            {
              var daysMask = ig
                .Select(p => dayInfos.IndexOf(p.d))
                .Aggregate(0, (acc, v) => acc | (1 << v));
              timezoneParams.Add(daysParam, daysMask.ToString());
              break;
            }
            else if (schedule.Period == 1)
            {
              // Daily schedules also emit one zone per interval. 127 has the low seven bits set,
              // the same mask a weekly interval on indices 0 to 6 would produce.
              timezoneParams.Add(daysParam, 127);
              break;
            }
            else
            {
              // Other periods emit one zone for each day that has this interval, dated StartDate
              // plus that day's position in the list.
              var index = dayInfos.IndexOf(d);
              timezoneParams.Add(daysParam, string.Format("512,{0},{1}",
                schedule.StartDate.AddDays(index).ToString("dd.MM.yyyy"), schedule.Period));
            }
          }
        }

        // Every zone added exactly one days, time1 and time2 entry, so all three counts equal
        // zoneIndex.
        timezoneParams.Add("INTERVAL.days.count", zoneIndex);
        timezoneParams.Add("INTERVAL.time1.count", zoneIndex);
        timezoneParams.Add("INTERVAL.time2.count", zoneIndex);
        timezoneParams.Add("name", schedule.Name);
        timezoneParams.Add("tortavik_token", schedule.Token);

        await Core.CreateAsync<Timezone>(string.Empty, timezoneParams, token);
      }
    }

    internal async Task ImportAccessGroups(CancellationToken token)
    {
      // Department and employee lists are fetched first so that their own access groups join the
      // import under formatted names. Temporary groups are left out.
      var accessGroupsResponse = await _api.AccessGroupGetList(new AccessGroupGetListRequest(), token);
      var deps = await _api.DepartmentGetAll(new DepartmentGetAllRequest(), token);
      var empls = await _api.EmployeeGetList(token);
      var accessGroups = (accessGroupsResponse.AccessGroup ?? new List<AccessGroupDetails>())
        .Where(ag => !ag.Temporary).ToList();

      if (deps.Department != null)
      {
        // Add department access levels to synchronization
        accessGroups.AddRange(deps.Department.Where(d => d.OwnAccessRulesAssigned)
          .Select(d => new AccessGroupDetails
          {
            Name = string.Format(Resources.DepartmentAccessLevelNameFmt, d.Name.Trim()),
            Token = d.AccessGroupToken
          }));
      }

      if (empls.Employee != null)
      {
        // Add personal access levels to synchronization
        accessGroups.AddRange(empls.Employee.Where(e => e.OwnAccessRulesAssigned)
          .Select(e => new AccessGroupDetails
          {
            Name = string.Format(Resources.PersonalAccessLevelNameFmt, e.Name.Trim()),
            Token = e.AccessGroupToken
          }));
      }
  
      // As with schedules, groups already indexed as a Level are skipped, and so are the Root
      // always/never groups.
      foreach (var accessGroup in accessGroups
        .Where(ag => !Core.TokenIndex.Contains<Level>(ag.Token)))
      {
        // Non-synchronized 'always' access level -> skip
        if (_root.AccessGroupAlways != 0 &&
          _root.AccessGroupAlways == accessGroup.Token)
          continue;

        // Non-synchronized 'never' access level -> skip
        if (_root.AccessGroupNever != 0 &&
          _root.AccessGroupNever == accessGroup.Token)
          continue;

        // Level with the same name already exists
        var existing = Spr.IntellectLevels.Values
          .FirstOrDefault(l => l.ExtendedParams["name"] == accessGroup.Name);

        if (existing != null)
        {
          throw new Exception(string.Format(
            Resources.ErrorAccessGroupImportNameConflictFmt, accessGroup.Name));
        }

        var accessGroupRulesRequest = new AccessGroupGetRulesRequest {AccessGroupToken = accessGroup.Token};
        var accessGroupRulesResponse = await _api.AccessGroupGetRules(accessGroupRulesRequest, token);
        var levelParams = new Dictionary<string, object>();
        int zoneIndex = 0;
        foreach (var rule in accessGroupRulesResponse.Rules ?? Enumerable.Empty<AccessRuleDetails>())
        {
          // A rule naming a door with no indexed Door aborts the import with an error naming the
          // group.
          Door door = Core.TokenIndex.Find<Door>(rule.DoorToken);
          if (door == null)
            throw new Exception(string.Format(Resources.ErrorAccessGroupImportDoorMissingFmt, accessGroup.Name));

          string schedNumber;
          // The rule's schedule becomes "*" for the Root always schedule or "-" for never.
          // Otherwise it is the number of the Timezone imported earlier with that token, and a
          // missing Timezone throws.
          if (rule.ScheduleToken == _root.ScheduleAlways)
            schedNumber = "*";
          else if (rule.ScheduleToken == _root.ScheduleNever)
            schedNumber = "-";
          else
          {
            var schedule = Core.TokenIndex.Find<Timezone>(rule.ScheduleToken);
            if (schedule == null)
              throw new Exception(string.Format(Resources.ErrorAccessGroupImportScheduleMissingFmt, accessGroup.Name));
            schedNumber = schedule.Number.ToString();
          }

          string readerName = string.Format("READER.reader_id.{0}", zoneIndex);
          string readerType = string.Format("READER.reader_type.{0}", zoneIndex);
          string readerTZ = string.Format("READER.time_zone.{0}", zoneIndex);
          string readerNDC = string.Format("READER.not_download_cards.{0}", zoneIndex);
          zoneIndex++;
          // Each rule adds four READER entries under the same index, with not_download_cards set
          // to 1 every time.
          levelParams.Add(readerName, door.GetCoreId());
          levelParams.Add(readerType, door.GetCoreType());
          levelParams.Add(readerTZ, schedNumber);
          levelParams.Add(readerNDC, 1);
        }

        // Every rule added one entry of each of the four kinds, so each count is the number of
        // rules.
        levelParams.Add("READER.reader_id.count", zoneIndex);
        levelParams.Add("READER.reader_type.count", zoneIndex);
        levelParams.Add("READER.time_zone.count", zoneIndex);
        levelParams.Add("READER.not_download_cards.count", zoneIndex);
        levelParams.Add("name", accessGroup.Name);
        levelParams.Add("tortavik_token", accessGroup.Token);

        await Core.CreateAsync<Level>(string.Empty, levelParams, token);
      }
    }

    internal async Task ImportDepartments(CancellationToken token)
    {
      var departmentsResponse = await _api.DepartmentGetAll(new DepartmentGetAllRequest(), token);
      var departments = departmentsResponse.Department ?? Enumerable.Empty<DepartmentDetails>();
      await importDepartments(departments, 0, token);
    }

    /// <summary>
    /// Walks the department tree recursively. Each call handles only the direct children of
    /// parentToken, and 0 selects the top-level departments.
    /// </summary>
    private async Task importDepartments(IEnumerable<DepartmentDetails> extDepartments, int parentToken, CancellationToken token)
    {
      // For 0, parent stays null and that is allowed. For any other token, the parent must already
      // be indexed.
      var parent = Core.TokenIndex.Find<Department>(parentToken);
      if (parent == null && parentToken != 0)
        throw new Exception("Parent department import error");

      foreach (var extDep in extDepartments
        .Where(e => e.ParentToken == parentToken))
      {
        // An already imported department is not created again, but its children are still visited
        // so newly added subdepartments get imported.
        if (Core.TokenIndex.Contains<Department>(extDep.Token))
        {
          await importDepartments(extDepartments, extDep.Token, token);
          continue;
        }

        if (Spr.IntellectDepartments.Values.Any(d => d.Name == extDep.Name))
        {
          throw new Exception(string.Format(
            Resources.ErrorDepartmentImportNameConflictFmt, extDep.Name));
        }

        // The access level is "*" or "-" for the Root always/never groups, and otherwise the
        // number of the Level that ImportAccessGroups created earlier.
        string accessLevelNumber;
        if (_root.AccessGroupAlways != 0 &&
            extDep.AccessGroupToken == _root.AccessGroupAlways)
        {
          accessLevelNumber = "*";
        }
        else if (extDep.AccessGroupToken == _root.AccessGroupNever)
        {
          accessLevelNumber = "-";
        }
        else
        {
          var accessLevel = Core.TokenIndex.Find<Level>(extDep.AccessGroupToken);
          // Because continue also skips the recursive call, this department's children are not
          // visited in this pass.
          if (accessLevel == null)
          {
            // The access group may have been deleted on the server while importing.
            continue;
          }
          accessLevelNumber = accessLevel.Number.ToString();
        }

        var parms = new Dictionary<string, object>();
        parms.Add("name", extDep.Name);
        parms.Add("level_id", accessLevelNumber);
        parms.Add("tortavik_token", extDep.Token);
        // owner_id is the parent's Id as text and is left empty for top-level departments.
        parms.Add("owner_id", parent != null ? parent.Id.ToString() : String.Empty);
        parms.Add("flags", 0);
        parms.Add("type", 0);

        await Core.CreateAsync<Department>(string.Empty, parms, token);
        // Children are imported only after this department is created, because each child call
        // requires its parent to be found in Core.TokenIndex.
        await importDepartments(extDepartments, extDep.Token, token);
      }
    }
  }
}
