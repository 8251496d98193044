/*
 * Shapes of the local department replies. JLDepSinglePersonList and JLDepPersonList read the same
 * Department.Person path, the first as a single person and the second as a list. The list type
 * also has a constructor that wraps one person in a one-item list. JLDepartmentList holds
 * departments, each with a name, an LID and a parent department LID.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeDor
{
	internal class JLDepSinglePersonList
	{
		[JsonProperty( PropertyName = "Department" )]
		public LPersonField Persons { get; set; }

		internal class LPersonField
		{
			[JsonProperty( "Person" )]
			public JLDepPersonList.LPersonData Person { get; private set; }
		}
	}

	internal class JLDepPersonList
	{
		public JLDepPersonList( LPersonData singleUser )
		{
			Persons = new LPersonField( singleUser );
		}

		[JsonProperty( PropertyName = "Department" )]
		public LPersonField Persons { get; set; }

		/// <summary>
		/// One person, split into first name, patronymic and last name, with the LID of the
		/// department it belongs to.
		/// </summary>
		internal class LPersonData
		{
			[JsonProperty(PropertyName = "FirstName")]
			public string FirstName { get; set; }
			[JsonProperty(PropertyName = "Patronymic")]
			public string Patronymic { get; set; }
			[JsonProperty(PropertyName = "LastName")]
			public string LastName { get; set; }
			[JsonProperty(PropertyName = "LID")]
			public string LID { get; set; }
			[JsonProperty(PropertyName = "DepartmentLID")]
			public string DepartmentLID { get; set; }
		}
	
		internal class LPersonField
		{
			/// <summary>
			/// Builds the list with exactly one entry, singleUser, even when that value is null.
			/// </summary>
			public LPersonField( LPersonData singleUser )
			{
				Container = new List<LPersonData>();
				Container.Add( singleUser );
			}

			[JsonProperty( "Person" )]
			public List<LPersonData> Container { get; private set; }
		}
	}

	internal class JLDepartmentList
	{
		[JsonProperty(PropertyName = "Departments")]
		public LDepartmentField Departments { get; set; }

		internal class LDepartmentData
		{
			[JsonProperty(PropertyName = "Name")]
			public string Name { get; set; }
			[JsonProperty(PropertyName = "LID")]
			public string LID { get; set; }
			[JsonProperty(PropertyName = "ParentDepLID")]
			public string ParentDepLID { get; set; }
		}

		internal class LDepartmentField
		{
			[JsonProperty( "Department" )]
			public List<LDepartmentData> Container { get; private set; }
		}
	}
}
