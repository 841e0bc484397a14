/*
 * Account returned by the three login checks in UserApi, with its role, its nested supplier and
 * that supplier's id.
 */
using System;

namespace MealApi.Sources
{
    public enum UserRole
    {
        /// <summary>
        /// The numbers are fixed explicitly, so reordering the names does not change what each
        /// value decodes from.
        /// </summary>
        ADMIN = 1, SUPPLIER = 2, BENEFITS = 3, TIMEKEEPER = 4, HR_SUPERVISOR = 5, FACTORY_MANAGER = 6
    }

    public class User
    {
        public int id { get; set; }

        public String name { get; set; }

        public String id_number { get; set; }

        public String factory { get; set; }

        public String email { get; set; }

        public String email_verified_at { get; set; }

        public String password { get; set; }

        public UserRole role { get; set; }

        public String remember_token { get; set; }

        public DateTime created_at { get; set; }

        public DateTime updated_at { get; set; }

        public Supplier supplier { get; set; }

        public int supplier_id { get; set; }
    }
}
