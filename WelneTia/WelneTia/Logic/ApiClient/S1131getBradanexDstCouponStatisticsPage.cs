/*
 * Paged filter for distributor coupon statistics. Its client's constructor sets none of these
 * fields, so flag, pageNo and pageSize stay 0 unless the caller sets them.
 */
using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class S1131getBradanexDstCouponStatisticsPage : QuavoTor.Model.Contract.S_Base
    {
        public int flag { get; set; }
        public int pageNo { get; set; }
        public int pageSize { get; set; }
        public string dstName { get; set; }
        public string mobile { get; set; }
    }
}
