/*
 * One meal entitlement or claim as returned by the supplier meal log query, with its nested
 * employee and meal type. Raw ids, nested objects and nullable flags are hidden from bound grids,
 * and read-only text properties show them instead; the ClaimingType numbers match what claim_meal
 * sends.
 */
using System;

namespace MealApi.Sources
{
    public enum ClaimingType
    {
        BIO = 1, MANUAL = 2
    }

    public class MealLog
    {

        [System.ComponentModel.Browsable(false)]
        public String id { get; set; }
        [System.ComponentModel.Browsable(false)]
        public int type_id { get; set; }
        [System.ComponentModel.Browsable(false)]
        public int employee_id { get; set; }
        [System.ComponentModel.Browsable(false)]
        public Employee employee { get; set; }
        [System.ComponentModel.DisplayName("Employee")]
        public string employee_name {
            get
            {
                // Requires employee to be set; reading this with a null employee throws
                // NullReferenceException.
                return employee.name;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public MealType meal_type { get; set; }
        [System.ComponentModel.DisplayName("Meal")]
        public String meal_type_text {
            get
            {
                // Same rule as employee_name: meal_type must not be null when this is read.
                return meal_type.name;
            }
        }
        [System.ComponentModel.DisplayName("Effective At")]
        public DateTime effective_at { get; set; }
        [System.ComponentModel.DisplayName("Expired At")]
        public DateTime expired_at { get; set; }
        /// <summary>
        /// Nullable, so a missing value decodes as null rather than 0, which no member of the enum
        /// uses.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ClaimingType? claiming_type { get; set; }
        [System.ComponentModel.DisplayName("Claimed Type")]
        public string claiming_type_text
        {
            get
            {
                // A null claiming_type or a number outside the enum gives an empty string.
                if (claiming_type == ClaimingType.BIO)
                    return "BIO";
                if (claiming_type == ClaimingType.MANUAL)
                    return "MANUAL";
                return "";
                    
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool? claimed { get; set; }
        [System.ComponentModel.DisplayName("Claimed")]
        public String clamied_text {
            get
            {
                // Only true counts; both false and null show as "----".
                if (claimed == true)
                    return "CLAIMED";

                return "----";
            }
        }
        [System.ComponentModel.DisplayName("Claimed At")]
        public DateTime? claimed_at { get; set; }
        [System.ComponentModel.Browsable(false)]
        public int? supplier_id { get; set; }
        [System.ComponentModel.DisplayName("Supplier Staff")]
        public string supplier_staff { get; set; }
        [System.ComponentModel.Browsable(false)]
        public String created_by { get; set; }
        [System.ComponentModel.Browsable(false)]
        public DateTime created_at { get; set; }
        [System.ComponentModel.Browsable(false)]
        public DateTime? updated_at { get; set; }

    }
}
