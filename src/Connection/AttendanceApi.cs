/*
 * Sends attendance records to the meal server and fetches the biometric machines tied to a user,
 * both as POST requests passed to one shared RequestApi instance. upload goes through
 * ExecuteNonResult, so its reply carries only success and the server's message, while machines
 * goes through Execute and yields a machine list in data.
 */
using MealApi.Sources;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace MealApi.Connection
{
    public static class AttendanceApi
    {
        private static RequestApi rq = new RequestApi();

        public static ApiResponse upload(List<Attendance> attendances, int user_id)
        {
            try
            {

                var request = new RestSharp.RestRequest(RestSharp.Method.POST);

                request.Resource = "/api/attendance/upload";

                request.AddParameter("user_id", user_id);
                // The whole list travels as one JSON text in a single form field, not as separate
                // parameters.
                request.AddParameter("logs", JsonConvert.SerializeObject(attendances));

                return rq.ExecuteNonResult(request);
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        public static ApiResponse machines(int user_id)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);

            request.Resource = "/api/biometric-machines/" + user_id;

            return rq.Execute<List<Machine>>(request);
        }
    }
}
