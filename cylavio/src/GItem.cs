/*
 * Plain holder of string properties for one machine record: machine, trader, seat and member IDs,
 * plus status, plate type, machine type and login-state fields.
 */
using System;

namespace cylavio
{
    /**
    * 合法终端机器信息
    */
    public class GItem
    {
        public String MACHINEID { get; set; }
        public String TRADERNO { get; set; }
        public String STATUS { get; set; }
        public String SEATID { get; set; }
        public String MEMBERID { get; set; }
        public String PLATETYPE { get; set; }
        public String MACHINE_TYPE { get; set; }
        public String LOGIN_STAT { get; set; }
    }

}
