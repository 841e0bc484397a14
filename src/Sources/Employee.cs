/*
 * Employee record decoded from the employee lookup reply; the decoder fills matching fields onto
 * an instance made by the parameterless constructor.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;
using System;
using System.Collections.Generic;

namespace MealApi.Sources
{
    public class Employee
    {
        public Employee()
        {
            // Every field starts as an empty string, empty list or false, so members the reply
            // leaves out read as empty instead of null.
            this.id = "";
            this.name = "";
            this.id_number = "";
            this.section = "";
            this.department = "";
            this.factory = "";
            this.biometric_numbers = new List<String>();
            this.allowed = false;
            this.active = false;
            this.shift = "";
            this.created_at = "";
            this.updated_at = "";
            this.meal_logs = new List<MealLog>();
        }

        /// <summary>
        /// Kept as text here, while claim_meal sends it unchanged as employee_id.
        /// </summary>
        public string id { get; set; }
        public string name { get; set; }
        
        public string id_number { get; set; }
        public string section { get; set; }
        public string department { get; set; }
        public string factory { get; set; }
        public List<String> biometric_numbers { get; set; }
        public bool allowed { get; set; }
        public bool active { get; set; }
        public string shift { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public List<MealLog> meal_logs { get; set; }

    }
}
