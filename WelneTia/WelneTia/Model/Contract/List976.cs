/*
 * Describes one issued coupon together with its store, its organization, and its validity and use
 * times. All properties are strings and there is no behavior. Time fields such as couponStartTime
 * and couponEndTime must be parsed before they are compared.
 */
namespace WelneTia.Model.Contract
{
    public class List976
    {
        public string addPrice { get; set; }
        public string brandCode { get; set; }
        public string brandName { get; set; }
        public string couponEndTime { get; set; }
        public string couponResourceType { get; set; }
        public string couponStartTime { get; set; }
        public string couponTitle { get; set; }
        public string couponType { get; set; }
        public string created { get; set; }
        public string giftCode { get; set; }
        public string mobile { get; set; }
        public string storeName { get; set; }
        public string address { get; set; }
        public string orgCode { get; set; }
        public string orgName { get; set; }
        public string status { get; set; }
        public string statusMemo { get; set; }
        public string couponUseTime { get; set; }
        public string busAccessCode { get; set; }
    }
}
