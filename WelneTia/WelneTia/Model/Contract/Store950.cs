/*
 * Holds one store's address, region, pricing channel, owner contact, chat ids and delivery
 * defaults. salerPoiCode and storeTag are ints; every other field, including the default day
 * interval, is a string.
 */
namespace WelneTia.Model.Contract
{
    public class Store950
    {
        public string dealerSalerAddress { get; set; }
        public string cityName { get; set; }
        public string countyName { get; set; }
        public string priceType { get; set; }
        public string pricetypeId { get; set; }
        public string provinceName { get; set; }
        public string salerAddress { get; set; }
        public string salerMobile { get; set; }
        public string salerName { get; set; }
        /// <summary>
        /// An int here, matching List913.salerPoiCode.
        /// </summary>
        public int salerPoiCode { get; set; }
        public string salerPoiName { get; set; }
        public string customerId { get; set; }
        public string huiChatId { get; set; }
        public string imUserID { get; set; }
        /// <summary>
        /// A string, so the interval must be parsed before any date arithmetic.
        /// </summary>
        public string orderDeliverDefaultDaysInterval { get; set; }
        public string orderDeliverDefaultDriver { get; set; }
        public int storeTag { get; set; }
        public string relationStatus { get; set; }
    }
}
