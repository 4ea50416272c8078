/*
 * Loads the product list for one channel and brand into the grid and submits the selected rows
 * through ProdManager.SubmitProdOnSale. OnInit takes the channel and store type from
 * DeliverContext and picks the first brand. OnLoaded then runs the first refresh, and each later
 * brand change or QueryCmd refreshes again. The channel, brand and _storeType fields are shared by
 * the load and the submit, so both calls carry the same context. A successful submit reloads the
 * list; a failed one only shows the returned message.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 添加商品：列出渠道下某品牌未上架的标准商品，选中的上架。DeliverContext：Info 为渠道，Key 为门店类型
    /// </summary>
    public class SelectProdViewModel : BaseDataGridViewModel<ShowProdModel>
    {
        private Channel _channel;
        /// <summary>
        /// Default store type, kept when DeliverContext carries no Key.
        /// </summary>
        private string _storeType = "saler";
        private List<Brand> _brandList;
        private Brand _selectedBrand;
        private RelayCommand _queryCmd;
        private RelayCommand _onSaleCmd;

        public List<Brand> BrandList
        {
            get { return _brandList; }
            set { Set(() => BrandList, ref _brandList, value); }
        }

        /// <summary>
        /// 换品牌即重新加载
        /// </summary>
        public Brand SelectedBrand
        {
            get { return _selectedBrand; }
            set
            {
                Set(() => SelectedBrand, ref _selectedBrand, value);
                // Runs after every assignment, whatever Set reports, so each brand change reloads
                // the grid from ProdManager.
                RefreshShowList();
            }
        }

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        public RelayCommand OnSaleCmd
        {
            get
            {
                return _onSaleCmd ?? (_onSaleCmd = new RelayCommand(() =>
                {
                    // Materialized once so the empty check and the submitted list use the same
                    // snapshot.
                    var selected = GetSelectedList(true, true).ToList();
                    if (selected.Count == 0)
                    {
                        DialogService.ShowMessage("请选择商品", "提示");
                        return;
                    }
                    // Sends the same channel, brand and store type that produced the list, so the
                    // submit matches the rows shown.
                    ProdManager.SubmitProdOnSale(_channel, SelectedBrand, selected, "1", _storeType, (result, msg) =>
                    {
                        if (result)
                        {
                            RefreshShowList();
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                        }
                    });
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // A missing context or a non-Channel Info leaves _channel null, and
            // LoadDataForPagination then shows an empty grid.
            _channel = DeliverContext?.Info as Channel;
            _storeType = DeliverContext?.Key ?? _storeType;
            BrandList = _channel?.brandList?.ToList();
            // Writes the field, not the property, so no refresh runs here; the first load waits
            // for OnLoaded.
            _selectedBrand = BrandList?.FirstOrDefault();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Without a channel or brand nothing can be queried, so the grid is cleared instead of
            // keeping old rows.
            if (_channel == null || SelectedBrand == null)
            {
                ShowList = null;
                return;
            }
            ProdManager.GetProdList(_channel, SelectedBrand, "0", _storeType, (isSucessed, msg, result) =>
            {
                if (isSucessed)
                {
                    // SortIndex counts from 1 in list order, so three products get 1, 2 and 3. A
                    // null result or list becomes an empty array, so ShowList is not null after a
                    // success.
                    int sortIndex = 0;
                    ShowList = ((result as R931Prod)?.list ?? new Prod931[0])
                        .Select(p => new ShowProdModel(p, true) { SortIndex = ++sortIndex }).ToObservableCollection();
                    // No page is requested, so the total is simply the number of rows received.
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
