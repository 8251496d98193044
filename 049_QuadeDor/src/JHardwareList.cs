/*
 * Wraps the hardware list reply, whose items sit under Hardwares.Hardware. Each lookup is a linear
 * scan of that list, so all of them need a reply that had the array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeDor
{
	internal class JHardwareList
	{
		[JsonProperty( PropertyName = "Hardwares" )]
		internal HardwareField Hardwares { get; set; }

		/// <summary>
		/// Returns an empty string when lid isn't found. A found item's MasterLID is returned as
		/// is, null included.
		/// </summary>
		internal string GetMasterByChild( string lid )
		{
			foreach( var item in Hardwares.Container )
				if( item.LID == lid )
					return item.MasterLID;

			return string.Empty;
		}

		/// <summary>
		/// Returns an empty list when nothing matches; passing null finds the items that have no
		/// MasterLID.
		/// </summary>
		internal List<JHardware> GetChildsByMaster( string masterLid )
		{
			List<JHardware> items = new List<JHardware>();
			foreach( var item in Hardwares.Container )
				if( item.MasterLID == masterLid )
					items.Add( item );

			return items;
		}

		/// <summary>
		/// Stops at the first match, so with duplicate LIDs the earliest one wins.
		/// </summary>
		internal bool IsLidExist( string lid, out JHardware item )
		{
			foreach( var el in Hardwares.Container )
				if( el.LID == lid )
				{
					item = el;
					return true;
				}

			item = null;
			return false;
		}

		internal class HardwareField
		{
			[JsonProperty( "Hardware" )]
			internal List<JHardware> Container { get; private set; }
		}
	}
}
