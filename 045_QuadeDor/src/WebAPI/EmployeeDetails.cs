/*
 * Employee record as found in EmployeeGetListResponse; Token and Name follow the Details rules.
 */
using System;
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public class EmployeeDetails : Details
    {
        public int ModificationStatus { get; set; }
        public bool AccessGroupInherited { get; set; }
        /// <summary>
        /// AccessGroupInherited, AccessGroupToken and OwnAccessRulesAssigned have the same names as
        /// on DepartmentDetails.
        /// </summary>
        public int AccessGroupToken { get; set; }
        public int CardCount { get; set; }
        public string DepartmentName { get; set; }
        public int DepartmentToken { get; set; }
        public string Email { get; set; }
        public string EmployeeNumber { get; set; }
        public bool FieldGroupToken { get; set; }
        /// <summary>
        /// Icon and photo each pair a token with a version number.
        /// </summary>
        public int IconToken { get; set; }
        public int IconVersion { get; set; }
        public DateTime LastModified { get; set; }
        public bool OwnAccessRulesAssigned { get; set; }
        public int PhotoToken { get; set; }
        public int PhotoVersion { get; set; }
        public string Post { get; set; }

        public EmployeeDetails() : base() { }
    }
}
