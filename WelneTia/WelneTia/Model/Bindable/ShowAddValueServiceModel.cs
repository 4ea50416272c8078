/*
 * Wraps one List983 record as a grid row: the constructor stores the row's sort position and the
 * record, and ShowData hands that same object back, with writes going through the base class's Set
 * helper.
 */
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 说明：增值服务的单号信息
    /// </summary>
    public class ShowAddValueServiceModel : BaseDataGridModel
    {

        private List983 _showData;
        /// <summary>
        /// 增值服务单号信息显示数据
        /// </summary>
        public List983 ShowData
        {
            get { return _showData; }
            set { Set(() => ShowData, ref _showData, value); }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ShowAddValueServiceModel(List983 model, int sortIndex)
        {
            SortIndex = sortIndex;
            ShowData = model;
        }
    }
}
