/*
 * Checks a username and password against one of three login endpoints, one each for meal claiming,
 * fingerprint registration and attendance download. All three send the same two form fields
 * through the shared RequestApi's Execute, so on a 200 reply data holds the returned User, and on
 * any other status success is false with the server's message when its body has one.
 */
using MealApi.Sources;
using System;

namespace MealApi.Connection
{
    public static class UserApi
    {
        private static RequestApi rq = new RequestApi();

        public static ApiResponse claiming_authentication(String username, String password)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);
            request.Resource = "/api/claiming-auth";
            request.AddParameter("username", username);
            request.AddParameter("password", password);

            return rq.Execute<User>(request);
        }

        public static ApiResponse fingerprint_reg_authentication(String username, String password)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);
            request.Resource = "/api/fpreg-auth";
            request.AddParameter("username", username);
            request.AddParameter("password", password);

            return rq.Execute<User>(request);
        }

        public static ApiResponse download_attendance_authentication(String username, String password)
        {
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);
            request.Resource = "/api/download-attendance-auth";
            request.AddParameter("username", username);
            request.AddParameter("password", password);

            return rq.Execute<User>(request);
        }
    }
}
