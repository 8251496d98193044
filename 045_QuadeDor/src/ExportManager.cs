/*
 * Sends schedules, access groups, departments, employees and cards to the access-control server
 * through WebAPIClient. After each set call it stores the token the server returns onto the source
 * object, but only when that token differs from the one sent. WriteSpr runs the four kinds in a
 * fixed order. Departments are skipped while their parent has no token, and employees are skipped
 * while their department has none. Card tokens are cached by card code: the list is loaded from
 * the server on first need and dropped whenever the connection manager reports a state change. A
 * zero result token from any set call raises an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeDor.WebAPI;
using SharpUtils;

namespace QuadeDor
{
    /// <summary>
    /// Pushes schedules, access groups, departments, employees and cards to the access-control
    /// server and writes each token the server assigns back onto the source record as
    /// "tortavik_token".
    /// </summary>
    internal class ExportManager
    {
        private readonly WebAPIClient _api;
        private readonly Root _root;
        private readonly ConnectionManager _connectionMgr;
        /// <summary>
        /// Maps card code to server card token, with null meaning not yet loaded. getAccessRules
        /// does not use it; WriteCard and DeleteCard read and update it. The StateChanged handler
        /// resets it to null, and volatile makes each reader see the latest reference.
        /// </summary>
        private volatile ConcurrentDictionary<string, int> _cardTokens;

        private Core Core
        {
            get { return Core.Instance; }
        }

        private SprParser Spr
        {
            get { return SprParser.Get(); }
        }

        internal ExportManager(Root root, WebAPIClient api, ConnectionManager connectionMgr)
        {
            if (root == null) throw new ArgumentNullException("root");
            if (api == null) throw new ArgumentNullException("api");
            if (connectionMgr == null) throw new ArgumentNullException("connectionMgr");

            _root = root;
            _api = api;
            _connectionMgr = connectionMgr;

            // Any connection state change discards the card cache, so the next card operation
            // reloads the list from the server.
            _connectionMgr.StateChanged += (s, e) =>
                {
                    _cardTokens = null;
                };
        }

        /// <summary>
        /// Runs schedules, access groups, departments (starting from parent id "0") and employees
        /// in that order. Each step is awaited, so an exception stops every later step.
        /// </summary>
        internal async Task WriteSpr(List<Timezone> timezones, List<Level> levels,
            List<Department> departments, List<User> users, CancellationToken token)
        {
            await WriteSchedules(timezones, token);
            await WriteAccessGroups(levels, token);
            await WriteDepartments(departments, token, "0");
            await WriteEmployees(users, token);
        }


        #region async ExportSchedules operations

        /// <summary>
        /// Writes one schedule at a time. The first failure ends the loop, and later timezones are
        /// not sent.
        /// </summary>
        internal async Task WriteSchedules(IReadOnlyList<Timezone> timezones, CancellationToken token)
        {
            foreach (Timezone timezone in timezones)
            {
                await WriteSchedule(timezone, token);
            }
        }

        /// <summary>
        /// Builds one of three layouts. Shift schedules use the dominant shift period, weekly
        /// schedules use seven days from the Day bitmask, and a timezone with no intervals gets a
        /// single day with one default interval.
        /// </summary>
        internal async Task WriteSchedule(Timezone timezone, CancellationToken token)
        {
            var request = new ScheduleSetRequest();
            request.Name = timezone.ExtendedParams["name"];
            request.Token = timezone.GetToken();
            request.StartDate = DateTime.Now.Date;

            // Тип расписания: Сменное
            var si = timezone.ShiftworkIntervals
                .GroupBy(i => i.Period)
                .OrderBy(g => g.Count())
                .LastOrDefault();

            // si is the group of shift intervals sharing the most common Period, with ties going
            // to the group ordered last. For example, three intervals with period 4 and one with
            // period 2 select the period-4 group.
            if (si != null && si.Any())
            {
                // Период в днях
                DateTime startDate = si.Min(i => i.StartDate);
                // The group key is the cycle length in days, and one DayDetails is produced for
                // each day of the cycle.
                var period = si.Key;
                request.Period = period;
                request.Days = new List<DayDetails>(period);
                // The exported start date is the earliest shift interval.
                request.StartDate = startDate;
                request.Weekly = false;

                for (int d = 0; d < period; d++)
                {
                    var day = new DayDetails();
                    // GetPeriodDay places each interval on a day of the cycle counted from
                    // startDate. Intervals on day d go into this DayDetails.
                    var intervals = si.Where(i => i.StartDate.GetPeriodDay(period, startDate) == d);
                    day.Intervals.AddRange(intervals.Select(i =>
                        {
                            // Times become minutes since midnight. An end of 1439 or more is sent
                            // as 1440, so 23:59 becomes 1440 while 18:00 stays 1080.
                            int begin = i.BeginDateTime.GetTimeOfDayMinutes();
                            int end = i.EndDateTime.GetTimeOfDayMinutes();
                            return new IntervalInfo
                            {
                                Start = begin,
                                Finish = end < 1439
                                    ? end
                                    : 1440  // Для ПО Intellect - это 1439, переопределим в 1440
                            };
                        }));

                    // A day with no intervals still gets one default(IntervalInfo) entry, so it is
                    // not sent with an empty list.
                    if (day.Intervals.Count == 0)
                        day.Intervals.Add(default(IntervalInfo));

                    request.Days.Add(day);
                }
            }
            // Тип расписания: Еженедельное
            else if (timezone.Intervals.Any())
            {
                // Weekly layout: day d is taken from bit d of each interval's Day mask.
                request.Period = 7;
                request.Weekly = true;
                request.Days = new List<DayDetails>(7);

                for (int d = 0; d < 7; d++)
                {
                    var day = new DayDetails();
                    // For example, Day = 5 (binary 101) puts the interval on days 0 and 2.
                    var intervals = timezone.Intervals.Where(i => (i.Day & (1 << d)) > 0);
                    day.Intervals.AddRange(intervals.Select(i =>
                    {
                        int begin = i.BeginTime.GetTimeOfDayMinutes();
                        int end = i.EndTime.GetTimeOfDayMinutes();
                        return new IntervalInfo
                        {
                            Start = begin,
                            Finish = end < 1439
                                ? end
                                : 1440
                                // Для ПО Intellect - это 1439, переопределим в 1440
                        };
                    }));

                    if (day.Intervals.Count == 0)
                        day.Intervals.Add(default(IntervalInfo));

                    request.Days.Add(day);
                }
            }
            else
            {
                // A timezone with neither shift nor weekly intervals is sent as a one-day period
                // holding a single default interval.
                request.Period = 1;

                var day = new DayDetails();
                day.Intervals.Add(default(IntervalInfo));

                request.Days.Add(day);
            }

            var response = await _api.ScheduleSet(request, token);
            // The server signals a failed write with a zero token.
            if (response.ResultToken == 0)
            {
                // Ошибка записи
                throw new Exception(String.Format(run.Properties.Resources.ErrorTimezoneWriteFmt, request.Name));
            }

            // Сохраним присвоенный системой токен в рассписании ПО Интеллект
            if (request.Token != response.ResultToken)
            {
                // The record is updated only when the server assigned a different token, which
                // saves an update call when re-exporting.
                await Core.UpdateAsync(timezone,
                    new Dictionary<string, object> {{"tortavik_token", response.ResultToken.ToString()}}, token);
            }
        }

        /// <summary>
        /// A zero token means the timezone was never exported, so no delete request is sent.
        /// </summary>
        internal async Task DeleteSchedule(Timezone timezone, CancellationToken cancellationToken)
        {
            int token = timezone.GetToken();
            if (token != 0)
            {
                var request = new ScheduleDeleteRequest {Tokens = new List<int> {token}};
                await _api.ScheduleDelete(request, cancellationToken);
            }
        }

        #endregion


        #region async ExportAccessLevels operations

        /// <summary>
        /// Sequential: each access group is awaited, and a failure stops the remaining ones.
        /// </summary>
        internal async Task WriteAccessGroups(IReadOnlyList<Level> levels, CancellationToken token)
        {
            foreach (Level level in levels)
            {
                await WriteAccessGroup(level, token);
            }
        }

        internal async Task WriteAccessGroup(Level level, CancellationToken token)
        {
            // Rules are built only from this root's door access points, as filtered by
            // getAccessRules.
            var request = new AccessGroupSetRequest
            {
                Token = level.GetToken(),
                Name = level.ExtendedParams["name"],
                Rules = getAccessRules(level.AccessPoints)
            };

            var response = await _api.AccessGroupSet(request, token);
            if (response.ResultToken == 0)
            {
                // Ошибка записи
                throw new Exception(String.Format(run.Properties.Resources.ErrorAccessLevelWriteFmt, request.Name));
            }

            // Сохраним присвоенный системой токен в уровне доступа ПО Интеллект
            if (request.Token != response.ResultToken)
            {
                await Core.UpdateAsync(level,
                    new Dictionary<string, object> {{"tortavik_token", response.ResultToken.ToString()}}, token);
            }
        }

        internal async Task DeleteAccessGroup(Level level, CancellationToken cancellationToken)
        {
            int token = level.GetToken();
            if (token != 0)
            {
                var request = new AccessGroupDeleteRequest {Tokens = new List<int> {token}};
                await _api.AccessGroupDelete(request, cancellationToken);
            }
        }

        #endregion


        #region async ExportDepartments operations

        /// <summary>
        /// Depth-first walk: each department is written before its children, and then its own
        /// subtree is processed. A parent id that matches a department selects that department's
        /// direct children.
        /// </summary>
        internal async Task WriteDepartments(IReadOnlyList<Department> departments, CancellationToken token,
            string parentDepartmentId = "0")
        {
            // If no department has parentDepartmentId, the roots are the departments whose OwnerId
            // is empty (as ImportDepartments writes them).
            var item = departments.FirstOrDefault(d => d.Id == parentDepartmentId);
            // When parentDepartmentId matches no department, ownerId is empty, which selects the
            // root departments.
            string ownerId = item != null ? item.Id : string.Empty;
            var children = departments.Where(d => d.OwnerId == ownerId).ToList();

            foreach (var department in children)
            {
                await WriteDepartment(department, token);
                await WriteDepartments(departments, token, department.Id);
            }
        }

        internal async Task WriteDepartment(Department department, CancellationToken token)
        {
            Department parent;
            // A parent found in the lookup but still without a token causes the department to be
            // skipped. A parent that is not found leaves parent null, so the department is sent
            // with ParentToken 0.
            if (Spr.IntellectDepartments.TryGetValue(department.OwnerId, out parent) && parent.GetToken() == 0)
                return;

            var request = new DepartmentSetRequest
            {
                Token = department.GetToken(),
                ParentToken = parent != null ? parent.GetToken() : 0,
                Name = department.Name
            };

            var levels = department.LevelList;

            // With exactly one level, level id -1 maps to the root's always group. A known level
            // that has a token maps to its own group, and anything else maps to the never group.
            if (levels.Count == 1)
            {
                int levelId = levels[0];
                if (levelId == -1)
                {
                    request.AccessGroupToken = _root.AccessGroupAlways;
                }
                else
                {
                    Level level;
                    if (Spr.IntellectLevels.TryGetValue(levels[0], out level) && level.GetToken() != 0)
                    {
                        request.AccessGroupToken = level.GetToken();
                    }
                    else
                    {
                        request.AccessGroupToken = _root.AccessGroupNever;
                    }
                }
            }
            else
            {
                // With zero or several levels, the access points of all levels found in the lookup
                // are merged into the department's own rules. Unknown level ids are dropped.
                var accessPoints = levels.Select(l =>
                    {
                        Level lvl;
                        return Spr.IntellectLevels.TryGetValue(l, out lvl) ? lvl : null;
                    }).Where(l => l != null)
                    .SelectMany(l => l.AccessPoints);
                request.OwnAccessRules = getAccessRules(accessPoints);

                // No usable rules, for example when levels is empty, means the department gets the
                // never group.
                if (request.OwnAccessRules.Count == 0)
                {
                    request.AccessGroupToken = _root.AccessGroupNever;
                }
            }

            // Same contract as the other set calls: zero means failure, and a changed token is
            // written back.
            var response = await _api.DepartmentSet(request, token);
            if (response.ResultToken == 0)
            {
                // Ошибка записи
                throw new Exception(String.Format(run.Properties.Resources.ErrorDepartmentWriteFmt, request.Name));
            }

            // Сохраним присвоенный системой токен в подразделении ПО Интеллект
            if (request.Token != response.ResultToken)
            {
                await Core.UpdateAsync(department,
                    new Dictionary<string, object> {{"tortavik_token", response.ResultToken.ToString()}}, token);
            }
        }

        internal async Task DeleteDepartment(Department department, CancellationToken cancellationToken)
        {
            // Departments without a token were never exported, so nothing is deleted.
            int token = department.GetToken();
            if (token != 0)
            {
                var request = new DepartmentDeleteRequest {Tokens = new List<int> {token}};
                await _api.DepartmentDelete(request, cancellationToken);
            }
        }

        #endregion


        #region async ExportEmployees operations

        /// <summary>
        /// Sequential: each employee is awaited, and a failure stops the remaining ones.
        /// </summary>
        internal async Task WriteEmployees(IReadOnlyList<User> employees, CancellationToken token)
        {
            foreach (User employee in employees)
            {
                await WriteEmployee(employee, token);
            }
        }

        internal async Task WriteEmployee(User employee, CancellationToken token)
        {
            // Будет записываться даже, если все уровни сняты
            int accessGroupToken = 0;

            Department department;
            // An employee whose department is unknown or not yet exported is skipped entirely,
            // including its cards.
            if (!Spr.IntellectDepartments.TryGetValue(employee.DepId, out department) || department.GetToken() == 0)
                return;

            var cardCodes = new List<string>();
            var cardTokens = new List<int>();

            // Each card is written first, and its token and code are appended together only on
            // success. An invalid code (FormatException) is logged and the card is left out, while
            // any other exception aborts the employee.
            foreach (var card in employee.Cards)
            {
                try
                {
                    // Запишем карту в систему, получим ее токен, добавим к перечисленным в доступе
                    cardTokens.Add(await WriteCard(card, employee, token));
                    cardCodes.Add(card.GetValvafenCode());
                }
                catch (FormatException fex)
                {
                    Trace.TraceWarning("{0}:{1}:WriteCard:{2}", _root.CoreType, _root.CoreId, fex.Message);
                }
            }

            var request = new EmployeeSetRequest();
            request.Token = employee.GetToken();
            request.Name = employee.GetFullName();
            request.Post = employee.ExtendedParams["post"];
            request.EmployeeNumber = employee.ExtendedParams["tabnum"];
            request.Email = employee.ExtendedParams["email"];
            request.DepartmentToken = department.GetToken();
            request.AccessGroupToken = accessGroupToken;
            request.CardCodes = cardCodes;
            request.CardTokens = cardTokens;

            // Three cases. One inherited level sets AccessGroupInherited. One own level maps to
            // the always group, the level's group, or the never group. Any other level count uses
            // rules from Spr.GetAccessPoints.
            if (employee.IsAccessLevelInherited() && employee.Levels.Count == 1)
            {
                request.AccessGroupInherited = true;
            }
            else if (!employee.IsAccessLevelInherited() && employee.Levels.Count == 1)
            {
                if (employee.IsAlwaysLevel)
                {
                    request.AccessGroupToken = _root.AccessGroupAlways;
                }
                else
                {
                    Level level;
                    if (Spr.IntellectLevels.TryGetValue(employee.Levels[0].Id, out level) && level.GetToken() != 0)
                    {
                        request.AccessGroupToken = level.GetToken();
                    }
                    else
                    {
                        request.AccessGroupToken = _root.AccessGroupNever;
                    }
                }
            }
            else
            {
                // The second argument is passed as true; the returned access points are then
                // filtered by getAccessRules like the department rules.
                var accessPoints = Spr.GetAccessPoints(employee, true);
                request.OwnAccessRules = getAccessRules(accessPoints);

                if (request.OwnAccessRules.Count == 0)
                {
                    request.AccessGroupToken = _root.AccessGroupNever;
                }
            }

            // PhotoChanged is assigned from SyncPhotos inside the condition. When photos are
            // synced and no file exists, the empty string is sent as the photo.
            if (request.PhotoChanged = _root.SyncPhotos)
            {
                // Сначала очищаем фото у сотрудника
                request.PhotoBase64 = string.Empty;
            }

            if (request.PhotoChanged && File.Exists(employee.GetPhotoPath()))
            {
                // The stored photo is re-encoded as JPEG, whatever its file format, and sent as
                // Base64 with a .jpg extension.
                using (var img = Image.FromFile(employee.GetPhotoPath()))
                {
                    using (var ms = new MemoryStream())
                    {
                        img.Save(ms, ImageFormat.Jpeg);
                        request.PhotoBase64 = Convert.ToBase64String(ms.ToArray());
                        request.PhotoFileExt = ".jpg";
                    }
                }
            }

            // A zero token is an error; otherwise a new token is saved on the user record.
            var response = await _api.EmployeeSet(request, token);
            if (response.ResultToken == 0)
            {
                // Ошибка записи
                throw new Exception(String.Format(run.Properties.Resources.ErrorEmployeeWriteFmt, request.Name));
            }

            // Сохраним присвоенный системой токен в сотруднике ПО Интеллект
            if (request.Token != response.ResultToken)
            {
                await Core.UpdateAsync(employee,
                    new Dictionary<string, object> {{"tortavik_token", response.ResultToken.ToString()}}, token);
            }
        }

        internal async Task DeleteEmployee(User employee, CancellationToken cancellationToken)
        {
            // A zero token means the employee was never exported, so no delete call is made.
            int token = employee.GetToken();
            if (token != 0)
            {
                await _api.EmployeeDelete(token, cancellationToken);
            }
        }

        /// <summary>
        /// Validates the card code, makes sure the card cache is loaded, and sends the card with
        /// flags, PIN, validity dates and block status taken from the employee. Missing Begin or
        /// Expired dates are sent as default(DateTime). Returns the server token after recording it
        /// in the cache.
        /// </summary>
        internal async Task<int> WriteCard(User.Card card, User employee, CancellationToken token)
        {
            if (card == null) throw new ArgumentNullException("card");
            if (employee == null) throw new ArgumentNullException("employee");

            string cardCode = card.GetValvafenCode();
            if (!cardCode.IsValidCardCode())
            {
                throw new FormatException(string.Format("Invalid card code value {0}", card.GetName()));
            }

            // The cache is loaded before the set call, so the token returned below lands in an
            // existing dictionary.
            var cardTokens = await getCardTokensAsync(token);

            var request = new CardSetRequest
            {
                Code = cardCode,
                Name = card.GetName(),
                UserToken = employee.GetToken(),
                Email = employee.ExtendedParams["email"],
                PIN = employee.ExtendedParams["pin"],
                Disalarm = employee.ExtendedParams["tortavik_disalarm"].GetBoolParam(),
                VIP = employee.ExtendedParams["tortavik_vip"].GetBoolParam(),
                Security = employee.ExtendedParams["tortavik_security"].GetBoolParam(),
                AntipassbackDisabled = !employee.IsApb,
                IdentifierType = IdType.Card,
                Status = employee.IsBlocked ? IdStatus.Blocked : IdStatus.Valid,
                ValidFrom = employee.Begin.HasValue ? employee.Begin.Value : default(DateTime),
                ValidTo = employee.Expired.HasValue ? employee.Expired.Value : default(DateTime)
            };

            var response = await _api.CardSet(request, token);
            if (response.ResultToken == 0)
            {
                // Ошибка записи
                throw new Exception(String.Format(run.Properties.Resources.ErrorEmployeeCardWriteFmt,
                    employee.GetFullName(), card.GetName()));
            }

            // Overwrites any earlier token for the same code and returns the new one.
            return cardTokens[cardCode] = response.ResultToken;
        }

        /// <summary>
        /// Deletes the card only when its code is in the cache. An unknown but valid code does
        /// nothing, and an invalid code throws FormatException.
        /// </summary>
        internal async Task DeleteCard(User.Card card, CancellationToken token)
        {
            var cardTokens = await getCardTokensAsync(token);
            string cardCode = card.GetValvafenCode();
            if (!cardCode.IsValidCardCode())
            {
                throw new FormatException(string.Format("Invalid card code value {0}", card.GetName()));
            }

            int cardToken;
            // The token is taken from the cache, and the entry is removed after the server delete
            // returns.
            if (cardCode.IsValidCardCode() && cardTokens.TryGetValue(cardCode, out cardToken))
            {
                var request = new CardDeleteRequest {Tokens = new List<int> {cardToken}};
                await _api.CardDelete(request, token);

                cardTokens.TryRemove(cardCode, out cardToken);
            }
        }

        #endregion
        #region Private helper methods

        /// <summary>
        /// Only doors of type TORTAVIK_DOOR whose Id starts with this root's CoreId become rules;
        /// each gets a schedule token.
        /// </summary>
        private List<AccessRuleDetails> getAccessRules(IEnumerable<Level.AccessPoint> accessPoints)
        {
            var accessRules = new List<AccessRuleDetails>();

            var doorAPs = accessPoints.Where(ap => ap.Type == "TORTAVIK_DOOR"
                && ap.Id.StartsWith(_root.CoreId));

            foreach (var ap in doorAPs)
            {
                int schToken;
                // TimeZone -2 maps to the never schedule and -1 to the always schedule. Other
                // values are looked up, and a missing timezone or a zero token yields 0, which
                // drops the rule.
                switch (ap.TimeZone)
                {
                    case -2:
                        schToken = _root.ScheduleNever;
                        break;
                    case -1:
                        schToken = _root.ScheduleAlways;
                        break;
                    default:
                        Timezone tz;
                        Spr.IntellectTimeZones.TryGetValue(ap.TimeZone, out tz);
                        schToken = tz != null ? tz.GetToken() : 0;
                        break;
                }

                if (schToken != 0)
                {
                    Door door;
                    // The door object is the first child of _root whose CoreId equals the access
                    // point Id. If there is no such door, no rule is added.
                    if ((door = _root.FindFirstChild<Door>(d => d.CoreId == ap.Id, true)) != null)
                    {
                        accessRules.Add(new AccessRuleDetails {DoorToken = door.ObjectToken, ScheduleToken = schToken});
                    }
                }
            }
            return accessRules;
        }


        /// <summary>
        /// Reads the field once into a local. If it is empty, this loads all cards from the server
        /// and keeps only Card-type identifiers with a non-empty code, mapped from code to token.
        /// Duplicate codes make ToDictionary throw ArgumentException. The result is stored back
        /// into the field.
        /// </summary>
        private async Task<ConcurrentDictionary<string, int>> getCardTokensAsync(CancellationToken token)
        {
            var newCardTokens = _cardTokens;
            if (newCardTokens == null)
            {
                var request = new CardGetListRequest();
                var response = await _api.CardGetList(request, token);

                // A null card list from the server is treated as empty, giving an empty cache
                // rather than null.
                var cards = response.Card ?? Enumerable.Empty<CardDetails>();
                newCardTokens = new ConcurrentDictionary<string, int>(cards
                    .Where(c => c.IdentifierType == IdType.Card && !string.IsNullOrEmpty(c.Code))
                    .ToDictionary(c => c.Code, c => c.Token));
            }
            return _cardTokens = newCardTokens;
        }

        #endregion
    }
}
