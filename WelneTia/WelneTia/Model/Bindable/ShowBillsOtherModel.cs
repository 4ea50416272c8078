/*
 * Wraps one List1015 bill row for a data grid with its sort index and two flags derived from the
 * bill once in the constructor.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
namespace WelneTia.Model.Bindable
{
    public class ShowBillsOtherModel : BaseDataGridModel
    {
        private bool _isAccountServiceFee;
        private bool _isJumpVerificationDetail;

        public List1015 ShowData { get; set; }
        public ShowBillsOtherModel(List1015 bill, int sortIndex)
        {
            this.SortIndex = sortIndex;
            this.ShowData = bill;
            // Both flags require type "11"; the second also requires the exact status name "已结算",
            // so any other status leaves it false. Later sets through the properties can change
            // either flag.
            Set(() => IsAccountServiceFee, ref _isAccountServiceFee, bill.type == "11");
            Set(() => IsJumpVerificationDetail, ref _isJumpVerificationDetail, bill.type == "11" && bill.statusName=="已结算");//结算中不能查看验收明细
        }
        public bool IsAccountServiceFee
        {
            get { return _isAccountServiceFee; }
            set
            {
                Set(() => IsAccountServiceFee, ref _isAccountServiceFee, value);
            }
        }
        public bool IsJumpVerificationDetail
        {
            get { return _isJumpVerificationDetail; }
            set
            {
                Set(() => IsJumpVerificationDetail, ref _isJumpVerificationDetail, value);
            }
        }
    }
}
