/*
 * Supplier record, carried nested inside a User returned by the login endpoints.
 */
using System;

namespace MealApi.Sources
{
    public class Supplier
    {
        public int id { get; set; }

        public String name { get; set; }

        public string factory { get; set; }

        public DateTime created_at { get; set; }

        public DateTime updated_at { get; set; }
    }
}
