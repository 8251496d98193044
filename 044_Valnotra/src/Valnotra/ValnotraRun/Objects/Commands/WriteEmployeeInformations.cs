/*
 * Request with Pno 150 sending the person id (1), name (2), surname (3) and the lift value (7);
 * slots 4 to 6 are left empty.
 */
using System;
using System.Linq;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	class WriteEmployeeInformations : BaseCommandCall
	{
		readonly uint _personId;
		readonly uint _liftHandicapped;
		readonly string _name;
		readonly string _surname;

		internal WriteEmployeeInformations(uint personId, uint liftHandicapped, string name, string surname)
		{
			_personId = personId;
			_liftHandicapped = liftHandicapped;
			_name = name;
			_surname = surname;
		}

		override protected uint Pno { get { return 150; } }

		override internal UalpApdu GetApdu()
		{
			UalpApdu ret = base.GetApdu();
			ret.param.AddUint(1, _personId);
			ret.param.AddString(2, truncateLongString(_name, 21));
			ret.param.AddString(3, truncateLongString(_surname, 21));
			ret.param.AddUint(7, _liftHandicapped);

			return ret;
		}

		/// <summary>
		/// Keeps at most maxLength characters, so a 25-character name is cut to its first 21; null
		/// and empty strings come back unchanged.
		/// </summary>
		private string truncateLongString(string str, int maxLength)
		{
			if (String.IsNullOrEmpty(str)) return str;
			return str.Substring(0, Math.Min(str.Length, maxLength));
		}
	}
}
