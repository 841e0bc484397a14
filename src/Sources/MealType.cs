/*
 * Meal category from the meal-types list; its id is what claim_meal and the supplier log filters
 * send as the meal type.
 */
using System;

namespace MealApi.Sources
{
    public class MealType
    {
        public int id { get; set; }
        public String name { get; set; }
        public bool automatic { get; set; }
        public bool infinite { get; set; }
        public String created_by { get; set; }
        public String updated_by { get; set; }
        public DateTime created_at { get; set; }
        public DateTime updated_at { get; set; }
    }
}
