// Stand-in for the real meal server: the routes of the library's jobs, each answered from the Store.
using MealApi.Sources;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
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

            return app;
        }

        private static IResult message(int status, String text)
        {
            return Results.Json(new Dictionary<String, String> { ["message"] = text }, statusCode: status);
        }
    }
}
