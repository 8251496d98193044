/*
 * Maps one event record: the Event object carries a time, a card, a message, a hardware unit and a
 * person. Message and Person are small nested shapes, and the hardware reuses
 * JStateList.JHardware.
 */
using Newtonsoft.Json;

namespace QuadeDor
{
	/// <summary>Структура записи события</summary>
	internal class JEvent
	{
		[JsonProperty(PropertyName = "Event")]
		internal EventData Event { get; set; }

		internal class Message
		{
			[JsonProperty( PropertyName = "LID" )]
			internal string LID { get; set; }

			[JsonProperty( PropertyName = "Kind" )]
			internal string Kind { get; set; }

			[JsonProperty( PropertyName = "Name" )]
			internal string Name { get; set; }

			[JsonProperty( PropertyName = "Comment", Required = Required.Default )]
			internal string Comment { get; set; }
		}

		internal class Person
		{
			[JsonProperty( PropertyName = "LID" )]
			internal string LID { get; set; }
			[JsonProperty( PropertyName = "FullName" )]
			internal string FullName { get; set; }
		}

		internal class EventData
		{
			/// <summary>
			/// Kept as text, not parsed into a date.
			/// </summary>
			[JsonProperty( PropertyName= "DateTime" )]
			internal string DateTime { get; set; }

			/// <summary>
			/// Card, hardware and person may be missing from an event, in which case they stay
			/// null.
			/// </summary>
			[JsonProperty(PropertyName = "card", Required = Required.Default)]
			internal string Card { get; set; }

			[JsonProperty( PropertyName = "message" )]
			internal Message Message { get; set; }

			[JsonProperty( PropertyName = "hardware", Required = Required.Default  )]
			internal JStateList.JHardware Hardware { get; set; }

			[JsonProperty(PropertyName = "person", Required = Required.Default)]
			internal Person Person { get; set; }
		}
	}
}
