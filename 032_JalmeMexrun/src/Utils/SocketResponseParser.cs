/*
 * Turns raw socket text into values. Parse extracts a quoted, comma-separated list from a reply.
 * EventParse splits an event line on '|' and picks a builder by its first field, reading general
 * events by fixed field positions with a fallback for each empty field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeMex.run.Properties;

namespace JalmeMex.run.Utils
{
	internal static class SocketResponseParser
	{
		/// <summary>
		/// Maps the numeric component code in field 3 of a general event to a readable name.
		/// </summary>
		private static readonly Dictionary<string, string> components = new Dictionary<string, string>
		{
			{ "210", "AEOS AccessPoint" },
			{ "211", "AEOS secured input" },
			{ "212", "AEOS Output" },
			{ "213", "AEOS infrastructure" },
			{ "214", "AEOS Counting" },
			{ "215", "AEOS Intrusion detection" },
			{ "216", "AEOS Toggle" },
			{ "217", "AEOS Education" },
			{ "218", "Miscellaneous" },
			{ "219", "AEOS Guard tour" },
			{ "220", "Response on Action" },
			{ "221", "Response on Expiration" },
			{ "222", "Response on Event" },
			{ "223", "Security level" },
			{ "224", "LoXS" },
			{ "225", "Key cabinet" },
			{ "226", "Offline" },
			{ "227", "Smartbadge" },
			{ "228", "Elevator" }
		};

		internal static IEnumerable<string> Parse(string raw)
		{
			Logging.Info("Parse service list");

			// Null or empty input, or a reply mentioning Exception, yields null.
			if (!string.IsNullOrEmpty(raw) && !raw.Contains("Exception"))
			{
				try
				{
					// Drops the first 9 and the last 3 characters before splitting. A reply
					// shorter than 12 characters throws here, and the catch returns null.
					raw = raw.Substring(9, raw.Length - 12);
					var strings = raw.Split(new[] { ',' }).ToList();
					// Only double quotes are trimmed, so a space after a comma stays at the start
					// of the next item.
					var trimmedStrings = strings.Select(str => str.Trim(new[] { '"', '"' }));
					return trimmedStrings.ToList();
				}
				catch (Exception ex)
				{
					Logging.Error($"Parser exception: {ex.Message}");
					return null;
				}
			}
			return null;
		}

		internal static AeosEvent EventParse(string source)
		{
			var fields = source.Split('|').ToList();
			if (fields == null)
			{
				return null;
			}
			if (fields.Count == 1)
			{
				return getSingleBlockEventResult(fields);
			}
			// A first field containing State:Event selects the state builder. Any other field goes
			// to getEventResult, which returns null for unknown types.
			return fields[0].Contains("State:Event") ? getStateEventResult(fields) : getEventResult(fields);
		}

		private static AeosEvent getSingleBlockEventResult(List<string> eventFields)
		{
			var result = new AeosEvent
			{
				Type = "State:Dunno",
				Reserved = eventFields[0]
			};
			return result;
		}

		private static AeosEvent getEventResult(List<string> eventFields)
		{
			switch (eventFields[0])
			{
				case "Event:HB":
					return new AeosEvent{ Type = "Event:HB", DescriptionType = "Heartbeat" };
				case "Event:INIT":
					return new AeosEvent{ Type = "Event:INIT", DescriptionType = "Init" };
				// Fields are read by position up to index 11, so a general event needs at least
				// twelve fields or indexing throws.
				case "Event:GE":
					var component = getComponent(eventFields);
					var descriptionType = getDescription(eventFields);
					var dateTime = getDate(eventFields);
					var badge = getBadge(eventFields);
					var carrier = getCarrier(eventFields, badge);
					var department = getDepartment(eventFields);
					var direction = getDirection(eventFields);
					var reserved = getReserved(eventFields);
					var result = new AeosEvent
					{
						Type = eventFields[0],
						Number = eventFields[1],
						Sender = eventFields[2],
						Component = component,
						ServiceName = eventFields[4],
						DescriptionType = descriptionType,
						Date = dateTime,
						Badge = badge,
						Carrier = carrier,
						Department = department,
						Direction = direction,
						Reserved = reserved
					};

					return result;
				default:
					return null;
			}
		}

		private static string getReserved(List<string> eventFields)
		{
			string reserved = string.Empty;
			// Each non-empty field is appended with a leading space, so fields "a", "", "b" give "
			// a b".
			for (var i = 12; i < eventFields.Count; i++)
			{
				if (!string.IsNullOrEmpty(eventFields[i]))
				{
					reserved = $"{reserved} {eventFields[i]}";
				}
			}
			return reserved;
		}

		private static Direction getDirection(List<string> eventFields)
		{
			var direction = Direction.No;
			if (!string.IsNullOrEmpty(eventFields[11]))
			{
				switch (eventFields[11])
				{
					case "0":
						direction = Direction.No;
						break;
					case "1":
						direction = Direction.In;
						break;
					case "2":
						direction = Direction.Out;
						break;
				}
			}
			return direction;
		}

		private static string getDepartment(List<string> eventFields)
		{
			string department = Resources.Unknown;
			if (!string.IsNullOrEmpty(eventFields[10]))
			{
				department = eventFields[10];
			}
			return department;
		}

		private static string getCarrier(List<string> eventFields, string badge)
		{
			// When the carrier field is empty, an empty badge gives an empty carrier and any other
			// badge gives the Unknown text.
			string carrier = string.IsNullOrEmpty(badge) ? string.Empty : Resources.Unknown;
			if (!string.IsNullOrEmpty(eventFields[9]))
			{
				carrier = eventFields[9];
			}
			return carrier;
		}

		private static string getBadge(List<string> eventFields)
		{
			string badge = Resources.Unknown;
			if (!string.IsNullOrEmpty(eventFields[8]))
			{
				badge = eventFields[8];
				badge = cardCodeCut(badge);
			}
			return badge;
		}

		private static DateTime getDate(List<string> eventFields)
		{
			string date = string.Empty;
			if (!string.IsNullOrEmpty(eventFields[6]))
			{
				// Field 6 is read as year, month and day digits (4, 2, 2), and field 7 as hour,
				// minute and second pairs. Shorter fields make Substring throw.
				date = $"{eventFields[6].Substring(0, 4)}/{eventFields[6].Substring(4, 2)}/{eventFields[6].Substring(6, 2)}";
			}
			string time = string.Empty;
			if (!string.IsNullOrEmpty(eventFields[7]))
			{
				time = $"{eventFields[7].Substring(0, 2)}:{eventFields[7].Substring(2, 2)}:{eventFields[7].Substring(4, 2)}";
			}
			if (string.IsNullOrEmpty(date) && string.IsNullOrEmpty(time))
			{
				return DateTime.MinValue;
			}
			// When both parts are empty the result is DateTime.MinValue. Otherwise the joined text
			// goes to DateTime.Parse, which throws if it cannot read it.
			return DateTime.Parse($"{date} {time}");
		}

		private static string getDescription(List<string> eventFields)
		{
			var descriptionType = string.Empty;
			if (!string.IsNullOrEmpty(eventFields[5]))
			{
				descriptionType = eventFields[5];
			}
			return descriptionType;
		}

		private static string getComponent(List<string> eventFields)
		{
			var component = string.Empty;
			if (!string.IsNullOrEmpty(eventFields[3]))
			{
				// A code missing from the table yields a default pair whose Value is null, and
				// that null is replaced by an empty string.
				component = components.FirstOrDefault(c => c.Key == eventFields[3]).Value;
				if (component == null)
					component = string.Empty;
			}
			return component;
		}

		private static AeosEvent getStateEventResult(List<string> eventFields)
		{
			// Needs at least four fields, since field 3 is read without a length check.
			string service = $"{eventFields[1]}:{eventFields[2]}";
			string reserved = eventFields[3] ?? string.Empty;
			var result = new AeosEvent
			{
				Type = "State:Event",
				ServiceName = service,
				Reserved = reserved
			};

			return result;
		}

		private static string cardCodeCut(string badge)
		{
			// Keeps only the text after the last space, so "12 34 56" becomes "56". A badge ending
			// in a space becomes empty.
			while (badge.Contains(" "))
			{
				int iter = badge.IndexOf(' ');
				badge = badge.Substring(iter + 1);
			}
			return badge;
		}
	}
}
