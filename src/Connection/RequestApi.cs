/*
 * Sends prepared RestSharp requests to the meal server with a bearer token header and folds each
 * reply into an ApiResponse. Execute decodes the body into a caller-chosen type and stores it in
 * data, throwing when the transfer itself fails; ExecuteNonResult reads the body as an ApiResponse
 * and does not check for a transport error. In both, success is true only for status 200 OK.
 */
using MealApi.Sources;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization.Json;
using System;
using System.Runtime.Serialization;

namespace MealApi.Connection
{
    public class RequestApi
    {
        /// <summary>
        /// Read once per instance when it is created; the environment variable, when set, wins over
        /// the built-in default.
        /// </summary>
        protected string BaseUrl = Environment.GetEnvironmentVariable("MEALAPI_BASE_URL") ?? "http://mealserver.example";
        
        private String access_token = "YOUR_ACCESS_TOKEN";

        public ApiResponse Execute<T>(RestRequest request) where T : new()
        {

            ApiResponse response = new ApiResponse();

            // A new client is made for every call, so each request picks up the current BaseUrl.
            var client = new RestClient();
            client.BaseUrl = new Uri(BaseUrl);

            request.AddParameter("Authorization", string.Format("Bearer " + access_token), ParameterType.HttpHeader);

            var queryResult = client.Execute<T>(request);

            if (queryResult.ErrorException != null)
            {
                const string message = "Error retrieving response. Check inner details for more info.";
                throw new ApplicationException(message, queryResult.ErrorException);
            }else
            {
                
                // Only a non-200 reply has its body read as an ApiResponse, so on 200 message
                // stays null.
                if(queryResult.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    try
                    {
                        response = new JsonDeserializer().Deserialize<ApiResponse>(queryResult);
                    }
                    catch (SerializationException)
                    {
                        // A reply without a JSON body has no message to read; it is still a failure.
                    }
                    response.success = false;
                }
                else
                {
                    response.success = true;
                }

                // data is set on both branches, so callers must check success before casting it to
                // T.
                response.data = queryResult.Data;


            }

            

            return response;
        }

        public ApiResponse ExecuteNonResult(RestRequest request)
        {

            ApiResponse response = new ApiResponse();

            var client = new RestClient();
            client.BaseUrl = new Uri(BaseUrl);

            request.AddParameter("Authorization", string.Format("Bearer " + access_token), ParameterType.HttpHeader);

            IRestResponse queryResult = client.Execute(request);

            try
            {
                // The body fills message and data as the server sent them; success is then
                // overwritten from the status below.
                response = new JsonDeserializer()
                    .Deserialize<ApiResponse>(queryResult);
            }
            catch (SerializationException)
            {
                // No reply, or one without a JSON body: no message to read, and success follows the status.
            }

            if(queryResult.StatusCode != System.Net.HttpStatusCode.OK)
            {
                response.success = false;
            }
            else
            {
                response.success = true;
            }

            return response;
        }
    }
}
