/*
 * Wraps one fee Detail for binding, fixing a display status once at construction and exposing a
 * show flag that raises change notification when it changes.
 */
using GalaSoft.MvvmLight;
using WelneTia.Model.Contract;

namespace WelneTia.Model.Bindable
{
    public class DetailModel : ObservableObject
    {
        private bool _isShowDetail;
        public bool IsShowDetail
        {
            get { return _isShowDetail; }
            set
            {
                Set(() => IsShowDetail, ref _isShowDetail, value);
            }
        }

        public Detail Data { get; set; }

        public int DetailStatus { get; set; }

        public DetailModel(Detail d)
        {
            this.Data = d;
            // isCurrent is checked first, so a current detail gets 0 whatever its status; only
            // non-current details reach the status test, and any status other than 1 gives 2.
            if (d.isCurrent == 1)
            {
                DetailStatus = 0;
            }
            else if (d.status == 1)
            {
                DetailStatus = 1;
            }
            else
            {
                DetailStatus = 2;/**0:当前的费用明细, 1:已经确认的费用明细, 2:未确认的费用明细 */
            }
        }

    }
}
