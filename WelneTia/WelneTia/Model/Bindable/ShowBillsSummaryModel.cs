/*
 * Wraps one bill as a sortable grid row, paired with the local "verifyType" dictionary entry whose
 * key matches the bill's verifyStatus code.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    public class ShowBillsSummaryModel : QuavoTor.Model.Bindable.BaseDataGridModel
    {
        public List1011 Bill { get; set; }

        public KeyValuePair<string, string> VerifyStatus { get; set; }

        public ShowBillsSummaryModel(List1011 _bill, int sortIndex)
        {
            SortIndex = sortIndex;
            Bill = _bill;
            var verifyTypes = BaseManager.GetLocalCommonDict("verifyType");
            // With no matching key, FirstOrDefault gives a default pair whose Key and Value are
            // both null.
            VerifyStatus = verifyTypes.FirstOrDefault(kv => kv.Key == _bill.verifyStatus);
        }
    }
}
