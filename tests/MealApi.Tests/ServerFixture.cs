using MealApi.Connection;
using MealApi.Sources;
using MealServer;
using Microsoft.AspNetCore.Builder;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace MealApi.Tests
{
    // Starts the stand-in meal server on loopback and points the library's setting at it, once for all tests.
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// The server is built with this same instance, so tests can read what requests wrote into
        /// it.
        /// </summary>
        public Store store = Store.load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        private WebApplication app;

        public ServerFixture()
        {
            // Port 0 lets the system choose a free port; the real address is known only after
            // StartAsync, through app.Urls.
            app = Server.build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }, store);
            app.StartAsync().Wait();
            // Set here, before any test in the collection runs, so every library call in those
            // tests reaches this server.
            Environment.SetEnvironmentVariable("MEALAPI_BASE_URL", app.Urls.First());
        }

        public void Dispose()
        {
            app.StopAsync().Wait();
        }

        /// <summary>
        /// These shortcuts cast data without checking success, so they assume the seed holds the
        /// user, employee or meal type asked for.
        /// </summary>
        public static User staff(String username, String password)
        {
            return (User)UserApi.claiming_authentication(username, password).data;
        }

        public static Employee employee(String id_number)
        {
            return (Employee)EmployeeApi.employee(id_number).data;
        }

        public static MealType meal_type(String name)
        {
            return ((List<MealType>)EmployeeApi.meal_types().data).Find(m => m.name == name);
        }
    }

    [CollectionDefinition("meal server")]
    public class MealServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
