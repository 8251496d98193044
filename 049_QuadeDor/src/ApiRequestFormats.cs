using System;

namespace QuadeDor
{
	/// <summary>
	/// Abstract and holding only constants, so the class serves purely as a container for the
	/// templates.
	/// </summary>
	abstract class ApiRequestFormats
	{
		internal const string Version = @"http://{0}/version/";
		internal const string Departments = @"http://{0}/departments/";
		internal const string Department = @"http://{0}/departments/{1}/";
		internal const string DepartmentPerson = @"http://{0}/departments/id/persons/";
		internal const string Person = @"http://{0}/persons/{1}/";
		internal const string PersonPhoto = @"http://{0}/persons/id/photo/";
		internal const string PersonWorktime = "http://{0}/persons/id/worktime/yyyy/mm/dd/";
		internal const string AccessLevels = @"http://{0}/accesslevels/";
		internal const string Hardwares = @"http://{0}/hardwares/";
		internal const string HardwareState = @"http://{0}/hardwares/{1}/stat/";
		internal const string HardwaresState = @"http://{0}/hardwares/stat/";
		internal const string Events = @"http://{0}/online/";
		internal const string Card = @"http://{0}/cards/{1}/";
		internal const string Cards = @"http://{0}/cards/";
		internal const string LocalCards = @"http://{0}/local/cards/";
		internal const string LocalDep = @"http://{0}/local/departments/";
		internal const string LocalDepPerson = @"http://{0}/local/departments/{1}/persons/";

	}
}
