/*
 * Shows one store's recharge records as a paged grid. OnInit takes the store from
 * DeliverContext.Info, and OnLoaded requests the first page only when a store was passed.
 * LoadDataForPagination turns the store code into a number and asks StoreManager for the current
 * page. Its callback either fills the page totals and the list, or marks the load as failed and
 * shows the server's message. GoBack returns to the previous home inner page.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using WelneTia.Logic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Contract;
using QuavoTor.Service;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class StoreRechargeRecordViewModel : BaseDataGridViewModel<ShowStoreRechargeModel>
    {
        #region Properties

        /// <summary>
        /// Set only in OnInit, when the delivered info is a ShowStoreModel; otherwise it stays null
        /// and OnLoaded skips loading.
        /// </summary>
        private ShowStoreModel ShowStore { get; set; }

        #endregion

        #region Command

        public RelayCommand _goBack;

        #endregion

        public StoreRechargeRecordViewModel()
        {
            if (IsInDesignModeStatic)
            { }
        }

        /// <summary>
        /// 执行返回操作
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                // Built on first access and cached in _goBack, so every get returns the same
                // command.
                return _goBack ?? (_goBack = new RelayCommand(
                    delegate
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    }));
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            if (DeliverContext.Info is ShowStoreModel)
            {
                ShowStore = DeliverContext.Info as ShowStoreModel;
            }
        }

        /// <summary>
        /// 加载逻辑
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            if (ShowStore != null)
            {
                LoadDataForPagination();
            }
        }

        /// <summary>
        /// 查询充值记录
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();

            int storeCode;

            // A missing or non-numeric code such as "A12" makes TryParse fail, so no request is
            // sent; "0815" parses to 815.
            if (!int.TryParse(ShowStore.sfaStore?.storeCode, out storeCode))
            {
                return;
            }

            Action<R_Rest_InfoResult<R_List<R11806StoreRechargeLog>>> callBack = result =>
             {
                 // A page counts as loaded only when data came back and Ok is true.
                 if (result.GotData() && result.Ok)
                 {
                     CurrentPagination.TotalPage = result.data.totalPages;
                     CurrentPagination.TotalCount = result.data.totalRows;

                     var tmpList = new List<ShowStoreRechargeModel>();

                     foreach (var item in result.data.data)
                     {
                         var itemModel = new ShowStoreRechargeModel(item);

                         tmpList.Add(itemModel);
                     }

                     // Replaces the list with this page's rows rather than appending to it.
                     ShowList = tmpList.ToObservableCollection();
                 }
                 else
                 {
                     LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                     DialogService.ShowMessage(result.subMessage, "提示");
                 }
             };

            // CurrentPagination tells the manager which page to fetch.
            StoreManager.GetStoreRechargeLog(storeCode, CurrentPagination, callBack);
        }
    }
}
