// Stand-in for the real meal server: its in-memory store, seeded from seed.json at start.
using MealApi.Sources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace MealServer
{
    public class Store
    {
        public List<User> users { get; set; }
        public List<Supplier> suppliers { get; set; }
        public List<MealType> meal_types { get; set; }
        public List<Employee> employees { get; set; }
        public List<Machine> machines { get; set; }
        public List<FingerPrintTemplate> templates { get; set; } = new List<FingerPrintTemplate>();
        public Dictionary<int, List<Attendance>> attendances { get; set; } = new Dictionary<int, List<Attendance>>();

        public static Store load(String path)
        {
            var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), new JsonSerializerOptions(JsonSerializerDefaults.Web));

            foreach (var user in store.users)
            {
                user.supplier = store.suppliers.Find(s => s.id == user.supplier_id);
            }

            var meal_log_count = 0;
            foreach (var employee in store.employees.Where(e => e.active && e.allowed))
            {
                foreach (var meal_type in store.meal_types.Where(m => m.automatic))
                {
                    employee.meal_logs.Add(new MealLog
                    {
                        id = (++meal_log_count).ToString(),
                        type_id = meal_type.id,
                        employee_id = int.Parse(employee.id),
                        employee = employee,
                        meal_type = meal_type,
                        effective_at = DateTime.Today,
                        expired_at = DateTime.Today.AddDays(1).AddTicks(-1),
                        claimed = false,
                        created_at = DateTime.Now
                    });
                }
            }

            return store;
        }
    }
}
