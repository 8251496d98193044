namespace SharpUtils
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using ITV.Misc;

    /// <summary>
    /// Пользователь конфигурации Интеллект.
    /// </summary>
    internal sealed class User
    {
        #region Переменные объекта

        /// <summary>
        /// Идентификатор пользователя.
        /// </summary>
        internal readonly string Id;

        /// <summary>
        /// Имя пользователя.
        /// </summary>
        internal readonly string Name;

        /// <summary>
        /// Идентификатор отдела, к которому привязан пользователь.
        /// </summary>
        internal readonly string DepId;

        /// <summary>
        /// Заблокирован или нет пользователь.
        /// </summary>
        internal readonly bool IsBlocked;

        /// <summary>
        /// Пин-код пользователя.
        /// </summary>
        internal readonly string PinCode;

        /// <summary>
        /// Может ли карта проходить Антипассбэк.
        /// </summary>
        internal readonly bool IsApb;

        /// <summary>
        /// Область, в которой находится пользователь (для Антипассбэка).
        /// </summary>
        internal string AreaID;

        /// <summary>
        /// Срок действия - начинается ли он с какого то момента времени.
        /// </summary>
        internal readonly DateTime? Begin;

        /// <summary>
        /// Срок действия - окончание срока действия, если задано.
        /// </summary>
        internal readonly DateTime? Expired;

        /// <summary>
        /// Привязанные к пользователю карты.
        /// </summary>
        internal readonly IReadOnlyList<Card> Cards;

        /// <summary>
        /// Уровни доступа пользователя.
        /// </summary>
        internal readonly IReadOnlyList<LevelInfo> Levels;

        /// <summary>
        /// Дополнительные параметры пользователя.
        /// </summary>
        internal readonly IDictionary<string, string> ExtendedParams;

        /// <summary>
        /// Регулярное выражение для разбора уровней с временными ограничениями.
        /// </summary>
        private static readonly Regex _levelTimesRegex =
            new Regex("((?<level>\\d+)_" +
                    "(?<begin>\\d{2}(-\\d{2}){2} \\d{1,2}(:\\d{2}){2})\\*" +
                    "(?<end>\\d{2}(-\\d{2}){2} \\d{1,2}(:\\d{2}){2})[,]??)");

        #endregion

        #region Основные методы

        /// <summary>
        /// Создать объект данных пользователя.
        /// </summary>
        private User(string id, string name, string depId, bool isBlocked, string pinCode, bool isApb, string areaID, DateTime? begin, DateTime? expired, IReadOnlyList<Card> cards, IReadOnlyList<LevelInfo> levels, IDictionary<string, string> extendedParams)
        {
            this.Id = id;
            this.Name = name;
            this.DepId = depId;
            this.IsBlocked = isBlocked;
            this.PinCode = pinCode;
            this.IsApb = isApb;
            this.AreaID = areaID;
            this.Begin = begin;
            this.Expired = expired;
            this.Cards = cards;
            this.Levels = levels;
            this.ExtendedParams = extendedParams;
            // -1 anywhere in the levels means the user has access everywhere.
            this.IsAlwaysLevel = levels.Any(l => l.Id == -1);
        }
        #endregion

        #region Вычисляемые параметры и методы

        internal bool IsAlwaysLevel { get; private set; }

        /// <summary>
        /// Не содержит ли пользователь действующих уровней доступа.
        /// </summary>
        internal bool IsNeverLevel
        {
            get
            {
                // A user with only -2, only expired temporary levels, or ids that are not positive
                // has no active levels.
                return !this.IsAlwaysLevel && !this.ActiveLevelIds.Any();
            }
        }

        /// <summary>
        /// Распарсить строку в список уровней.
        /// </summary>
        internal static List<int> ParseLevelsList(string levelsString)
        {
            var result = new List<int>();

            // Разбираем список уровней.
            var levelList = levelsString.Split(new[] { ',' });

            // Для каждой записи того что получились.
            for (var i = 0; i < levelList.Length; ++i)
            {
                // Если пустая - ничего не делаем.
                if (string.IsNullOrEmpty(levelList[i]))
                    continue;

                // Special tokens: "-" maps to -2 (no access) and "*" maps to -1 (all access).
                // Positive numbers are real level ids. Tokens that are neither special nor
                // integers are silently dropped, so "3,x,*" gives [3, -1].
                if (levelList[i] == "-")
                {
                    result.Add(-2);
                }
                else if (levelList[i] == "*")
                {
                    result.Add(-1);
                }
                else
                {
                    int level;

                    if (int.TryParse(levelList[i], out level))
                        result.Add(level);
                }
            }

            return result;
        }

        /// <summary>
        /// Разобрать строку со временными ограничениями в коллецкию уровней с интервалами действия.
        /// </summary>
        private static IReadOnlyDictionary<int, Tuple<DateTime, DateTime>> parseLevelsTimes(string levelsTimesString)
        {
            var result = new Dictionary<int, Tuple<DateTime, DateTime>>();
            var matches = _levelTimesRegex.Matches(levelsTimesString);
            foreach (var match in matches.Cast<Match>())
            {
                int level;
                // Level ids must be positive, because -1 and -2 are reserved markers and cannot
                // carry a time window.
                if (!int.TryParse(match.Groups["level"].Value, out level) || level <= 0)
                    continue;

                DateTime begin, end;
                // Example entry: "5_01-02-24 8:00:00*01-03-24 18:00:00". Begin must be strictly
                // earlier than end, otherwise the entry is ignored. If the same level appears
                // twice, the later match overwrites the earlier one.
                if (DateTime.TryParseExact(match.Groups["begin"].Value, "dd-MM-yy H:mm:ss", null, DateTimeStyles.None, out begin) &&
                    DateTime.TryParseExact(match.Groups["end"].Value, "dd-MM-yy H:mm:ss", null, DateTimeStyles.None, out end) &&
                    begin < end)
                {
                    // The indexer is used rather than Add, so duplicates do not throw.
                    result[level] = Tuple.Create(begin, end);
                }
            }

            return result;
        }

        /// <summary>
        /// Создать список карт из строки.
        /// </summary>
        private static List<Card> getCardList(string cardString, string facilityString, SprParser.CardTransformFunc transformFunc)
        {
            // Список для сохранения результата.
            var destination = new List<Card>();

            // Разбираем строку на вхождения адресов параметров карт.
            var cards = cardString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Card codes and facilities are paired by position. Extra items in the longer list are
            // ignored, so "111 222" with "10" yields only card 111/10.
            var facilites = facilityString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // По всем распарсенным адресам.
            for (var i = 0; cards.Length > i && facilites.Length > i; ++i)
            {
                // Пытаемся найти карту по ее адресу.
                var card = new Card(cards[i], facilites[i]);
                // The transform may replace the card or return null. Cards that are null or that
                // have an empty code or facility after the transform are dropped.
                if (transformFunc != null)
                    card = transformFunc(card);

                if (null == card || string.IsNullOrEmpty(card.Facility) || string.IsNullOrEmpty(card.Code))
                    continue;

                destination.Add(card);
            }

            return destination;
        }

        /// <summary>
        /// Builds the user's level list. If the user's own list is empty or starts with a comma,
        /// the department levels are inherited first. A department list that is empty or contains
        /// "-" becomes a single inherited -2, and one that contains "*" becomes a single inherited
        /// -1. The user's own levels are then appended, and if nothing was produced at all, a
        /// non-inherited -2 is added so the list is never empty.
        /// </summary>
        private static List<LevelInfo> parseLevelsInfo(string userLevelsString, string levelsTimesString, string depLevelsString)
        {
            var result = new List<LevelInfo>();

            // A leading comma counts as "inherited", so ",5,7" takes the department levels and
            // also appends 5 and 7 from the same string. Empty entries are skipped by
            // ParseLevelsList.
            if (string.IsNullOrEmpty(userLevelsString) || userLevelsString.StartsWith(","))
            {
                // Если у пользователя не задан (унаследован) список уровней - используем список уровней отдела.
                var list = ParseLevelsList(depLevelsString);
                if (list.Count == 0 || list.Contains(-2))
                    result.Add(new LevelInfo(-2, true));
                else if (list.Contains(-1))
                    result.Add(new LevelInfo(-1, true));
                else
                    result.AddRange(list.Select(l => new LevelInfo(l, true)));
            }

            // Разбираем ограничения по времени на использование уровней.
            var levelTimes = parseLevelsTimes(levelsTimesString);

            // По всем разобранным строкам.
            foreach (var level in ParseLevelsList(userLevelsString))
            {
                Tuple<DateTime, DateTime> times;

                // Only levels with a valid interval become temporary. A level with no matching
                // entry in levelsTimes stays permanent, so IsActive is always true for it.
                result.Add(levelTimes.TryGetValue(level, out times) ? new LevelInfo(level, times.Item1, times.Item2) : new LevelInfo(level, false));
            }

            if (result.Count == 0)
                result.Add(new LevelInfo(-2, false));

            return result;
        }

        internal static bool TryParse(string data, SprParser.CardTransformFunc transformFunc, out User destination)
        {
            // Разбираем строку с данными пользователя на отдельные параметры.
            var settings = data.Split(new[] { SeparatorConfig.SEPARATOR2 });

            FixedParamsDataInfo fixedConfigParams = SprParser.Get().UserDataInfo;
            var minParamCount = fixedConfigParams.FixedParamsCount + fixedConfigParams.ExParamsCount;
            // The field count must match exactly, fixed plus extended parameters. Any other count
            // rejects the whole record, which protects the fixed indexes used below.
            if (settings.Length != minParamCount)
            {
                destination = null;
                return false;
            }

            // Получаем из параметров пользователя необходимые параметры.
            var id = settings[0];
            var name = settings[1];
            string depId = settings[12];

            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(depId))
            {
                destination = null;
                return false;
            }

            var extParams = new Dictionary<string, string>();

            // расширенные параметры слева направо занимают последние ячейки settings пользователя
            foreach (var extUserParam in SprParser.Get().ExtUserParamsForFullCfg)
            {
                // Extended parameters sit after the fixed fields, and Key is the offset past
                // FixedParamsCount.
                var param = settings[fixedConfigParams.FixedParamsCount + extUserParam.Key];
                // Guids are lower-cased so that later string comparisons do not depend on case.
                if (extUserParam.Value == "guid")
                    param = param.ToLower();

                extParams.Add(extUserParam.Value, param);
            }

            // Вычисляемые ext_user_param параметры не передаются в конфиг
            // по этой причине добавляем их с пустыми значениями
            SprParser.Get().ExtUserParamsForDynamic.Except(SprParser.Get().ExtUserParamsForFullCfg.Select(ex => ex.Value)).ToList().ForEach(exp => extParams.Add(exp, string.Empty));

            DateTime? until = null;
            DateTime? from = null;
            var formats = new[] { "dd.MM.yyyy H:mm:ss", "dd.MM.yyyy" };
            DateTime dt;
            // Field 5 is the expiry and field 6 is the start. A value that does not parse leaves
            // the date null, meaning no limit on that side.
            if (DateTime.TryParseExact(settings[5], formats, null, DateTimeStyles.None, out dt))
                until = dt;

            if (DateTime.TryParseExact(settings[6], formats, null, DateTimeStyles.None, out dt))
                from = dt;

            destination = new User(
                id, // Параметр сохранения идентификатора.
                name, // Параметр сохранения имени.
                depId, // Параметр сохранения принадлежности к отделу.
                (settings[8] == "1"), // Устанавливаем, заблокирован ли пользователь.
                settings[4], // Устанавливаем пин-код пользователя.
                (settings[7] == "1"), // Устанавливаем, можно ли использовать Антипассбэк.
                settings[10], // Устанавливаем текущую область пользователя (для Антипассбэка).
                from, // Устанавливаем начало срока действия.
                until, // Устанавливаем окончание срока действия.
                getCardList(
                    settings[3],
                    settings[2],
                    transformFunc), // Создаем список привязанных карт.
                parseLevelsInfo(
                    settings[9],
                    settings[11],
                    settings[13]), // Получаем доступные уровни.
                extParams); // Расширенные параметры пользователя.

            return true;
        }

        /// <summary>
        /// Message variant of the parse. Every extended parameter name is read from the message,
        /// and unlike the config path no guid lower-casing is applied.
        /// </summary>
        internal static bool TryParse(ref ITV.Misc.Msg message, SprParser.CardTransformFunc transformFunc, IReadOnlyList<string> extParams, out User destination)
        {
            var id = message.GetParam("person_id");
            var name = message.GetParam("name");
            var depId = message.GetParam("parent_id");

            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(depId))
            {
                destination = null;
                return false;
            }

            var extUserParams = new Dictionary<string, string>();
            foreach (string extParam in extParams)
                extUserParams[extParam] = message.GetParam(extParam);

            DateTime? until = null;
            DateTime? from = null;
            var formats = new[] { "dd.MM.yyyy H:mm:ss", "dd.MM.yyyy" };
            DateTime dt;
            if (DateTime.TryParseExact(message.GetParam("expired"), formats, null, DateTimeStyles.None, out dt))
                until = dt;

            if (DateTime.TryParseExact(message.GetParam("begin"), formats, null, DateTimeStyles.None, out dt))
                from = dt;

            destination = new User(
                id, // Параметр сохранения идентификатора.
                name, // Параметр сохранения имени.
                depId, // Параметр сохранения принадлежности к отделу.
                (message.GetParamAsInt32("is_locked") == 1), // Устанавливаем, заблокирован ли пользователь.
                message.GetParam("pin"), // Устанавливаем пин-код пользователя.
                (message.GetParamAsInt32("is_apb") == 1), // Устанавливаем, можно ли использовать Антипассбэк.
                message.GetParam("area_id"), // Устанавливаем текущую область пользователя (для Антипассбэка).
                from, // Устанавливаем начало срока действия.
                until, // Устанавливаем окончание срока действия.
                getCardList(message.GetParam("card"), message.GetParam("facility_code"), transformFunc), // Создаем список привязанных карт.
                parseLevelsInfo(
                    message.GetParam("level_id"),
                    message.GetParam("levels_times"),
                    message.GetParam("depatment_levels")), // Получаем доступные уровни.
                extUserParams);
            return true;
        }

        /// <summary>
        /// Получить версию карты с измененными унаследованными уровнями.
        /// </summary>
        internal User ChangeInheritedLevels(Department actualDepartment)
        {
            // Only a user whose levels came from the department may be rebased. Calling this on
            // any other user is a misuse and throws.
            if (!this.Levels.Any(l => l.Inherited))
                throw new InvalidOperationException("Change inherited levels without inheritance");

            // Own levels are kept. Fresh inherited levels from the department are placed in front,
            // matching the order parseLevelsInfo produces.
            var levelsCopy = this.Levels.Where(l => !l.Inherited).ToList();
            levelsCopy.InsertRange(0, actualDepartment.LevelList.Select(l => new LevelInfo(l, true)));

            return new User(
                this.Id,
                this.Name,
                this.DepId,
                this.IsBlocked,
                this.PinCode,
                this.IsApb,
                this.AreaID,
                this.Begin,
                this.Expired,
                this.Cards,
                levelsCopy,
                this.ExtendedParams);
        }

        internal static User GetUserByCard(Card card)
        {
            return card != null ? GetUserByCard(card.Facility, card.Code) : null;
        }

        /// <summary>Поиск пользователя по коду и facility + коду.</summary>
        /// <param name="facility">Имя поля Wiegend26.</param>
        /// <param name="code">Код.</param>
        /// <returns>Пользователь, <see langword="null"/> - если пользователь не найден.</returns>
        internal static User GetUserByCard(string facility, string code)
        {
            // Returns null only when both values are blank. A null facility matches by code alone,
            // while an empty facility still requires an exact match on facility.
            if (string.IsNullOrWhiteSpace(facility) && string.IsNullOrWhiteSpace(code))
                return null;

            // Returns the first match in dictionary enumeration order, so if several users share a
            // card, which one is returned is not fixed.
            return SprParser.Get().IntellectUsers.Values.FirstOrDefault(user => user.Cards != null && user.Cards.Any(card =>
                facility != null
                    ? (card.Code == code && card.Facility == facility)
                    : (card.Code == code)));
        }

        internal static User GetUserByPinCode(string pinCode)
        {
            if (string.IsNullOrWhiteSpace(pinCode))
                return null;

            // Same first-match rule as the card lookup when several users share a PIN.
            return SprParser.Get().IntellectUsers.Values.FirstOrDefault(user => user.PinCode == pinCode);
        }

        /// <summary>
        /// Checks run in order: access point, then block, then dates, then levels, then
        /// anti-passback. The first failure returns immediately. Dates are checked only when
        /// checkDates is set.
        /// </summary>
        internal AccessState CheckAccessState(string accessPointId, string accessPointType, bool checkBlock = true, bool checkDates = false, string apbAreaID = "")
        {
            // Проверяем, передан ли параметр с точкой доступа и типом.
            if (string.IsNullOrWhiteSpace(accessPointId) || string.IsNullOrWhiteSpace(accessPointType))
                return AccessState.WrongAccessPoint;

            if (checkBlock && this.IsBlocked)
                return AccessState.UserBlocked;

            if (checkDates)
            {
                var now = DateTime.Now;
                // A null Begin makes this comparison false, so a user without a start date passes
                // this check.
                if (now < this.Begin)
                    return AccessState.DateHasNotCome;

                // A null Expired also makes the comparison false, so there is no expiry in that
                // case.
                if (this.Expired != default(DateTime) && now > this.Expired)
                    return AccessState.CardExpired;
            }

            var accessState = AccessState.WrongLevel;

            // Разбираем разонадешенные пользователю уровни доступа.
            foreach (var userLevel in this.Levels)
            {
                switch (userLevel.Id)
                {
                    case -2: continue; // Пропускаем пользователей без уровней.
                    // -1 grants access without consulting any access point.
                    case -1: accessState = AccessState.AccessAllowed; break;
                    default:
                        {
                            Level level;
                            if (SprParser.Get().IntellectLevels.TryGetValue(userLevel.Id, out level))
                            {
                                // The point must belong to the level, and the level's own check,
                                // which receives the LevelInfo and so its time window, must also
                                // allow access.
                                if (level.AccessPoints.Any(ap => ap.Id == accessPointId && ap.Type == accessPointType) &&
                                    level.CheckAccessState(accessPointId, accessPointType, userLevel) == AccessState.AccessAllowed)
                                {
                                    accessState = AccessState.AccessAllowed;
                                }
                            }
                        }
                        break;
                }

                // Stop at the first level that grants access.
                if (accessState == AccessState.AccessAllowed)
                    break;
            }

            // Anti-passback applies only after access is granted, and only when the user is
            // already in the requested area. With an empty apbAreaID the check is skipped.
            if (accessState == AccessState.AccessAllowed &&
                this.IsApb &&
                !string.IsNullOrWhiteSpace(apbAreaID) &&
                this.AreaID == apbAreaID)
            {
                return AccessState.Antipassback;
            }

            return accessState;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Класс описывает атрибуты карты.
        /// </summary>
        internal class Card
        {
            #region Переменные объекта

            /// <summary>
            /// Код карты.
            /// </summary>
            internal readonly string Code;

            /// <summary>
            /// Когда-то называлось "Номером сайта".
            /// </summary>
            internal readonly string Facility;

            #endregion

            #region Основные методы

            internal Card(string code, string facility)
            {
                this.Code = code;
                this.Facility = facility;
            }
            public override bool Equals(object obj)
            {
                // This calls the overloaded ==, which checks reference equality first, so there is
                // no recursion.
                if (this == obj)
                    return true;

                var card = obj as Card;

                if (card == null)
                    return false;

                return (Code == card.Code) && (Facility == card.Facility);
            }

            public override int GetHashCode()
            {
                // Code and Facility must be non-null here, otherwise this throws. Cards produced
                // by getCardList always satisfy that.
                return Code.GetHashCode() * 0x1D ^ Facility.GetHashCode();
            }
            public static bool operator == (Card first, Card second)
            {
                if (ReferenceEquals(first, second))
                    return true;

                if (ReferenceEquals(first, null))
                    return false;

                return first.Equals(second);
            }

            public static bool operator != (Card first, Card second)
            {
                if (ReferenceEquals(first, second))
                    return false;

                if (ReferenceEquals(first, null))
                    return true;

                return !first.Equals(second);
            }
            #endregion
        }

        internal class LevelInfo
        {
            #region Переменные объекта

            /// <summary>
            /// Идентификатор уровня доступа.
            /// </summary>
            internal readonly int Id;

            /// <summary>
            /// Уровень унаследован от отдела.
            /// </summary>
            internal readonly bool Inherited;

            /// <summary>
            /// Начало интервала действия уровня доступа
            /// </summary>
            internal readonly DateTime? Begin;

            /// <summary>
            /// Окончание интервала действия уровня доступа.
            /// </summary>
            internal readonly DateTime? End;

            #endregion

            /// <summary>
            /// Only the constructor that takes times sets both dates, so inherited and plain levels
            /// are never temporary.
            /// </summary>
            internal bool Temporary { get { return !this.Inherited && this.Begin != null && this.End != null; } }

            /// <summary>
            /// Both bounds are inclusive. DateTime.Now is read twice, so a call that straddles the
            /// end boundary can see two different times.
            /// </summary>
            internal bool IsActive { get { return !this.Temporary || (DateTime.Now >= this.Begin.Value && DateTime.Now <= this.End.Value); } }

            #region Основные методы

            internal LevelInfo(int id, bool inherited)
            {
                this.Id = id;
                this.Inherited = inherited;
                this.Begin = null;
                this.End = null;
            }

            internal LevelInfo(int id, DateTime begin, DateTime end)
            {
                this.Id = id;
                this.Inherited = false;
                this.Begin = begin;
                this.End = end;
            }
            #endregion
        }

        /// <summary>
        /// Возвращает идентификаторы всех действующих уровней.
        /// </summary>
        internal IEnumerable<int> ActiveLevelIds { get { return this.Levels.Where(l => l.Id > 0 && l.IsActive).Select(l => l.Id); } }

        #endregion
    }

    /// <summary>
    /// Данные пользовательского кастомного идентификатора.
    /// </summary>
    internal sealed class CustomIdentifier
    {
        #region Константы

        /// <summary>
        /// Количество необходимых параметров
        /// </summary>
        private static readonly int DEFAULT_PARAMS_COUNT = 3;

        #endregion

        #region Переменные объекта

        /// <summary>
        /// Тип кастомного идентификатора.
        /// </summary>
        internal readonly string Type;

        /// <summary>
        /// Идентификатор кастомного идентификатора.
        /// </summary>
        internal readonly string Id;

        /// <summary>
        /// Имя кастомного идентификатора.
        /// </summary>
        internal readonly string Name;

        /// <summary>
        /// Идентификатор пользователя, которому принадлежит данный идентификатор.
        /// </summary>
        internal readonly string UserId;

        /// <summary>
        /// Дополнительные параметры идентификатора.
        /// </summary>
        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        #endregion

        #region Основные методы

        /// <summary>
        /// Создать объект данных кастомного идентификатора.
        /// </summary>
        private CustomIdentifier(string coreType, string coreId, string userId, string name, Dictionary<string, string> extendedParams)
        {
            Type = coreType;
            Id = coreId;
            UserId = userId;
            Name = name;
            ExtendedParams = extendedParams;
        }

        #endregion

        #region Вычисляемые параметры и методы

        /// <summary>
        /// Получить ключ для словаря по типу и идентификатору.
        /// </summary>
        internal string TypeIDKey { get { return string.Format(SprParser.CII_TYPE_ID_FMT, Type, Id); } }

        internal static bool TryParseTypeAndParamNames(string data, out string ciiType, out IReadOnlyList<string> paramNames)
        {
            ciiType = string.Empty;
            paramNames = null;

            if (string.IsNullOrWhiteSpace(data))
                return false;

            var ciiTypeParamAndDescription = data.Split(new[] { SeparatorConfig.CII_TYPE_DELIM });
            if (ciiTypeParamAndDescription.Length != 2)
                return false;

            ciiType = ciiTypeParamAndDescription.First();
            if (string.IsNullOrWhiteSpace(ciiType))
                return false;

            paramNames = ciiTypeParamAndDescription[1].Split(new[] { SeparatorConfig.CII_PARAM_NAME_DELIM }).ToList();
            // Parameter names must be non-blank and unique, because they become dictionary keys in
            // Parse.
            if (paramNames.Any(p => string.IsNullOrWhiteSpace(p)) || (paramNames.Distinct().Count() != paramNames.Count))
                return false;

            return true;
        }

        internal static CustomIdentifier Parse(string coreType, IReadOnlyList<string> paramNames, string data)
        {
            // Разбираем строку с данными идентификатора на отдельные параметры.
            var settings = data.Split(new[] { SeparatorConfig.CII_PARAM_DELIM });
            // The first three fields, id, user id and name, are required and must be non-blank.
            // The names follow in the same order as paramNames.
            if (settings.Length != (paramNames.Count + DEFAULT_PARAMS_COUNT) || settings.Take(3).Any(s => string.IsNullOrWhiteSpace(s)))
                return null;

            return new CustomIdentifier(
                    coreType,
                    settings[0],
                    settings[1],
                    settings[2],
                    Enumerable.Range(0, paramNames.Count).ToDictionary(k => paramNames[k], v => settings[v + DEFAULT_PARAMS_COUNT]));
        }

        internal static CustomIdentifier Parse(ITV.Misc.Msg message, IReadOnlyList<string> paramNames)
        {
            var type = message.GetParam("objtype");
            var id = message.GetParam("objid");
            var name = message.GetParam("objname");
            var depId = message.GetParam("parent_id");

            if (string.IsNullOrWhiteSpace(type) || string.IsNullOrWhiteSpace(id) || string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(depId))
                return null;

            return new CustomIdentifier(
                    type,
                    id,
                    depId,
                    name,
                    paramNames.ToDictionary(k => k, v => message.GetParam(v)));
        }

        #endregion
    }

    /// <summary>
    /// Параметры события смены области пользователя.
    /// </summary>
    internal sealed class ChangeAreaIDArgs : EventArgs
    {
        #region Переменные объекта

        /// <summary>
        /// Пользователь на которого вешается событие.
        /// </summary>
        internal readonly User SourceUser;

        /// <summary>
        /// Устаревшая область пользователя.
        /// </summary>
        internal readonly string OldAreaId;

        #endregion

        #region Основные методы

        internal ChangeAreaIDArgs(User user, string oldAreaID)
        {
            this.SourceUser = user;
            this.OldAreaId = oldAreaID;
        }
        #endregion
    }

    /// <summary>
    /// Класс описывающий результаты динамического изменения объекта.
    /// </summary>
    internal class DynamicArgs<T> : EventArgs
    {
        #region Переменные объекта

        /// <summary>
        /// Динамический объект.
        /// </summary>
        internal readonly T ObjNew;

        /// <summary>
        /// Объект до динамического изменения.
        /// </summary>
        internal readonly T ObjOld;
        #endregion

        #region Основные методы

        /// <summary>
        /// Создать объект данных события изменения пользователя.
        /// </summary>
        internal DynamicArgs(T objOld, T objNew)
        {
            this.ObjOld = objOld;
            this.ObjNew = objNew;
        }
        #endregion
    }

    /// <summary>
    /// Класс описывающий результаты динамического изменения объекта.
    /// </summary>
    internal class BulkDynamicArgs<T> : EventArgs
    {
        /// <summary>
        /// Список изменённых объектов.
        /// </summary>
        internal readonly IReadOnlyList<System.Tuple<T, T>> OldToNewList;

        /// <summary>
        /// Создать объект данных события изменения пользователя.
        /// </summary>
        internal BulkDynamicArgs(IReadOnlyList<System.Tuple<T, T>> oldToNewList)
        {
            OldToNewList = oldToNewList;
        }
    }
}
