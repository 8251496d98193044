/*
 * Describes one hardware unit and copies its fields into a Msg as api_* parameters. CreateInstance
 * returns null for an empty LID. The nested kind holds type, model and description, and is built
 * only when all three are non-empty, otherwise null.
 */
using Newtonsoft.Json;
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
	internal class JHardware
	{
		internal static JHardware CreateInstance( string lid, string name, string masterLid, string type, string model, string descr )
		{
			if( string.IsNullOrEmpty( lid ) )
				return null;

			return new JHardware( lid, name, masterLid, type, model, descr );
		}

		internal JHardware(){}

		private JHardware( string lid, string name, string masterLid, string type, string model, string descr )
		{
			LID = lid;
			Name = name;
			MasterLID = masterLid;
			HardwareKind = JHardwareKind.GetInstance( type, model, descr );
		}

		/// <summary>
		/// Needs a non-null HardwareKind. Only Name is passed through Utils.FixParam before it is
		/// set.
		/// </summary>
		internal void InjectParams( Msg message )
		{
			message.SetParam( "api_lid", LID );
			message.SetParam( "api_name", Utils.FixParam( Name ) );
			message.SetParam( "api_master_lid", MasterLID );
			message.SetParam( "api_type", HardwareKind.DeviceType );
			message.SetParam( "api_descr", HardwareKind.Description );
			message.SetParam( "api_model", HardwareKind.DeviceModel );
		}

		[JsonProperty( PropertyName = "LID" )]
		internal string LID { get; private set; }

		[JsonProperty(PropertyName = "Name")]
		internal string Name { get; private set; }

		[JsonProperty(PropertyName = "MasterLID")]
		internal string MasterLID { get; private set; }

		[JsonProperty(PropertyName = "HardwareKind")]
		internal JHardwareKind HardwareKind { get; private set; }

		[JsonObject("HardwareKind")]
		internal class JHardwareKind
		{
			internal static JHardwareKind GetInstance( string type, string model, string descr )
			{
				if( string.IsNullOrEmpty( type ) || string.IsNullOrEmpty( model ) || string.IsNullOrEmpty( descr ) )
					return null;

				return new JHardwareKind( type, model, descr );
			}

			internal JHardwareKind() { }

			private JHardwareKind( string type, string model, string descr )
			{
				DeviceType = type;
				DeviceModel = model;
				Description = descr;
			}

			[JsonProperty( PropertyName = "DeviceType" )]
			internal string DeviceType { get; private set; }

			[JsonProperty( PropertyName = "DeviceModel" )]
			internal string DeviceModel { get; private set; }

			[JsonProperty( PropertyName = "Description" )]
			internal string Description { get; private set; }
		}
	}
}
