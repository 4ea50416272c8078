/*
 * Shows the SKU lines of one store order bill, identified by the order number delivered in a
 * DeliverBratenexBillModel. OnInit copies that number and resolves the bill type from the local
 * BillDetailType dictionary, setting the same three type flags as the order bill page. OnLoaded
 * calls LoadDataForPagination and QueryCmd calls the base RefreshShowList. The fetch uses
 * GetBratenexStoreOrderBillsDetail with only the order number, and since no pagination is sent and
 * no page totals are set, the whole result is shown as one list. GoBack returns to the previous
 * inner page.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

using QuavoTor.Global.Extension;
using QuavoTor.View.Pages;

namespace WelneTia.ViewModel
{
    public class BratenexStoreSkuBillViewModel : BaseDataGridViewModel<ShowBratenexPayModel>
    {
        private RelayCommand _queryCmd;
        private RelayCommand _goBack;
        private RelayCommand<object> _popBillDetailCmd;

        /// <summary>
        /// The only argument of the detail request; it stays null when no DeliverBratenexBillModel
        /// was delivered.
        /// </summary>
        private string _currentOrderNo;
        /// <summary>
        /// 是否折扣单结算单
        /// </summary>
        private bool _isDiscountBill;
        /// <summary>
        /// 是否固码结算单
        /// </summary>
        private bool _isPremiumBill;
        /// <summary>
        /// 是否不是结算单（寄销单）
        /// </summary>
        private bool _isConsignBill;
        /// <summary>
        /// 是否历史导入单
        /// </summary>
        private bool _isDistributorBill;
        /// <summary>
        /// Holds the default pair, with a null key, until OnInit finds a matching dictionary entry.
        /// </summary>
        private KeyValuePair<string, string> _billDetailType;
        public BratenexStoreSkuBillViewModel()
        {
        }

        #region 属性

        public string CurrentOrderNo
        {
            get { return _currentOrderNo; }
            set { Set(() => CurrentOrderNo, ref _currentOrderNo, value); }
        }

        /// <summary>
        /// 是否折扣单结算单
        /// </summary>
        public bool IsDiscountBill
        {
            get { return _isDiscountBill; }
            set { Set(() => IsDiscountBill, ref _isDiscountBill, value); }
        }

        /// <summary>
        /// 是否固码结算单
        /// </summary>
        public bool IsPremiumBill
        {
            get { return _isPremiumBill; }
            set { Set(() => IsPremiumBill, ref _isPremiumBill, value); }
        }
        /// <summary>
        /// 是否寄销单
        /// </summary>
        public bool IsConsignBill
        {
            get { return _isConsignBill; }
            set { Set(() => IsConsignBill, ref _isConsignBill, value); }
        }

        /// <summary>
        /// 是否导入历史单
        /// </summary>
        public bool IsDistributorBill
        {
            get { return _isDistributorBill; }
            set { Set(() => IsDistributorBill, ref _isDistributorBill, value); }
        }

        /// <summary>
        /// 结算单类型
        /// </summary>
        public KeyValuePair<string, string> BillDetailType
        {
            get
            {
                return _billDetailType;
            }
            set
            {
                Set(() => BillDetailType, ref _billDetailType, value);
            }
        }
        /// <summary>
        /// 返回按钮
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }

        #endregion
        #region 委托方法
        #region 查询

        public RelayCommand QueryCmd
        {
            get
            {
                // Created on first access and cached.
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    RefreshShowList();
                }));
            }
        }
        #endregion
        #endregion

        #region 生命周期方法

        protected override void OnInit()
        {
            base.OnInit();
            // The order number and the bill type come from the context; the type sets the flags
            // as on the store order bill page.
            if (DeliverContext as DeliverBratenexBillModel != null)
            {
                DeliverBratenexBillModel deliver = (DeliverBratenexBillModel)DeliverContext;
                CurrentOrderNo = deliver.OrderNo;
                // An unmatched key yields the default pair, so Key is null and every flag below is
                // false.
                BillDetailType = BaseManager.GetLocalCommonDict("BillDetailType").FirstOrDefault(p => p.Key == deliver.BillDetailType);
                IsConsignBill = this.BillDetailType.Key == "0";
                IsDiscountBill = this.BillDetailType.Key == "17";
                IsPremiumBill = this.BillDetailType.Key == "16"; //固码
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        #endregion

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Unlike the order bill page, neither pagination nor the bill type is sent; the order
            // number alone selects the rows.
            CheckSheetManager.GetBratenexStoreOrderBillsDetail(CurrentOrderNo,
                    (isSuc, errorMsg, result) =>
                    {
                        // Created before the success check and assigned in both branches, so a
                        // failure clears the grid.
                        ObservableCollection<ShowBratenexPayModel> showList = new ObservableCollection<ShowBratenexPayModel>();
                        if (isSuc)
                        {
                            // A null result gives i < null, which is false, so an empty list is
                            // shown instead of an exception.
                            for (int i = 0; i < result?.Length; i++)
                            {
                                // Rows are numbered 1 to n across the whole result, since nothing
                                // here splits it into pages.
                                ShowBratenexPayModel model = new ShowBratenexPayModel(result[i], i + 1);
                                showList.Add(model);
                            }
                        }
                        else
                        {
                            LoadingStatus = LoadingStatusType.Error;
                            DialogService.ShowMessage(errorMsg, "提示");
                        }
                        ShowList = showList;
                    });
        }
    }
}
