/*
 * Plain data holder for one user's identity, arrival time and read-only flag, with no logic of its
 * own; every property keeps its default until set.
 */
using System;

namespace JalmeMex.run.AeosUsers
{
	internal class UserInfo
	{
		public UserInfo()
		{
		}

		#region Properties
		internal long Id { get; set; }
		internal string CarrierType { get; set; }
		internal DateTime ArrivalDateTime { get; set; }
		internal bool ReadOnly { get; set; }
		internal string LastName { get; set; }
		internal string FirstName { get; set; }
		internal string Gender { get; set; }
		internal string Language { get; set; }
		#endregion
	}
}
