using MealApi.Connection;
using MealApi.Sources;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static MealApi.Tests.ServerFixture;

namespace MealApi.Tests
{
    /// <summary>
    /// Joining this collection gives every test class in it one ServerFixture, and xUnit runs a
    /// collection's tests one at a time, so tests never race on the store but do see each other's
    /// earlier claims.
    /// </summary>
    [Collection("meal server")]
    public class ClaimingTests
    {
        [Fact]
        public void claiming_login_gives_the_staff_with_its_supplier()
        {
            // The login routes match the username field against a user's email and compare the
            // password as sent, so these credentials must match seed.json exactly.
            var response = UserApi.claiming_authentication("ana@north.test", "ana-pass");

            Assert.True(response.success);
            // The nested supplier is present because Store.load links each user to the supplier
            // with its supplier_id before the server starts.
            Assert.Equal("North Canteen", ((User)response.data).supplier.name);
        }

        [Fact]
        public void fingerprint_registration_login_gives_the_user()
        {
            var response = UserApi.fingerprint_reg_authentication("ben@south.test", "ben-pass");

            Assert.True(response.success);
            Assert.Equal("Ben Reyes", ((User)response.data).name);
        }

        [Fact]
        public void attendance_download_login_gives_the_user()
        {
            var response = UserApi.download_attendance_authentication("tess@hr.test", "tess-pass");

            Assert.True(response.success);
            Assert.Equal(UserRole.TIMEKEEPER, ((User)response.data).role);
        }

        [Fact]
        public void wrong_password_is_refused_with_the_server_message()
        {
            var response = UserApi.claiming_authentication("ana@north.test", "wrong");

            Assert.False(response.success);
            Assert.Equal("Invalid username or password.", response.message);
        }

        [Fact]
        public void employee_comes_with_a_meal_log_for_each_automatic_meal_type()
        {
            var response = EmployeeApi.employee("E-002");

            Assert.True(response.success);
            var employee = (Employee)response.data;
            Assert.Equal("Dan Go", employee.name);
            // Store.load gives each active, allowed employee one log per meal type flagged
            // automatic, in meal type order; leaving Snack out holds only while seed.json does not
            // flag it automatic.
            Assert.Equal(new[] { "Breakfast", "Lunch" }, employee.meal_logs.Select(l => l.meal_type_text));
        }

        [Fact]
        public void unknown_id_number_is_refused_with_the_server_message()
        {
            var response = EmployeeApi.employee("E-999");

            Assert.False(response.success);
            Assert.Equal("Employee not found.", response.message);
        }

        [Fact]
        public void meal_types_are_listed()
        {
            var response = EmployeeApi.meal_types();

            Assert.True(response.success);
            Assert.Equal(new[] { "Breakfast", "Lunch", "Snack" }, ((List<MealType>)response.data).Select(m => m.name));
        }

        [Fact]
        public void claimed_meal_shows_in_the_employee_meal_logs()
        {
            var response = EmployeeApi.claim_meal(meal_type("Breakfast"), employee("E-001"), staff("ana@north.test", "ana-pass"), ClaimingType.MANUAL);

            Assert.True(response.success);
            // The employee is fetched again so that the log is read as the server holds it after
            // the claim.
            var log = employee("E-001").meal_logs.Single(l => l.meal_type_text == "Breakfast");
            Assert.Equal("CLAIMED", log.clamied_text);
            Assert.Equal("MANUAL", log.claiming_type_text);
            Assert.Equal("Ana Cruz", log.supplier_staff);
        }

        [Fact]
        public void second_claim_of_the_same_meal_is_refused()
        {
            var lunch = meal_type("Lunch");
            var ana = staff("ana@north.test", "ana-pass");
            // Succeeds only while E-001's Lunch log is still unclaimed; the server then refuses
            // the repeat below with 422, because no log of that type is left with claimed not
            // true.
            Assert.True(EmployeeApi.claim_meal(lunch, employee("E-001"), ana, ClaimingType.BIO).success);

            var response = EmployeeApi.claim_meal(lunch, employee("E-001"), ana, ClaimingType.BIO);

            Assert.False(response.success);
            Assert.Equal("No unclaimed Lunch for Carla Diaz now.", response.message);
        }

        /// <summary>
        /// A RequestApi aimed at loopback port 9, where the tests expect nothing to listen, so
        /// every request fails to connect.
        /// </summary>
        private class NoServerApi : RequestApi
        {
            public NoServerApi()
            {
                BaseUrl = "http://127.0.0.1:9";
            }
        }

        [Fact]
        public void execute_throws_when_no_server_answers()
        {
            var request = new RestRequest("/api/meal-types", Method.POST);

            // Execute throws ApplicationException when it cannot connect, whereas ExecuteNonResult
            // below returns an unsuccessful response in the same situation.
            Assert.Throws<ApplicationException>(() => new NoServerApi().Execute<List<MealType>>(request));
        }

        [Fact]
        public void reply_without_a_json_body_is_a_failure()
        {
            // The unmapped route gets a 404 with an empty body, since the library's requests pass
            // the Bearer check, as the successful tests show; Execute reports that reply as
            // success false instead of throwing.
            Assert.False(new RequestApi().Execute<List<MealType>>(new RestRequest("/api/no-such-route", Method.POST)).success);
            Assert.False(new NoServerApi().ExecuteNonResult(new RestRequest("/api/claim-meal", Method.POST)).success);
        }
    }
}
