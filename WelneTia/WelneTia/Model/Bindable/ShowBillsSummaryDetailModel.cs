/*
 * Wraps one List1013 summary row for a data grid, translating its codes to display names through
 * common dictionaries and splitting its details list into thirteen typed DetailModel slots.
 * AllDetails gathers those slots in a fixed order, so toggling IsShowDetail on the row pushes the
 * same flag to every present detail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowBillsSummaryDetailModel : BaseDataGridModel
    {
        /// <summary>
        /// Holds exactly thirteen entries when the row has a details list, some of them possibly
        /// null for absent types, and stays empty when details is null.
        /// </summary>
        public List<DetailModel> AllDetails = new List<DetailModel>();

        private bool _isShowDetail;
        public bool IsShowDetail
        {
            get { return _isShowDetail; }
            set
            {
                Set(() => IsShowDetail, ref _isShowDetail, value);
                // The row flag is stored first, then copied to each non-null child; null slots are
                // skipped.
                AllDetails.ForEach(d => { if (d != null) d.IsShowDetail = value; });
            }
        }
        public List1013 SummaryDetail { get; set; }
        public string SummaryType { get; set; }
        public string PayType { get; set; }
        public string SubPayType { get; set; }
        public string OrderStatus { get; set; }
        public string VerifyStatusName { get; set; }
        public string OrderSourceName { get; set; }

        public DetailModel D0Hk { get; set; }
        public DetailModel D1Hxdyhcb { get; set; }
        public DetailModel D2Hdhyhcb { get; set; }
        public DetailModel D3Ppyhcb { get; set; }
        public DetailModel D4Sjljje { get; set; }
        public DetailModel D518dcje { get; set; }
        public DetailModel D6Ptddfwf { get; set; }
        public DetailModel D7Dhhfwf { get; set; }
        public DetailModel D8Tz { get; set; }
        public DetailModel D9Yckk { get; set; }
        public DetailModel D10Jxssxf { get; set; }
        public DetailModel D11Zqfwf { get; set; }
        public DetailModel D12Zzfwf { get; set; }

        public ShowBillsSummaryDetailModel(List1013 _billDetail, int sortIndex, string summaryType)
        {
            this.SortIndex = sortIndex;
            this.SummaryDetail = _billDetail;
            this.SummaryType = summaryType;

            // Each lookup takes the first pair whose key matches; with no match the default pair
            // is returned and the name becomes null rather than throwing.
            this.VerifyStatusName = BaseManager.GetLocalCommonDict("verifyType").FirstOrDefault(v => v.Key == _billDetail.verifyStatus.ToString()).Value;
            // These comparisons lowercase both sides, so codes that differ from the dictionary
            // keys only in letter case still match.
            this.OrderSourceName = BaseManager.GetCommonDict("orderSource").FirstOrDefault(o => o.Key.ToLower() == _billDetail.orderSource.ToLower()).Value;

            this.PayType = BaseManager.GetCommonDict("payType").FirstOrDefault(o => o.Key.ToLower() == _billDetail.payType.ToLower()).Value;
            // subPayType is lowercased through ?., so a null code compares against null, matches
            // no non-null key, and leaves SubPayType null.
            this.SubPayType = BaseManager.GetCommonDict("subPayType").FirstOrDefault(o => o.Key.ToLower() == _billDetail.subPayType?.ToLower()).Value;

            this.OrderStatus = BaseManager.GetCommonDict("orderStatus").FirstOrDefault(o => o.Key.ToLower() == _billDetail.orderStatus.ToLower()).Value;

            var accountingDetailType = BaseManager.GetCommonDict("accountingDetailType").ToArray();



            // A null details list leaves every slot null and AllDetails empty.
            if (_billDetail.details != null)
            {
                // Each slot takes only the first detail of its type; later duplicates are ignored,
                // and a missing type yields null through GetDModel.
                this.D0Hk = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D0Hk));
                this.D1Hxdyhcb = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D1Hxdyhcb));
                this.D2Hdhyhcb = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D2Hdhyhcb));
                this.D3Ppyhcb = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D3Ppyhcb));
                this.D4Sjljje = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D4Sjljje));
                this.D518dcje = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D5Dcje));
                this.D6Ptddfwf = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D6Ptddfwf));
                this.D7Dhhfwf = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D7Dhhfwf));
                this.D8Tz = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D8Tz));
                this.D9Yckk = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D9Yckk));
                this.D10Jxssxf = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D10Jxssxf));
                this.D11Zqfwf = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D11Zqfwf));
                this.D12Zzfwf = GetDModel(_billDetail.details.FirstOrDefault(d => d.type == (int)DetailType.D12Zzfwf));

                // Nulls are added too, so AllDetails keeps one entry per slot, in this order.
                AllDetails.Add(D0Hk);
                AllDetails.Add(D1Hxdyhcb);
                AllDetails.Add(D2Hdhyhcb);
                AllDetails.Add(D3Ppyhcb);
                AllDetails.Add(D4Sjljje);
                AllDetails.Add(D518dcje);
                AllDetails.Add(D6Ptddfwf);
                AllDetails.Add(D7Dhhfwf);
                AllDetails.Add(D8Tz);
                AllDetails.Add(D9Yckk);
                AllDetails.Add(D10Jxssxf);
                AllDetails.Add(D11Zqfwf);
                AllDetails.Add(D12Zzfwf);
            }
        }



        /// <summary>
        /// Turns a possibly null Detail into a DetailModel, passing null through so absent types
        /// stay empty slots.
        /// </summary>
        private DetailModel GetDModel(Detail d)
        {
            if (d != null)
                return new DetailModel(d);
            return null;
        }
    }
}
