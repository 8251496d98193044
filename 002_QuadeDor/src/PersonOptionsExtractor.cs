/*
 * Reads per-object person options from Base64-encoded XML. Extract decodes the text and checks the
 * root element. It builds a PersonOptions for each APL2 or APL2_AAN child with valid GUIDs and
 * files it by that child's guid in one of two dictionaries. Both dictionaries are always created,
 * even when nothing is found. PersonOptions is a plain value holder whose Clone copies every
 * property.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace QuadeDor
{
	/// <summary>
	/// Параметры персоны.
	/// </summary>
	internal class PersonOptions : ICloneable
	{
		#region Properties

		/// <summary>
		/// Each flag is true only when the XML text is exactly "true".
		/// </summary>
		internal bool HostCheckBeforeDenied { get; set; }
		internal bool HostCheckBeforeGrant { get; set; }
        internal bool UseLongTimes { get; set; }
		internal bool AllowOnePass { get; set; }
		internal byte VisEscortType { get; set; }
		internal Guid VisEscortGroupGuid { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Конструктор.
		/// </summary>
		internal PersonOptions()
		{
			HostCheckBeforeDenied = false;
			HostCheckBeforeGrant = false;
			UseLongTimes = false;
			AllowOnePass = false;
			VisEscortType = 0;
			VisEscortGroupGuid = Guid.Empty;
		}

		#endregion

		#region ICloneable members
		
		public object Clone()
		{
			// All properties are value types, so the copy shares no state with the original.
			return new PersonOptions
			{
				HostCheckBeforeDenied = HostCheckBeforeDenied,
				HostCheckBeforeGrant = HostCheckBeforeGrant,
				UseLongTimes = UseLongTimes,
				AllowOnePass = AllowOnePass,
				VisEscortType = VisEscortType,
				VisEscortGroupGuid = VisEscortGroupGuid
			};
		}
        
        #endregion
    }

	/// <summary>
	/// Экстрактор параметров XML.
	/// </summary>
	internal static class PersonOptionsExtractor
	{
		#region Methods

		/// <summary>
		/// Извлечить информацию.
		/// </summary>
		/// <param name="paramTextBase64">Строка в base64, содержащая настройки в XML.</param>
		/// <param name="rootOptions">Параметры корневых объектов, заполняемые методом.</param>
		/// <param name="aanOptions">Параметры AAN, заполняемые методом.</param>
		internal static void Extract(string paramTextBase64, 
			out Dictionary<Guid, PersonOptions> rootOptions, out Dictionary<Guid, PersonOptions> aanOptions)
		{
			// The Base64 decoding runs before the try block, so bad Base64 text still throws to
			// the caller. The bytes are read with the system's default code page.
			var paramText = Encoding.Default.GetString(Convert.FromBase64String(paramTextBase64));
			
            rootOptions = new Dictionary<Guid, PersonOptions>();
			aanOptions = new Dictionary<Guid, PersonOptions>();

			// The dictionaries are created first, so blank text returns two empty dictionaries,
			// not null ones.
			if (string.IsNullOrWhiteSpace(paramText))
            {
                return;
			}
			try
			{
				var doc = XElement.Parse(paramText);
                if (doc.Name != "EvmeriaSDK2ExtRoot")
				{
					return;
				}
				foreach (var root in doc.Elements())
				{
					// The guid attribute and VisEscortGroupGuid are read for every child before
					// the name check. If either is missing, the exception ends the loop.
					var rootGuidText = root.Attribute("guid").Value;
					var visEscortGroupGuidText = root.Element("VisEscortGroupGuid").Value;

					if (root.Name == "APL2_AAN" || root.Name == "APL2")
					{
                        Guid rootGuid;
						Guid groupGuid;
						// A child whose guid or group GUID does not parse is skipped and the loop
						// goes on to the next child.
						if (Guid.TryParse(rootGuidText, out rootGuid) && Guid.TryParse(visEscortGroupGuidText, out groupGuid))
						{
							var opt = new PersonOptions
							{
								HostCheckBeforeDenied = root.Element("HostCheckBeforeDenied").Value == "true",
								HostCheckBeforeGrant = root.Element("HostCheckBeforeGrant").Value == "true",
                                UseLongTimes = root.Element("UseLongTimes").Value == "true",
								AllowOnePass = root.Element("AllowOnePass").Value == "true",
								VisEscortType = byte.Parse(root.Element("VisEscortType").Value),
								VisEscortGroupGuid = groupGuid
							};
							
							if (root.Name == "APL2_AAN")
							{
								// A repeated guid overwrites the earlier entry, so the last child
								// wins.
								aanOptions[rootGuid] = opt;
							}
							else
							{   // APL2
								rootOptions[rootGuid] = opt;						
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		#endregion
	}
}
