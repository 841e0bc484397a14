/*
 * Biometric machine as listed by AttendanceApi.machines, shaped for a data grid: the raw type is
 * hidden and shown as text instead, and selected gives a yes/no column.
 */
using System;

namespace MealApi.Sources
{
    public enum MachineType
    {
        IN = 1, OUT = 0
    }

    public class Machine
    {
        [System.ComponentModel.DisplayName("Selected")]
        public bool selected { get; set; }
        [System.ComponentModel.DisplayName("Ip Address")]
        public String ip_address { get; set; }
        [System.ComponentModel.DisplayName("Factory")]
        public String factory { get; set; }
        [System.ComponentModel.Browsable(false)]
        public MachineType type { get; set; }
        [System.ComponentModel.DisplayName("Type")]
        public String type_text {
            get
            {
                // Only IN gives "IN"; OUT and any other number, such as an undefined 2, give
                // "OUT".
                if(type == MachineType.IN)
                {
                    return "IN";
                } 

                return "OUT";
            }
        }
        [System.ComponentModel.DisplayName("Location")]
        public String location { get; set; }
        [System.ComponentModel.DisplayName("Status")]
        public String status { get; set; }
    }
}
