/*
 * Wraps the employee endpoints: lookup by ID number, the meal type list, recording a claimed meal
 * and storing a fingerprint template. Each method builds a POST request for a shared RequestApi;
 * the two lookups use Execute so data holds the decoded object, and the two writes use
 * ExecuteNonResult, whose data is whatever the reply body carried.
 */
using MealApi.Sources;
using System;
using System.Collections.Generic;

namespace MealApi.Connection
{
    public class EmployeeApi
    {
        private static RequestApi rq = new RequestApi();

        public static ApiResponse employee(String id_number)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);

            // The ID number is joined onto the path exactly as given.
            request.Resource = "/api/employee-info/" + id_number;
            return rq.Execute<Employee>(request);

        }

        public static ApiResponse meal_types()
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);

            request.Resource = "/api/meal-types";

            return rq.Execute<List<MealType>>(request);
        }

        public static ApiResponse claim_meal(MealType meal_type, Employee employee, User supplier_staff, ClaimingType claiming_type)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);

            request.Resource = "/api/claim-meal";

            // Each argument is dereferenced here, so a null meal type, employee or staff user
            // throws before any request is sent.
            request.AddParameter("meal_type_id", meal_type.id);
            request.AddParameter("employee_id", employee.id);
            request.AddParameter("supplier_staff_id", supplier_staff.id);
            // The enum goes as its number: BIO sends 1, MANUAL sends 2.
            request.AddParameter("claiming_type", (int)claiming_type);

            return rq.ExecuteNonResult(request);

        }

        public static ApiResponse save_fingerprint(String template, string id_number)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);

            request.Resource = "/api/save-fingerprint";

            request.AddParameter("template", template);
            request.AddParameter("id_number", id_number);

            return rq.ExecuteNonResult(request);

        }
    }
}
