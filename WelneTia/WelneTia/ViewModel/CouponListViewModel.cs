/*
 * Drives a paged coupon grid: each load sends the selected coupon type key, the name filter and
 * the current page to CouponManager.GetCoupons, then wraps every returned record in a
 * ShowCouponModel and replaces ShowList in one assignment. The row commands open popups or inner
 * pages through DialogService and HomeInnerPageService, passing the row inside a DeliverModel.
 * Most popup commands re-query the list only when the popup completes with true. OnInit fills the
 * type dictionary and the default type before OnLoaded runs the first query, which reads
 * CouponType.Key.
 */
using GalaSoft.MvvmLight.Command;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 优惠券列表页面ViewModel
    /// </summary>
    public class CouponListViewModel : BaseDataGridViewModel<ShowCouponModel>
    {
        #region 数据源定义

        /// <summary>
        /// Backing field for the selected type; it is a struct, so before OnInit runs its Key is
        /// null.
        /// </summary>
        private KeyValuePair<string, string> _couponType;
        private List<KeyValuePair<string, string>> _couponTypeList;

        #endregion

        #region 绑定属性定义

        public List<KeyValuePair<string, string>> CouponTypeList
        {
            get { return _couponTypeList; }
            set { Set(() => CouponTypeList, ref _couponTypeList, value); }
        }

        public KeyValuePair<string, string> CouponType
        {
            get { return _couponType; }
            set { Set(() => CouponType, ref _couponType, value); }
        }

        private string _couponName;

        public string CouponName
        {
            get { return _couponName; }
            set { Set(() => CouponName, ref _couponName, value); }
        }

        #endregion

        #region 命令(事件)定义

        public RelayCommand NewCouponCmd
        {
            get
            {
                // The command is built once and cached in its field, so every binding receives the
                // same instance.
                return _newCouponCmd ?? (_newCouponCmd = new RelayCommand(() =>
                    {
                        // The popup page is expected to write its choice into data.BackInfo; the
                        // same object is read again after the popup closes.
                        var data = new DeliverPostBackModel();
                        // The continuation runs once the popup's task completes and is not
                        // guaranteed to run on the dispatcher thread, so the navigation below goes
                        // through CommonHelper.InvokeOnUI.
                        DialogService.ShowSlidePopPage("SelectCouponTypePage", DialogType.None, data, true).ContinueWith(t =>
                        {
                            // Both conditions must hold: a cancelled popup, or one that confirms
                            // without choosing anything, leaves the page where it is.
                            if (t.Result && data.BackInfo != null)
                            {
                                CommonHelper.InvokeOnUI(() =>
                                    {
                                        // The choice from the popup becomes the Info of the
                                        // new-coupon page, and the dialog service is passed on
                                        // with it.
                                        ViewModelLocator.Common.HomeInnerPageService.Navigate("NewCouponPage", new DeliverModel { DiaLogService = DialogService, Info = data.BackInfo });
                                    });
                            }
                        });

                    }));
            }
        }

        public RelayCommand<ShowCouponModel> InvalidateCouponCmd
        {
            get
            {
                return _invalidateCoupon ?? (_invalidateCoupon = new RelayCommand<ShowCouponModel>(
                    (data) =>
                    {
                        // The coupon is invalidated only after the user confirms; cancelling does
                        // nothing and leaves the list as it is.
                        DialogService.ShowMessageOkCancel("优惠券置为无效后，已送出的优惠券(门店未使用)将会自动收回，确认把该优惠券置为无效？", "提示", "确认", "取消").ContinueWith(result =>
                            {
                                if (result.Result)
                                {
                                    InvalidateCoupon(data);
                                }
                            });
                    }));
            }
        }

        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                    {
                        RefreshShowList();
                    }));
            }
        }

        public RelayCommand<ShowCouponModel> IssuingCouponCmd
        {
            get
            {
                return _issuingCouponCmd ?? (_issuingCouponCmd = new RelayCommand<ShowCouponModel>(
                    (data) =>
                        {
                            // The clicked row itself is handed to the issuing page as Info.
                            ViewModelLocator.Common.HomeInnerPageService.Navigate("IssuingCouponPage", new DeliverModel { Info = data, DiaLogService = DialogService });
                        }));
            }
        }

        public RelayCommand<ShowCouponModel> ToInfoCmd
        {
            get
            {
                return _toInfoCmd ?? (_toInfoCmd = new RelayCommand<ShowCouponModel>(
                    (data) =>
                        {
                            // Uses the same page as NewCouponCmd, but Info here is an existing row
                            // instead of a type chosen in a popup.
                            ViewModelLocator.Common.HomeInnerPageService.Navigate("NewCouponPage", new DeliverModel { DiaLogService = DialogService, Info = data });
                        }));
            }
        }

        public RelayCommand<ShowCouponModel> AddNewStoreCouponCmd
        {
            get
            {
                return _addNewStoreCouponCmd ?? (_addNewStoreCouponCmd = new RelayCommand<ShowCouponModel>(
                    (data) =>
                        {
                            // Opens the same popup page as StopNewStoreCouponCmd; only the confirm
                            // button label differs, and the list is reloaded only on a true
                            // result.
                            DialogService.ShowPopPage("AddAutoGrantCouponPage", DialogType.OK, new DeliverModel { DiaLogService = DialogService, Info = data }, true, "开启", "取消", true).ContinueWith(result =>
                                {
                                    if (result.Result)
                                    {
                                        RefreshShowList();
                                    }
                                });
                        }));
            }
        }

        public RelayCommand<ShowCouponModel> StopNewStoreCouponCmd
        {
            get
            {
                return _stopNewStoreCouponCmd ?? (_stopNewStoreCouponCmd = new RelayCommand<ShowCouponModel>(
                    (data) =>
                        {
                            DialogService.ShowPopPage("AddAutoGrantCouponPage", DialogType.OK, new DeliverModel { DiaLogService = DialogService, Info = data }, true, "停止", "取消", true).ContinueWith(result =>
                                {
                                    if (result.Result)
                                    {
                                        RefreshShowList();
                                    }
                                });
                        }));
            }
        }

        public RelayCommand<ShowCouponModel> AddRepertoryCouponCmd
        {
            get
            {
                return _addRepertoryCouponCmd ?? (_addRepertoryCouponCmd = new RelayCommand<ShowCouponModel>(
                    (data) =>
                        {
                            // Key is set to OpType.add here, and EditRepertoryCouponCmd passes
                            // OpType.get to the same page. The popup receives the mode as a
                            // string.
                            DialogService.ShowPopPage("RepertoryCouponPage", DialogType.OK, new DeliverModel { DiaLogService = DialogService, Info = data, Key = OpType.add.ToString() }, true, "开启", "取消", true).ContinueWith(result =>
                                {
                                    if (result.Result)
                                    {
                                        RefreshShowList();
                                    }
                                });
                        }));
            }
        }

        public RelayCommand<ShowCouponModel> EditRepertoryCouponCmd
        {
            get
            {
                return _editRepertoryCouponCmd ?? (_editRepertoryCouponCmd = new RelayCommand<ShowCouponModel>(
                    (data) =>
                        {
                            DialogService.ShowPopPage("RepertoryCouponPage", DialogType.OK, new DeliverModel { DiaLogService = DialogService, Info = data, Key = OpType.get.ToString() }, true, "停止", "取消", true).ContinueWith(result =>
                                {
                                    if (result.Result)
                                    {
                                        RefreshShowList();
                                    }
                                });
                        }));
            }
        }
        #endregion

        #region 构造函数

        public CouponListViewModel()
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region 业务操作方法



        #endregion

        #region 初始化

        /// <summary>
        /// Lazily filled caches for the command properties above; each stays null until its
        /// property is first read.
        /// </summary>
        RelayCommand _newCouponCmd = null;
        RelayCommand _queryCmd = null;
        RelayCommand<ShowCouponModel> _invalidateCoupon = null;
        RelayCommand<ShowCouponModel> _issuingCouponCmd = null;
        RelayCommand<ShowCouponModel> _toInfoCmd = null;
        RelayCommand<ShowCouponModel> _addNewStoreCouponCmd = null;
        RelayCommand<ShowCouponModel> _stopNewStoreCouponCmd = null;
        RelayCommand<ShowCouponModel> _addRepertoryCouponCmd = null;
        RelayCommand<ShowCouponModel> _editRepertoryCouponCmd = null;
        protected override void OnInit()
        {
            base.OnInit();
            // The type list comes from the common dictionary under the "couponType" key, and the
            // entry with key "0" becomes the default filter.
            CouponTypeList = BaseManager.GetCommonDict("couponType");
            // If no entry has key "0", FirstOrDefault yields a default pair whose Key is null, and
            // that null is then sent as the type filter.
            CouponType = CouponTypeList.FirstOrDefault(p => p.Key == "0");
        }

        #endregion

        protected override void OnLoaded()
        {
            base.OnLoaded();

            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();

            // The filter values are read at call time, so edits to CouponType or CouponName take
            // effect only on the next load.
            CouponManager.GetCoupons(CurrentPagination.PageNumber, CurrentPagination.PageCount, CouponType.Key, CouponName, QueryResult =>
                {
                    // The visible count and the total count are both set to the server's total.
                    CurrentPagination.VisibleCount = CurrentPagination.TotalCount = QueryResult.totalCount;
                    CurrentPagination.TotalPage = QueryResult.totalPage;
                    var listTemp = new ObservableCollection<ShowCouponModel>();
                    for (var i = 0; i < QueryResult.list.Length; i++)
                    {
                        // SortIndex restarts at 1 on every page: with 10 rows, page 2 shows 1 to
                        // 10 again and not 11 to 20.
                        var model = new ShowCouponModel(QueryResult.list[i]);
                        model.SortIndex = i + 1;
                        listTemp.Add(model);
                    }
                    // The whole collection is swapped in at once, so the grid is rebound a single
                    // time per load.
                    ShowList = listTemp;
                }, FailedMessage =>
                {
                    // On failure ShowList keeps the previous page's rows; only the status is set
                    // to error and the message is shown.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(FailedMessage, "提示");
                });


        }

        private void InvalidateCoupon(ShowCouponModel data)
        {
            // Sends only the coupon id with an empty string as the second argument. On success it
            // reloads the current page directly instead of calling RefreshShowList.
            CouponManager.InvalidateCoupon(data.ShowData.couponId, string.Empty, InvalidateSucess =>
            {
                LoadDataForPagination();
            }, FailedMessage =>
            {
                LoadingStatus = LoadingStatusType.Error;
                DialogService.ShowMessage(FailedMessage, "提示");
            });
        }




    }
}
