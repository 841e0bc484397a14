// Stand-in for the real meal server: the routes of the library's jobs, each answered from the Store.
using MealApi.Sources;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace MealServer
{
    public static class Server
    {
        public static WebApplication build(String[] args, Store store)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.ConfigureHttpJsonOptions(options =>
            {
                options.SerializerOptions.IgnoreReadOnlyProperties = true;
                options.SerializerOptions.ReferenceHandler = ReferenceHandler.IgnoreCycles;
            });
            var app = builder.Build();

            app.Use(async (context, next) =>
            {
                if (!context.Request.Headers.Authorization.ToString().StartsWith("Bearer "))
                {
                    await message(401, "Unauthenticated.").ExecuteAsync(context);
                    return;
                }
                await next();
            });

            foreach (var route in new[] { "/api/claiming-auth", "/api/fpreg-auth", "/api/download-attendance-auth" })
            {
                app.MapPost(route, async (HttpRequest request) =>
                {
                    var form = await request.ReadFormAsync();
                    var user = store.users.Find(u => u.email == form["username"].ToString() && u.password == form["password"].ToString());
                    return user == null ? message(401, "Invalid username or password.") : Results.Json(user);
                });
            }

            app.MapPost("/api/employee-info/{id_number}", (String id_number) =>
            {
                var employee = store.employees.Find(e => e.id_number == id_number);
                return employee == null ? message(404, "Employee not found.") : Results.Json(employee);
            });

            app.MapPost("/api/meal-types", () => Results.Json(store.meal_types));

            app.MapPost("/api/claim-meal", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var employee = store.employees.Find(e => e.id == form["employee_id"].ToString());
                var meal_type = store.meal_types.Find(m => m.id.ToString() == form["meal_type_id"].ToString());
                var staff = store.users.Find(u => u.id.ToString() == form["supplier_staff_id"].ToString());
                if (employee == null || meal_type == null || staff == null)
                {
                    return message(404, "Employee, meal type or supplier staff not found.");
                }

                var now = DateTime.Now;
                var log = employee.meal_logs.Find(l => l.type_id == meal_type.id && l.claimed != true && l.effective_at <= now && now <= l.expired_at);
                if (log == null)
                {
                    return message(422, "No unclaimed " + meal_type.name + " for " + employee.name + " now.");
                }

                log.claimed = true;
                log.claimed_at = now;
                log.claiming_type = (ClaimingType)int.Parse(form["claiming_type"].ToString());
                log.supplier_id = staff.supplier_id;
                log.supplier_staff = staff.name;
                log.updated_at = now;
                return message(200, meal_type.name + " claimed for " + employee.name + ".");
            });

            app.MapPost("/api/save-fingerprint", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var employee = store.employees.Find(e => e.id_number == form["id_number"].ToString());
                if (employee == null)
                {
                    return message(404, "Employee not found.");
                }
                if (String.IsNullOrEmpty(form["template"]))
                {
                    return message(422, "The template is empty.");
                }

                store.templates.Add(new FingerPrintTemplate { id = store.templates.Count + 1, template = form["template"], employee_id = int.Parse(employee.id), id_number = employee.id_number });
                return message(200, "Fingerprint saved for " + employee.name + ".");
            });

            app.MapPost("/api/get-fingerprints/{supplier_id}", (int supplier_id) =>
            {
                var supplier = store.suppliers.Find(s => s.id == supplier_id);
                return supplier == null ? message(404, "Supplier not found.")
                    : Results.Json(store.templates.FindAll(t => store.employees.Exists(e => e.id_number == t.id_number && e.factory == supplier.factory)));
            });

            app.MapPost("/api/supplier-meal-logs/{supplier_id}", async (int supplier_id, HttpRequest request) =>
                Results.Json(await claimed_through(store, supplier_id, request)));

            app.MapPost("/api/employees-meal-logs/{supplier_id}", async (int supplier_id, HttpRequest request) =>
                Results.Json((await claimed_through(store, supplier_id, request))
                    .GroupBy(l => l.employee)
                    .Select(g => new EmployeeMealCount { name = g.Key.name, claiming_count = g.Count() })));

            app.MapPost("/api/biometric-machines/{user_id}", (int user_id) =>
            {
                var user = store.users.Find(u => u.id == user_id);
                return user == null ? message(404, "User not found.") : Results.Json(store.machines.FindAll(m => m.factory == user.factory));
            });

            app.MapPost("/api/attendance/upload", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var user = store.users.Find(u => u.id.ToString() == form["user_id"].ToString());
                if (user == null)
                {
                    return message(404, "User not found.");
                }

                List<Attendance> logs;
                try
                {
                    logs = JsonSerializer.Deserialize<List<Attendance>>(form["logs"].ToString(), new JsonSerializerOptions(JsonSerializerDefaults.Web)) ?? throw new JsonException();
                }
                catch (JsonException)
                {
                    return message(422, "The attendance logs can't be read.");
                }

                if (!store.attendances.ContainsKey(user.id))
                {
                    store.attendances[user.id] = new List<Attendance>();
                }
                store.attendances[user.id].AddRange(logs);
                return message(200, logs.Count + " attendance logs stored.");
            });

            return app;
        }

        // The meal logs claimed through a supplier, filtered by the meal_type, from and to fields where sent.
        private static async Task<List<MealLog>> claimed_through(Store store, int supplier_id, HttpRequest request)
        {
            var form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
            var logs = store.employees.SelectMany(e => e.meal_logs).Where(l => l.claimed == true && l.supplier_id == supplier_id);

            if (form.ContainsKey("meal_type"))
            {
                logs = logs.Where(l => l.type_id.ToString() == form["meal_type"].ToString());
            }
            if (form.ContainsKey("from"))
            {
                var from = DateTime.Parse(form["from"], CultureInfo.InvariantCulture);
                logs = logs.Where(l => l.claimed_at.Value.Date >= from);
            }
            if (form.ContainsKey("to"))
            {
                var to = DateTime.Parse(form["to"], CultureInfo.InvariantCulture);
                logs = logs.Where(l => l.claimed_at.Value.Date <= to);
            }

            return logs.ToList();
        }

        private static IResult message(int status, String text)
        {
            return Results.Json(new Dictionary<String, String> { ["message"] = text }, statusCode: status);
        }
    }
}
