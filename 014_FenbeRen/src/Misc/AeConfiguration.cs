/*
 * Immutable snapshot types for an OPC Alarms & Events server's address space and event metadata:
 * areas, sources with their condition names, and, per event type, the categories, each holding its
 * conditions with sub-conditions and its attributes keyed by attribute ID. Instances are created
 * only through internal constructors. The read-only properties wrap the lists and dictionaries
 * passed in rather than copying them, so those collections must not be changed after construction.
 */
using System;
using System.Collections.Generic;
using WellaTo.NativeComn;

namespace FenbeRen.Misc
{
	public sealed class AeEventAttr
	{
		// ReSharper disable once InconsistentNaming
		internal readonly Int32 ID;
		public readonly String Description;
		public readonly Type ValueType;
		internal AeEventAttr(Int32 id, String description, Type type)
		{
			ID = id;
			Description = description;
			ValueType = type;
		}

		public override String ToString()
		{
			// Gives the description followed by the CLR type name, for example "Level (Double)"; a
			// null ValueType would throw here.
			return String.Format("{0} ({1})", Description, ValueType.Name);
		}
	}
	public sealed class AeCondition
	{
		public readonly String Name;
		public readonly IReadOnlyList<String> SubConditions;
		internal AeCondition(String name, List<String> subConditions)
		{
			Name = name;
			SubConditions = subConditions;
		}

		public override String ToString()
		{
			// Sub-conditions are joined with ", ", so name "HiAlarm" with subs ["Hi", "HiHi"]
			// gives "HiAlarm. Sub: Hi, HiHi".
			return String.Format("{0}. Sub: {1}", Name, String.Join(", ", SubConditions));
		}
	}
	public sealed class AeEventCategory
	{
		// ReSharper disable once InconsistentNaming
		internal readonly Int32 ID;
		public readonly String Description;
		public readonly IReadOnlyList<AeCondition> Conditions;
		/// <summary>
		/// Keyed by the server's attribute ID, the same value stored in each AeEventAttr's ID.
		/// </summary>
		public readonly IReadOnlyDictionary<Int32, AeEventAttr> Attributes;
		internal AeEventCategory(Int32 id, String description, List<AeCondition> conditions, Dictionary<Int32, AeEventAttr> attributes)
		{
			ID = id;
			Description = description;
			Conditions = conditions;
			Attributes = attributes;
		}

		public override String ToString()
		{
			return String.Format("{0}. Conds: {1}, attrs: {2}", Description, Conditions.Count, Attributes.Count);
		}
	}
	public sealed class AeArea
	{
		public readonly String Name;
		public readonly String QualifiedName;
		internal AeArea(String name, String qualName)
		{
			Name = name;
			QualifiedName = qualName;
		}
	}
	public sealed class AeSource
	{
		public readonly String Name;
		public readonly String QualifiedName;
		public readonly IReadOnlyList<String> Conditions;
		internal AeSource(String name, String qualName, List<String> conditions)
		{
			Name = name;
			QualifiedName = qualName;
			Conditions = conditions;
		}
	}
	public sealed class AeConfiguration
	{
		public readonly IReadOnlyList<AeArea> Areas;
		public readonly IReadOnlyList<AeSource> Sources;
		/// <summary>
		/// ReadConfiguration adds one entry per AeEventType value; a type whose category query
		/// failed maps to an empty list rather than being absent.
		/// </summary>
		public readonly IReadOnlyDictionary<AeEventType, IReadOnlyList<AeEventCategory>> EventCategories;
		internal AeConfiguration(
			List<AeArea> areas,
			List<AeSource> sources,
			Dictionary<AeEventType, IReadOnlyList<AeEventCategory>> eventCategories)
		{
			Areas = areas;
			Sources = sources;
			EventCategories = eventCategories;
		}
	}
}
