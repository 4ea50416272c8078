/*
 * Lists the store order bills for one settlement date and bill type, and opens a per-order SKU
 * page for a chosen row. OnInit reads the date and type key from a DeliverBratenexBillModel
 * context, resolves the type in the local BillDetailType dictionary and sets three flags from its
 * key. OnLoaded then calls LoadDataForPagination, which sends the date, type key and current
 * pagination to GetBratenexStoreOrderBills. ToBillSku forwards the type key and the row's order
 * number in a new DeliverBratenexBillModel, and GoBack returns through the home inner page
 * service.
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

namespace WelneTia.ViewModel
{
    public class BratenexStoreOrderBillViewModel : BaseDataGridViewModel<ShowBratenexPayModel>
    {
        private RelayCommand _goBack;
        private RelayCommand<ShowBratenexPayModel> _toBillSku;
        private string _verifyDate;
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
        /// Holds the default pair, with a null key and value, until OnInit resolves it.
        /// </summary>
        private KeyValuePair<string, string> _billDetailType;

        public BratenexStoreOrderBillViewModel()
        {
        }

        #region 属性

        public string VerifyDate
        {
            get { return _verifyDate; }
            set { Set(() => VerifyDate, ref _verifyDate, value); }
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

        public RelayCommand<ShowBratenexPayModel> ToBillSku
        {
            get
            {
                // The model is dereferenced directly, so the command must receive a row; a null
                // parameter throws NullReferenceException.
                return _toBillSku ?? (_toBillSku = new RelayCommand<ShowBratenexPayModel>((model) =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BratenexStoreSkuBillPage",
                      new DeliverBratenexBillModel()
                      {
                          BillDetailType = this.BillDetailType.Key,
                          OrderNo = model.StoreOrderBill.orderNo,
                          DiaLogService = DialogService,
                      });
                }));
            }
        }

        #endregion

        #region 生命周期方法

        protected override void OnInit()
        {
            base.OnInit();
            // Without a DeliverBratenexBillModel the date and type stay unset, and the request below
            // goes out with a null date and a null type key.
            if (DeliverContext as DeliverBratenexBillModel != null)
            {
                DeliverBratenexBillModel deliver = (DeliverBratenexBillModel)DeliverContext;
                List<KeyValuePair<string,string>> keyValues = BaseManager.GetLocalCommonDict("BillDetailType");
                // For an undelivered type key, FirstOrDefault returns the default struct, so Key
                // is null and all three flags below come out false.
                BillDetailType = keyValues.FirstOrDefault(p=>p.Key==deliver.BillDetailType);
                VerifyDate = deliver.VerifyDate;
                // Each flag compares the same key with a different literal, so at most one of them
                // is true.
                IsConsignBill = this.BillDetailType.Key == "0";
                IsDiscountBill = this.BillDetailType.Key == "17";
                IsPremiumBill = this.BillDetailType.Key == "16"; //固码
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Reloads on every load, including a return from the SKU page, because this page has
            // no back-navigation flag.
            LoadDataForPagination();
        }

        #endregion

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            CheckSheetManager.GetBratenexStoreOrderBills(VerifyDate, BillDetailType.Key, CurrentPagination, 
                    (isSuc, errorMsg, result) =>
                    {
                        // Created before the success check and assigned in both branches, so a
                        // failed request leaves the grid empty rather than showing the old rows.
                        ObservableCollection<ShowBratenexPayModel> showList = new ObservableCollection<ShowBratenexPayModel>();
                        if (isSuc)
                        {
                            CurrentPagination.TotalCount = result.totalRows;
                            CurrentPagination.TotalPage = result.totalPages;
                            // A null data array makes the condition i < null, which is false, so
                            // the loop runs zero times and an empty page is shown.
                            for (int i = 0; i < result.data?.Length; i++)
                            {
                                // Numbering restarts at 1 on each page, as in the other grids.
                                ShowBratenexPayModel model = new ShowBratenexPayModel(result.data[i], i + 1);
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
