/*
 * A stored fingerprint template with the employee it belongs to, as listed by
 * SupplierApi.get_templates.
 */
using System;

namespace MealApi.Sources
{
    public class FingerPrintTemplate
    {
        public int id { get; set; }
        public String template { get; set; }
        public int employee_id { get; set; }
        public string id_number { get; set; }
    }
}
