/*
 * Queries supplier reports from the meal server: meal logs for a supplier, per-employee meal
 * counts, and stored fingerprint templates. The two log methods build the same optional filters
 * and differ only in endpoint and result type; every request goes through the shared RequestApi's
 * Execute, so on success data holds the decoded list.
 */
using MealApi.Sources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MealApi.Connection
{
    public static class SupplierApi
    {
        private static RequestApi rq = new RequestApi();

        public static ApiResponse supplier_meal_logs(int supplier_id, int? meal_type_id, DateTime? from, DateTime? to)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);
            
            // Each filter is added only when given, so a null argument leaves that field out of
            // the request entirely.
            if(meal_type_id != null)
            {
                request.AddParameter("meal_type", meal_type_id.ToString());
            }

            if (from != null)
            {
                // Month and day carry no leading zero, so month 3 and day 5 print as -3-5 after
                // the four-digit year.
                request.AddParameter("from", from.Value.ToString("yyyy-M-d"));
            }

            if (to != null)
            {
                request.AddParameter("to", to.Value.ToString("yyyy-M-d"));
            }

            request.Resource = "/api/supplier-meal-logs/" + supplier_id;
            return rq.Execute<List<MealLog>>(request);
        }

        public static ApiResponse employee_meal_logs(int supplier_id, int? meal_type_id, DateTime? from, DateTime? to)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);

            if (meal_type_id != null)
            {
                request.AddParameter("meal_type", meal_type_id.ToString());
            }

            if (from != null)
            {
                request.AddParameter("from", from.Value.ToString("yyyy-M-d"));
            }

            if (to != null)
            {
                request.AddParameter("to", to.Value.ToString("yyyy-M-d"));
            }

            request.Resource = "/api/employees-meal-logs/" + supplier_id;
            return rq.Execute<List<EmployeeMealCount>>(request);
        }

        public static ApiResponse get_templates (int supplier_id)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);
            // The supplier id forms the last path segment, as in the two log queries.
            request.Resource = "/api/get-fingerprints/"+supplier_id;
            return rq.Execute<List<FingerPrintTemplate>>(request);
        }
        
    }
}
