// What a claiming kiosk does through the library: log the supplier staff in, look the employee up,
// claim the employee's first unclaimed meal, then print the supplier's meal logs.
// Arguments: username password id_number
using MealApi.Connection;
using MealApi.Sources;
using System;
using System.Collections.Generic;

var login = UserApi.claiming_authentication(args[0], args[1]);
if (refused(login))
{
    return 1;
}
var staff = (User)login.data;

var lookup = EmployeeApi.employee(args[2]);
if (refused(lookup))
{
    return 1;
}
var employee = (Employee)lookup.data;

var log = employee.meal_logs.Find(l => l.claimed != true);
if (log == null)
{
    Console.WriteLine("No unclaimed meal for " + employee.name + ".");
    return 1;
}

var claim = EmployeeApi.claim_meal(log.meal_type, employee, staff, ClaimingType.MANUAL);
if (refused(claim))
{
    return 1;
}
Console.WriteLine(claim.message);

var report = SupplierApi.supplier_meal_logs(staff.supplier_id, null, null, null);
if (refused(report))
{
    return 1;
}
foreach (var meal_log in (List<MealLog>)report.data)
{
    Console.WriteLine(meal_log.claimed_at + "  " + meal_log.employee_name + "  " + meal_log.meal_type_text + "  " + meal_log.claiming_type_text + "  " + meal_log.supplier_staff);
}
return 0;

static bool refused(ApiResponse response)
{
    if (!response.success)
    {
        Console.WriteLine(response.message);
    }
    return !response.success;
}
