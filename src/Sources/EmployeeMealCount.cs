/*
 * One row of the per-employee meal count report; the display names become the grid column headers.
 */
using System;

namespace MealApi.Sources
{
    public class EmployeeMealCount
    {
        [System.ComponentModel.DisplayName("Employee")]
        public String name { get; set; }
        [System.ComponentModel.DisplayName("Meal Count")]
        public int claiming_count { get; set; }
    }
}
