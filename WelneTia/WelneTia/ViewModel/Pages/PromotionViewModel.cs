/*
 * Lists brand promotions, filtered on the server by brand name, and opens an edit popup for a row.
 * Each load replaces ShowList with a fresh collection built from the result. A confirmed popup
 * triggers another load. There is no local filter here: QueryCmd goes through RefreshShowList,
 * while OnLoaded and the popup continuation call LoadDataForPagination directly.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel.Pages
{
    /// <summary>
    /// 促销信息：按品牌名称查询品牌的促销，打开修改促销弹窗
    /// </summary>
    public class PromotionViewModel : BaseDataGridViewModel<ShowPromotionModel>
    {
        private string _brandName;
        private RelayCommand _queryCmd;
        private RelayCommand<ShowPromotionModel> _modifyCmd;

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName
        {
            get { return _brandName; }
            set { Set(() => BrandName, ref _brandName, value); }
        }

        public RelayCommand QueryCmd => _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList));

        /// <summary>
        /// 修改一个品牌的促销，确定后重新加载
        /// </summary>
        public RelayCommand<ShowPromotionModel> ModifyCmd => _modifyCmd ?? (_modifyCmd = new RelayCommand<ShowPromotionModel>(data =>
        {
            // The clicked row goes in Info, which ModifyPromotionViewModel reads in OnInit; the
            // dialog service is passed so the popup can show messages.
            DialogService.ShowPopPage("ModifyPromotionPage", DialogType.OK, new DeliverModel { Info = data, DiaLogService = DialogService }).ContinueWith(t =>
            {
                // Reloads only on a true result, so a cancelled or failed edit keeps the current
                // list.
                if (t.Result)
                {
                    LoadDataForPagination();
                }
            });
        }));

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            PromotionManager.GetPromotinList(BrandName, (isSuc, result, msg) =>
            {
                if (isSuc)
                {
                    // A null result or list gives an empty collection and a TotalCount of 0.
                    ShowList = new ObservableCollection<ShowPromotionModel>((result?.list ?? new PromotionBrand[0]).Select(p => new ShowPromotionModel(p)));
                    CurrentPagination.TotalCount = ShowList.Count;
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }
    }
}
