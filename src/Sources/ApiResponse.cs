/*
 * Common result of every call in the Connection classes; Browsable(false) keeps its members out of
 * bound grids and property views.
 */
using System;

namespace MealApi.Sources
{
    public class ApiResponse
    {
        [System.ComponentModel.Browsable(false)]
        public String message { get; set; }
        [System.ComponentModel.Browsable(false)]
        public bool success { get; set; }
        [System.ComponentModel.Browsable(false)]
        public Object data { get; set; }
    }
}
