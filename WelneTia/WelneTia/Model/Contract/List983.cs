/*
 * Holds one service subscription line for a dealer in a cycle: the service name and code, its
 * start and end times, and its amount. orderMoney is the only numeric property; the times stay
 * strings.
 */
namespace WelneTia.Model.Contract
{
    public class List983
    {
        public string ID { get; set; }
        public string serialNumber { get; set; }
        public string dealerName { get; set; }
        public string dealerCode { get; set; }
        public string cycleName { get; set; }
        public string tName { get; set; }
        public string name { get; set; }
        public string serviceName { get; set; }
        public string serviceCode { get; set; }
        public string serviceStartTime { get; set; }
        public string serviceEndTime { get; set; }
        public double orderMoney { get; set; }
    }
}
