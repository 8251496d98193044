/*
 * Turns user records into comparable string parameters and checks provider settings. One GetParam
 * overload reads the external User and the other reads a BrileDexDataSet.User row. Each renders a
 * parameter in the same text form: flags as "1"/"0", dates in the first INTELLECT_DATE_FORMATS
 * entry, cards as space-separated lists. That shared form lets UserParamIsChanged compare values
 * by plain string equality and SetUserParam copy a row value into a Msg. The Validate overloads
 * check key/value settings and raise a ValidationException that names each failing parameter by
 * its localized label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Text;

using ITV.Misc;
using SharpUtils;

using BrileDex.run.Properties;

namespace BrileDex
{
    #region Пользовательские параметры (запись, вычисление)

    static class ParamExtensions
    {
        /// <summary>
        /// Looks up the resource "Param_" + name. If that resource is missing or empty, or the
        /// lookup throws, the raw name is used instead.
        /// </summary>
        internal static string GetLocalizedParameterName(string parameterName)
        {
            try
            {
                var localParamName = Resources.ResourceManager.GetString(string.Format("Param_{0}", parameterName));

                return string.IsNullOrEmpty(localParamName) ? parameterName : localParamName;
            }
            catch { return parameterName; }
        }
        
        /// <summary>
        /// Uses the row overload of GetParam, which throws InvalidOperationException for unknown
        /// names; each name in Params.ALL_USER_PARAMS has a case there.
        /// </summary>
        internal static void SetUserParam(this Msg message, BrileDexDataSet.User user, string paramName)
        {
            message.SetParam(paramName,
                user.GetParam(paramName));         
        }

        /// <summary>
        /// This is an ordinal string comparison, so both GetParam overloads must format a parameter
        /// identically, or an unchanged value reads as changed.
        /// </summary>
        internal static bool UserParamIsChanged(this User intellectUser, BrileDexDataSet.User user, string paramName)
        {
            var cidUserParamValue = user.GetParam(paramName);
            var intellectUserParamValue = intellectUser.GetParam(paramName);

            return cidUserParamValue != intellectUserParamValue;
        }

        /// <summary>
        /// Parsing accepts any of these formats, but output uses only the first, so reordering the
        /// array changes how begin and expired are written.
        /// </summary>
        static readonly string[] INTELLECT_DATE_FORMATS = new[] { "dd.MM.yyyy H:mm:ss", "dd.MM.yyyy", "dd-MM-yyyy H:mm:ss", "o" };

        internal static string GetParam(this User user, string paramName)
        {
            switch (paramName)
            {
                // стандартные параметры
                case "name":
                    return user.Name;

                case "is_apb":
                    return user.IsApb.AsString();

                case "is_locked":
                    return user.IsBlocked.AsString();

                case "begin":
                    return user.Begin.HasValue ? user.Begin.Value.ToString(INTELLECT_DATE_FORMATS[0]) : string.Empty;

                case "expired":
                    return user.Expired.HasValue ? user.Expired.Value.ToString(INTELLECT_DATE_FORMATS[0]) : string.Empty;

                case "facility_code":
                    return string.Join(" ", user.Cards.Select(c => c.Facility));

                case "card":
                    return string.Join(" ", user.Cards.Select(c => c.Code));

                // расширенные параметры
                case "parent_id":
                    return user.DepId;

                case "objid":
                    return user.Id;

                // The stored legacy text is re-parsed and rewritten in round-trip "o" form so it
                // can equal the row's Admission.ToString("o"). Text matching none of the formats
                // yields an empty string.
                case "started_at": // intellect legacy date
                    var startedAtOrNull = ((string)user.ExtendedParams["started_at"]).AsIntellectDateTime();
                    return startedAtOrNull.HasValue ? startedAtOrNull.Value.ToString("o") : string.Empty;

                default:
                    // пользовательские поля
                    return user.ExtendedParams[paramName];
            }
        }

        internal static string GetParam(this BrileDexDataSet.User user, string paramName)
        {
            switch (paramName)
            {
                // стандартные параметры
                case "external_id":
                    // A row with UserId 42 yields "cid_42"; a null id yields an empty string.
                    return user.IsUserIdNull() ? string.Empty : string.Format("cid_{0}", user.UserId);

                case "is_locked":
                    return (user.IsInactive || user.IsInBlackList).AsString();

                case "name":
                    // Fit truncates to the field's limit; a 300-character name keeps its first 255
                    // characters. Comment is the only text field taken without a limit.
                    return user.IsNameNull() ? string.Empty : user.Name.Fit(255);

                case "begin":
                    return user.IsDateStartLimitNull() ? string.Empty : user.DateStartLimit.ToString(INTELLECT_DATE_FORMATS[0]);

                case "expired":
                    return user.IsDateLimitNull() ? string.Empty : user.DateLimit.ToString(INTELLECT_DATE_FORMATS[0]);

                // расширенные параметры
                case "phone":
                    return user.IsPhoneNull() ? string.Empty : user.Phone.Fit(60);

                case "email":
                    return user.IsEmailNull() ? string.Empty : user.Email.Fit(60);

                case "comment":
                    return user.IsCommentsNull() ? string.Empty : user.Comments;

                case "passport":
                    return user.IsRGNull() ? string.Empty : user.RG.Fit(120);

                case "tabnum":
                    return user.IsRegistrationNull() ? string.Empty : user.Registration.Fit(60);

                case "post":
                    return user.IsPositionNull() ? string.Empty : user.Position.Fit(255);

                case "started_at":
                    return user.IsAdmissionNull() ? string.Empty : user.Admission.ToString("o");

                case "visit_birthplace":
                    return user.IsPlaceOfBirthNull() ? string.Empty : user.PlaceOfBirth.Fit(120);

                case "auto_number":
                    return user.IsCarPlateNull() ? string.Empty : user.CarPlate.Fit(300);

                case "auto_brand":
                    return user.formatCarBrand();

                case "teleph_work":
                    return user.formatWorkPhone();

                case "facility_code":
                    return user.formatFacility();

                case "card":
                    return user.formatCard();

                case "visit_reg":
                    return user.formatAddress();

                // Names without a case here, such as is_apb, parent_id or objid, throw.
                default:
                    throw new InvalidOperationException();
            }
        }

        // форматирование значений параметров для совместимости с ITV/iNTELLECT

        static string formatWorkPhone(this BrileDexDataSet.User user)
        {
            // Gives "phonexbranch" only if it fits 16 characters. Phone "4951234567" with branch
            // "123" gives "4951234567x123" (14). Branch "1234567" would make 18, so it is dropped
            // and the phone is cut to 16. A blank phone gives an empty string.
            return
                !user.IsWorkPhoneNull() && !string.IsNullOrWhiteSpace(user.WorkPhone)
                ? !user.IsBranchNull() && !string.IsNullOrWhiteSpace(user.Branch) && (user.WorkPhone.Length + user.Branch.Length + 1 <= 16)
                    ? string.Format("{0}x{1}", user.WorkPhone, user.Branch)
                    : user.WorkPhone.Fit(16)
                : string.Empty;
        }

        /// <summary>
        /// Joins brand, model and colour with spaces; model and colour are added only while the
        /// total stays under 32, counting a separator even when nothing precedes it. "Toyota",
        /// "Camry", "Silver" give 6+5+1=12, then 12+6+1=19, so all fit. The brand is added
        /// unchecked and trimmed by the final Fit.
        /// </summary>
        static string formatCarBrand(this BrileDexDataSet.User user)
        {
            const int MaxLength = 32;

            var autoBrand = new StringBuilder();

            if (!user.IsCarBrandNull() && !string.IsNullOrWhiteSpace(user.CarBrand))
                autoBrand.Append(user.CarBrand);

            if (!user.IsCarModelNull() && !string.IsNullOrWhiteSpace(user.CarModel)
                && (autoBrand.Length + user.CarModel.Length + 1 < MaxLength))
                autoBrand.AppendFormat("{0}{1}", autoBrand.Length > 0 ? " " : "", user.CarModel);

            if (!user.IsCarColorNull() && !string.IsNullOrWhiteSpace(user.CarColor)
                && (autoBrand.Length + user.CarColor.Length + 1 < MaxLength))
                autoBrand.AppendFormat("{0}{1}", autoBrand.Length > 0 ? " " : "", user.CarColor);

            return autoBrand.ToString().Fit(MaxLength) ?? string.Empty;
        }

        /// <summary>
        /// For Type 0 cards the facility is bits 16 to 23 of Number: 0x00AB1234 gives 0xAB = 171,
        /// and formatCard gives the low 16 bits, 0x1234 = 4660. Other types give facility 0 and
        /// their full number, so both lists keep one entry per card.
        /// </summary>
        static string formatFacility(this BrileDexDataSet.User user)
        {
            const string FacilityDelimiter = " ";

            return string.Join(FacilityDelimiter, user.GetCards().Select(
                (c) => c.Type == 0 ? (c.Number >> 16) & 0xFF : 0));
        }

        static string formatCard(this BrileDexDataSet.User user)
        {
            const string CardDelimiter = " ";

            return string.Join(CardDelimiter, user.GetCards().Select(
                (c) => c.Type == 0 ? c.Number & 0xFFFF : c.Number));
        }

        /// <summary>
        /// Non-blank parts are joined with "; " in the order address, neighbourhood, city, zip
        /// code, leaving no empty slots. The 120-character cut can end mid-field.
        /// </summary>
        static string formatAddress(this BrileDexDataSet.User user)
        {
            const int MaxLength = 120;
            const string FieldsDelimiter = "; ";

            var address = new List<string>();

            if (!user.IsAddressNull() && !string.IsNullOrWhiteSpace(user.Address))
                address.Add(user.Address);

            if (!user.IsNeighborhoodNull() && !string.IsNullOrWhiteSpace(user.Neighborhood))
                address.Add(user.Neighborhood);

            if (!user.IsCityNull() && !string.IsNullOrWhiteSpace(user.City))
                address.Add(user.City);

            if (!user.IsZipCodeNull() && !string.IsNullOrWhiteSpace(user.ZipCode))
                address.Add(user.ZipCode);

            return string.Join(FieldsDelimiter, address).Fit(MaxLength);
        }
        #endregion
        
        #region Вспомогательные методы (проверка и конвертация значений пользовательских параметров, словари параметров)

        /// <summary>
        /// Null passes through unchanged; "abcdef".Fit(4) gives "abcd", and a string at or under
        /// the limit is returned as is.
        /// </summary>
        internal static string Fit(this string value, int maxLength)
        {
            return (value != null && value.Length > maxLength) ? value.Substring(0, maxLength) : value;
        }

        internal static Boolean AsBool(this string value)
        {
            // Only "1" and "-1" read as true; null, "0", "true" and anything else give false.
            return value != null && (value == "1" || value == "-1");
        }

        internal static string AsString(this Boolean value)
        {
            return value ? "1" : "0";
        }

        internal static DateTime? AsIntellectDateTime(this string value)
        {
            DateTime result;
            // A null provider means the current culture; null input or text matching no format
            // gives null instead of an exception.
            if (DateTime.TryParseExact(value, INTELLECT_DATE_FORMATS, null, DateTimeStyles.None, out result))
                return result;

            return null;
        }

        /// <summary>
        /// ParamIsNotEmpty implies Exists. All missing names are reported in one exception before
        /// any value is checked, and an empty name list checks nothing.
        /// </summary>
        internal static void Validate(this IEnumerable<KeyValuePair<String, String>> parameters,
            ValidateRules rules, params string[] paramNames)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");

            if (paramNames == null || paramNames.Any() == false) return;            

            if (rules.HasFlag(ValidateRules.ParamIsNotEmpty))
                rules |= ValidateRules.Exists;

            if (rules.HasFlag(ValidateRules.Exists))
            { 
                var notExists = paramNames.Where(p => !parameters.Any(kvp => kvp.Key == p));

                if (notExists.Any())
                    throw createParamsNotSetException(notExists);
            }

            if (rules.HasFlag(ValidateRules.ParamIsNotEmpty))
            {
                // Only names that exist are tested; with duplicate keys, the first pair's value
                // decides.
                var byValue = paramNames.Where(p => parameters.Any(kvp => kvp.Key == p))
                                        .Where(p => string.IsNullOrWhiteSpace(parameters.First(kvp => kvp.Key == p).Value));

                if (byValue.Any())
                    throw createInvalidParamsException(byValue);
            }
        }

        /// <summary>
        /// For an enum, the text must convert and name a defined member; "99" converts but fails if
        /// no member has that value. Other types are checked for conversion only.
        /// </summary>
        internal static void Validate<T>(this IEnumerable<KeyValuePair<String, String>> parameters, params string[] paramNames)
        {
            if (typeof(T).IsEnum)
            {
                Validate<T>(parameters, v => Enum.IsDefined(typeof(T), v), paramNames);
            }
            else
            {
                Validate<T>(parameters, null, paramNames);
            }
        }

        internal static void Validate<T>(this IEnumerable<KeyValuePair<String, String>> parameters,
            Predicate<T> predicate, params string[] paramNames)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");

            // A string check without a predicate has nothing to test, so it returns before even
            // the existence check.
            if (paramNames == null || (typeof(T) == typeof(String) && predicate == null)) return;

            Validate(parameters, ValidateRules.Exists, paramNames);

            // Strings skip conversion; other types go through their TypeDescriptor converter.
            // Conversion or predicate exceptions count as failures, so a uint port of "abc" is
            // collected. All bad names are thrown together after the loop.
            var valueConverter = TypeDescriptor.GetConverter(typeof(T));
            var byValue = new List<String>();

            foreach (var paramName in paramNames)
            {
                try
                {
                    T typedValue = typeof(T) == typeof(String) ? (T)(object)(parameters.First(p => p.Key == paramName).Value)
                                                               : (T)valueConverter.ConvertFromString((parameters.First(p => p.Key == paramName).Value));

                    if (predicate != null && !predicate(typedValue))
                        byValue.Add(paramName);
                }
                catch { byValue.Add(paramName); }
            }

            if (byValue.Any())
                throw createInvalidParamsException(byValue);
        }

        internal static void ForEach<T>(this IEnumerable<T> collection, Action<T> action)
        {
            foreach (var item in collection)
                action(item);
        }

        internal static Dictionary<String, String> ToDictionary(this IEnumerable<KeyValuePair<string, string>> message)
        {
            // Resolves to Enumerable.ToDictionary with two selectors, not to itself; a duplicate
            // key throws ArgumentException.
            return message.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// Throws the ValidationException itself. Each name appears as its quoted localized label,
        /// and the labels are joined with ", " in place of {0}.
        /// </summary>
        private static Exception createParamsNotSetException(IEnumerable<string> paramNames)
        {
            var wrappedParamNames = paramNames.Select(p => string.Format("\"{0}\"", GetLocalizedParameterName(p)));
            throw new ValidationException(string.Format(Resources.ErrorParamsNotSetFmt, string.Join(", ", wrappedParamNames)));
        }

        private static Exception createInvalidParamsException(IEnumerable<string> paramNames)
        {
            var wrappedParamNames = paramNames.Select(p => string.Format("\"{0}\"", GetLocalizedParameterName(p)));
            throw new ValidationException(string.Format(Resources.ErrorInvalidParamsFmt, string.Join(", ", wrappedParamNames)));
        }
        #endregion
    }
}
