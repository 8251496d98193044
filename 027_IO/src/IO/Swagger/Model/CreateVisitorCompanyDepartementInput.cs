/*
 * Carries the input for creating a department under a company as a data-contract model with three
 * string properties. A constructor enforces the required values and sets defaults, and the class
 * also provides value-based equality, hashing, and text and JSON output. Passing null for
 * companyId or name aborts construction, while a null departementId falls back to "Departement01".
 * All three properties remain settable afterwards without checks.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{ 
    [DataContract]
    public class CreateVisitorCompanyDepartementInput :  IEquatable<CreateVisitorCompanyDepartementInput>, IValidatableObject
    { 
        /// <summary>
        /// Every parameter has a non-null default, so a call without arguments gives CompanyId
        /// "Company01", DepartementId "Departement01" and Name "Departement01". Only an explicit
        /// null for companyId or name throws InvalidDataException.
        /// </summary>
        public CreateVisitorCompanyDepartementInput(string companyId = "Company01", string departementId = "Departement01", string name = "Departement01")
        {
            // to ensure "companyId" is required (not null)
            if (companyId == null)
            {
                throw new InvalidDataException("companyId is a required property for CreateVisitorCompanyDepartementInput and cannot be null");
            }
            else
            {
                this.CompanyId = companyId;
            }
            // to ensure "name" is required (not null)
            if (name == null)
            {
                throw new InvalidDataException("name is a required property for CreateVisitorCompanyDepartementInput and cannot be null");
            }
            else
            {
                this.Name = name;
            }
            // The fallback for a null departementId equals the parameter's own default, so passing
            // null and leaving the argument out produce the same value.
            this.DepartementId = departementId != null ? departementId : "Departement01";
        }
        
        [DataMember(Name="CompanyId", EmitDefaultValue=false)]
        public string CompanyId { get; set; }
        
        [DataMember(Name="DepartementId", EmitDefaultValue=false)]
        public string DepartementId { get; set; }
        
        [DataMember(Name="Name", EmitDefaultValue=false)]
        public string Name { get; set; }
        
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class CreateVisitorCompanyDepartementInput {\n");
            sb.Append("  CompanyId: ").Append(CompanyId).Append("\n");
            sb.Append("  DepartementId: ").Append(DepartementId).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public override bool Equals(object input)
        {
            return this.Equals(input as CreateVisitorCompanyDepartementInput);
        }

        public bool Equals(CreateVisitorCompanyDepartementInput input)
        {
            if (input == null)
                return false;

            // Compares the three strings in order, ordinally and case-sensitively; two nulls count
            // as equal.
            return 
                (
                    this.CompanyId == input.CompanyId ||
                    (this.CompanyId != null &&
                    this.CompanyId.Equals(input.CompanyId))
                ) && 
                (
                    this.DepartementId == input.DepartementId ||
                    (this.DepartementId != null &&
                    this.DepartementId.Equals(input.DepartementId))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                );
        }

        /// <summary>
        /// With all three properties non-null the result is ((41 * 59 + hC) * 59 + hD) * 59 + hN,
        /// wrapped to int range. A null property is skipped rather than counted as zero, so it
        /// removes one multiplication step from the chain.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked 
            {
                int hashCode = 41;
                if (this.CompanyId != null)
                    hashCode = hashCode * 59 + this.CompanyId.GetHashCode();
                if (this.DepartementId != null)
                    hashCode = hashCode * 59 + this.DepartementId.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Yields no results, so validation through IValidatableObject never reports an error for
        /// this model.
        /// </summary>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }

}
