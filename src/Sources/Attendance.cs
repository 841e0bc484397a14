/*
 * One attendance record as sent by AttendanceApi.upload, where JSON.NET writes these property
 * names as the JSON keys.
 */
using System;

namespace MealApi.Sources
{
    public class Attendance
    {
        public int id { get; set; }
        public string biometric_id { get; set; }
        public DateTime log_date { get; set; }
        public string ip_address { get; set; }
        public int state { get; set; }
    }
}
