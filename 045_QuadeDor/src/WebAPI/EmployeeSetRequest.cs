/*
 * Employee set request with no constructor, so every list here stays null until a caller assigns
 * it.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class EmployeeSetRequest : SetRequest
    {
        public bool AccessGroupInherited { get; set; }
        public int AccessGroupToken { get; set; }
        public int DepartmentToken { get; set; }
        public string EmployeeNumber { get; set; }
        public List<string> CardCodes { get; set; }
        public List<int> CardTokens { get; set; }
        /// <summary>
        /// CardsChanged and PhotoChanged are plain flags that the caller sets; nothing here ties
        /// them to CardCodes, CardTokens or PhotoBase64.
        /// </summary>
        public bool CardsChanged { get; set; }
        public string PhotoBase64 { get; set; }
        public bool PhotoChanged { get; set; }
        public string PhotoFileExt { get; set; }
        public string Post { get; set; }
        public string Email { get; set; }
        public List<AccessRuleDetails> OwnAccessRules { get; set; }
        /// <summary>
        /// Derived flag: a null OwnAccessRules gives false, and an empty list gives true.
        /// </summary>
        public bool OwnAccessRulesChanged { get { return this.OwnAccessRules != null; } }
        public List<BiometricIdentifier> NewBiometricIdentifiers { get; set; }
        public List<CardDetails> NewCards { get; set; }
    }
}
