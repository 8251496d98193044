/*
 * Wraps a department's name, its id and its parent's id in a JSON object under a "Department" key,
 * with the fields written in the fixed order Name, GID, ParentDepGID.
 */
using Newtonsoft.Json;
using SharpUtils;

namespace QuadeDor
{
    internal class JDepartmentData
    {
        [JsonProperty(PropertyName = "Name", Order = 0)]
        internal string Name { get; set; }
        [JsonProperty(PropertyName = "GID", Order = 1)]
        internal string GID { get; set; }
        [JsonProperty(PropertyName = "ParentDepGID", Order = 2)]
        internal string ParentDepGID { get; set; }
    }

    internal class JDepartment
    {
        internal JDepartment(string id, Department depData)
        {
            Data = new JDepartmentData();
            Data.GID = id;
            Data.Name = depData.Name;
            // The parent id is taken directly from the source department's OwnerId.
            Data.ParentDepGID = depData.OwnerId;
        }

        [JsonProperty(PropertyName = "Department")]
        internal JDepartmentData Data { get; set; }
    }
}
