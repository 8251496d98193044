/*
 * Shape of the local card list reply: Cards.Card is an array in which each card has its own LID
 * and its owner's LID.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeDor
{
	internal class JLCardList
	{
		[JsonProperty( PropertyName = "Cards" )]
		public LCardField Cards { get; set; }

		internal class LCardData
		{
			[JsonProperty(PropertyName = "LID")]
			public string LID { get; set; }

			[JsonProperty(PropertyName = "OwnerLID")]
			public string OwnerLID { get; set; }
		}
	
		internal class LCardField
		{
			[JsonProperty( "Card" )]
			public List<LCardData> Container { get; private set; }
		}
	}
}
