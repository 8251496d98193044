/*
 * Builds the JSON body for one person, under a "Person" key, from a parsed user record and an id
 * supplied by the caller.
 */
using Newtonsoft.Json;
using SharpUtils;

namespace QuadeDor
{
    internal class JPersonData
    {
        [JsonProperty(PropertyName = "GID")]
        internal string GID { get; set; }
        [JsonProperty(PropertyName = "FirstName")]
        internal string FirstName { get; set; }
        [JsonProperty(PropertyName = "LastName")]
        internal string LastName { get; set; }
        [JsonProperty(PropertyName = "Patronymic")]
        internal string Patronymic { get; set; }
        [JsonProperty(PropertyName = "DepartmentGID")]
        internal string DepartmentGID { get; set; }
        [JsonProperty(PropertyName = "TabelNum")]
        internal int TabelNum { get; set; }
        [JsonProperty(PropertyName = "Job")]
        internal string Job { get; set; }
    }

    internal class JPerson
    {
        internal JPerson(string id, User userParseData)
        {
            Person = new JPersonData();
            Person.GID = id;
            // Job and TabelNum have no source data here, so they are sent as an empty string and
            // zero.
            Person.Job = "";
            // FirstName is filled from the "surname" extended parameter and LastName from the
            // user's Name; both extended keys read here match the names registered in Main.
            Person.FirstName = userParseData.ExtendedParams["surname"];
            Person.LastName = userParseData.Name;
            Person.Patronymic = userParseData.ExtendedParams["patronymic"];
            Person.TabelNum = 0;
            Person.DepartmentGID = userParseData.DepId;
        }

        [JsonProperty(PropertyName = "Person")]
        internal JPersonData Person { get; set; }
    }
}
