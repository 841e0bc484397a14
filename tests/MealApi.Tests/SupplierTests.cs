using MealApi.Connection;
using MealApi.Sources;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static MealApi.Tests.ServerFixture;

namespace MealApi.Tests
{
    [Collection("meal server")]
    public class SupplierTests
    {
        /// <summary>
        /// xUnit passes in the collection's one fixture, whose Store is the instance the server
        /// writes to.
        /// </summary>
        private ServerFixture server;

        public SupplierTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Each claim looks up the meal type, employee and staff afresh and must succeed; claiming
        /// the same meal for the same employee twice in one run would fail, as the server refuses a
        /// log already claimed.
        /// </summary>
        private static void claim(String meal, params String[] id_numbers)
        {
            foreach (var id_number in id_numbers)
            {
                Assert.True(EmployeeApi.claim_meal(meal_type(meal), employee(id_number), staff("ben@south.test", "ben-pass"), ClaimingType.BIO).success);
            }
        }

        /// <summary>
        /// Always queries supplier 2, the supplier of ben's claims; a null argument leaves that
        /// filter off, which the unfiltered report test relies on.
        /// </summary>
        private static List<MealLog> logs(int? meal_type_id, DateTime? from, DateTime? to)
        {
            return (List<MealLog>)SupplierApi.supplier_meal_logs(2, meal_type_id, from, to).data;
        }

        [Fact]
        public void saved_fingerprint_reaches_the_store()
        {
            var response = EmployeeApi.save_fingerprint("TPL-3", "E-003");

            Assert.True(response.success);
            // The server appends each saved template to the Store's list, numbering it one past
            // the list's current count.
            Assert.Contains(server.store.templates, t => t.id_number == "E-003" && t.template == "TPL-3");
        }

        [Fact]
        public void empty_fingerprint_is_refused_with_the_server_message()
        {
            var response = EmployeeApi.save_fingerprint("", "E-001");

            Assert.False(response.success);
            Assert.Equal("The template is empty.", response.message);
        }

        [Fact]
        public void templates_are_those_of_the_supplier_factory()
        {
            // Saves are not asserted here; templates come back only for employees whose factory
            // equals supplier 1's, so E-001 and E-002 must share that factory in the seed and
            // E-004 must not.
            EmployeeApi.save_fingerprint("TPL-1", "E-001");
            EmployeeApi.save_fingerprint("TPL-2", "E-002");
            EmployeeApi.save_fingerprint("TPL-4", "E-004");

            var templates = ((List<FingerPrintTemplate>)SupplierApi.get_templates(1).data).Select(t => t.template).ToList();

            Assert.Contains("TPL-1", templates);
            Assert.Contains("TPL-2", templates);
            Assert.DoesNotContain("TPL-4", templates);
        }

        [Fact]
        public void supplier_meal_logs_carry_employee_and_meal()
        {
            claim("Breakfast", "E-002", "E-003");

            var report = logs(null, null, null).Select(l => l.employee_name + " " + l.meal_type_text).ToList();

            // Each claim adds one row for supplier 2; Contains is used because earlier tests may
            // have claimed for supplier 2 too.
            Assert.Contains("Dan Go Breakfast", report);
            Assert.Contains("Eva Sy Breakfast", report);
        }

        [Fact]
        public void employee_meal_logs_count_claims_per_employee()
        {
            claim("Breakfast", "E-004", "E-005");
            claim("Lunch", "E-004");

            var counts = (List<EmployeeMealCount>)SupplierApi.employee_meal_logs(2, null, null, null).data;

            // The server groups supplier 2's claimed logs by employee: Fred Tan has a Breakfast
            // and a Lunch row, giving 2, and Gina Uy only a Breakfast row, giving 1.
            Assert.Equal(2, counts.Single(c => c.name == "Fred Tan").claiming_count);
            Assert.Equal(1, counts.Single(c => c.name == "Gina Uy").claiming_count);
        }

        [Fact]
        public void reports_filter_by_meal_type_and_claim_date()
        {
            claim("Lunch", "E-006");
            var lunch = meal_type("Lunch").id;

            // Both dates are compared with the calendar date of the claim time, so a
            // today-to-today range keeps a claim made at any hour today.
            Assert.All(logs(lunch, DateTime.Today, DateTime.Today), l => Assert.Equal("Lunch", l.meal_type_text));
            Assert.Contains(logs(lunch, DateTime.Today, DateTime.Today), l => l.employee_name == "Hal Vera");
            Assert.DoesNotContain(logs(meal_type("Breakfast").id, null, null), l => l.employee_name == "Hal Vera");
            // Every claim here is dated the day the test runs, so a range starting tomorrow or
            // ending yesterday is empty: today >= tomorrow and today <= yesterday both fail.
            Assert.Empty(logs(null, DateTime.Today.AddDays(1), null));
            Assert.Empty(logs(null, null, DateTime.Today.AddDays(-1)));
        }

        [Fact]
        public void machines_are_those_of_the_user_factory()
        {
            // The server returns the machines whose factory equals user 3's, in seed order, so the
            // expected addresses follow seed.json.
            var response = AttendanceApi.machines(3);

            Assert.True(response.success);
            Assert.Equal(new[] { "127.0.0.11", "127.0.0.12" }, ((List<Machine>)response.data).Select(m => m.ip_address));
        }

        [Fact]
        public void uploaded_attendance_reaches_the_store()
        {
            var response = AttendanceApi.upload(new List<Attendance>
            {
                new Attendance { biometric_id = "101", log_date = DateTime.Today.AddHours(8), state = 0 },
                new Attendance { biometric_id = "102", log_date = DateTime.Today.AddHours(17), state = 1 }
            }, 3);

            Assert.True(response.success);
            // Uploads append to user 3's list, so this exact match holds only while no other test
            // uploads for that user.
            Assert.Equal(new[] { "101", "102" }, server.store.attendances[3].Select(a => a.biometric_id));

            // The server looks the user up before reading the logs, so an unknown user id is
            // refused even with an empty list.
            var refused = AttendanceApi.upload(new List<Attendance>(), 99);

            Assert.False(refused.success);
            Assert.Equal("User not found.", refused.message);
        }
    }
}
