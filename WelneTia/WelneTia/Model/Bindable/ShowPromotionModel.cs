/*
 * Wraps a PromotionBrand as a data grid row. The constructor stores it, and ResetData copies its
 * brand name, code and sort into bindable fields. CheckChanged marks the row as changed only when
 * SortIndex differs from the stored sort.
 */
using WelneTia.Model.Contract;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 展示促销品牌的model
    /// </summary>
    public class ShowPromotionModel : QuavoTor.Model.Bindable.BaseDataGridModel
    {
        private string _brandName;
        private string _brandCode;

        public ShowPromotionModel(PromotionBrand info)
        {
            Info = info;

            ResetData();
        }

        /// <summary>
        /// 品牌对象
        /// </summary>
        public PromotionBrand Info { get; set; }

        /// <summary>
        /// 品牌编码
        /// </summary>
        public string BrandCode
        {
            get { return _brandCode; }
            set { Set(() => BrandCode, ref _brandCode, value); }
        }

        /// <summary>
        /// 品牌名字
        /// </summary>
        public string BrandName
        {
            get { return _brandName; }
            set { Set(() => BrandName, ref _brandName, value); }
        }

        /// <summary>
        /// 手动判断并设置DataChanged，fromVm判断是来自Setter还是Resetter
        /// </summary>
        public override void CheckChanged(bool fromVm = false)
        {
            // Only the sort position counts toward DataChanged: BrandName and BrandCode are not
            // compared here, and their setters do not call CheckChanged.
            if (SortIndex != Info.sort)
            {
                DataChanged = true;
            }
            else
            {
                DataChanged = false;
            }

            base.CheckChanged(fromVm);
        }

        public override void ResetData()
        {
            Set(() => BrandName, ref _brandName, Info.brandName);
            Set(() => BrandCode, ref _brandCode, Info.brandCode);
            // _sortIndex belongs to the base class and is written directly through Set, like the
            // brand fields above.
            Set(() => SortIndex, ref _sortIndex, Info.sort);
        }
    }
}
