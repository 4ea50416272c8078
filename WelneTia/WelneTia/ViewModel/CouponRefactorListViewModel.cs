/*
 * Backs a paged grid of coupon templates. OnInit loads four dictionaries from BaseManager and
 * defaults the filter status to the entry whose value is "有效". OnLoaded then calls
 * LoadDataForPagination, which fetches one page through CouponManager.GetCoupons using
 * CurrentPagination and FilterData and rebuilds ShowList. Commands act on rows whose IsSelected is
 * set, filtered by CouponStatus.Key: "1" for issue, recall and invalidate, and "0" for reuse. They
 * either navigate the inner page service with a DeliverModel that carries DialogService, or open a
 * dialog and reload when it returns true. Recall and invalidate reload the page only on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;
using WelneTia.Logic.ApiClient;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// Rows are ShowCouponRefactorModel items held in the base class's ShowList. This class adds
    /// the filter dictionaries, the filter object and the row and selection commands.
    /// </summary>
    public class CouponRefactorListViewModel : BaseDataGridViewModel<ShowCouponRefactorModel>
    {

        #region Ctor
        /// <summary>
        /// Returns early in design mode. Because the constructor has no further setup, the data
        /// loading shown here happens in OnInit and OnLoaded.
        /// </summary>
        public CouponRefactorListViewModel()
        {
            if (IsInDesignMode)
            {
                return;
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// Filled in OnInit from the local "couponType" dictionary. The setter goes through Set, so
        /// a new list assignment raises change notification.
        /// </summary>
        private List<KeyValuePair<string, string>> _couponTypeList;
        public List<KeyValuePair<string, string>> CouponTypeList
        {
            get { return _couponTypeList; }
            set { Set(() => CouponTypeList, ref _couponTypeList, value); }
        }

        /// <summary>
        /// Filled in OnInit from "couponValidity". OnInit also picks the filter's default status
        /// out of this list, so it must be loaded first.
        /// </summary>
        private List<KeyValuePair<string, string>> _couponStatusList;
        public List<KeyValuePair<string, string>> CouponStatusList
        {
            get { return _couponStatusList; }
            set { Set(() => CouponStatusList, ref _couponStatusList, value); }
        }

        /// <summary>
        /// Filled in OnInit from the local "couponDamageType" dictionary and not read elsewhere in
        /// this class.
        /// </summary>
        private List<KeyValuePair<string, string>> _damageTypeList;
        public List<KeyValuePair<string, string>> DamageTypeList
        {
            get { return _damageTypeList; }
            set { Set(() => DamageTypeList, ref _damageTypeList, value); }
        }

        /// <summary>
        /// Filled in OnInit from "applyRuleTypeType". Like the other lists, it is replaced
        /// wholesale rather than edited in place.
        /// </summary>
        private List<KeyValuePair<string, string>> _applyRuleTypeList;
        public List<KeyValuePair<string, string>> ApplyRuleTypeList
        {
            get { return _applyRuleTypeList; }
            set { Set(() => ApplyRuleTypeList, ref _applyRuleTypeList, value); }
        }

        /// <summary>
        /// Replaced with a new object in OnInit and passed unchanged to CouponManager.GetCoupons on
        /// every load, so whatever the view binds into it becomes the query. It is null until
        /// OnInit runs.
        /// </summary>
        private ShowCouponFilterModel _filterData;
        public ShowCouponFilterModel FilterData
        {
            get => _filterData;
            set => Set(() => FilterData, ref _filterData, value);
        }
        #endregion

        #region Cmd
        /// <summary>
        /// Each command is created on first access and cached in its field, so every binding gets
        /// the same instance.
        /// </summary>
        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd => _queryCmd ??
                                        (_queryCmd = new RelayCommand(() =>
                                        {
                                            RefreshShowList();
                                        }));

        private RelayCommand _newCouponCmd;
        public RelayCommand NewCouponCmd => _newCouponCmd ??
                                            (_newCouponCmd = new RelayCommand(() =>
                                            {
                                                // postBack is handed to the slide page, which can
                                                // fill BackInfo. The continuation reads it once the
                                                // returned task completes.
                                                DeliverPostBackModel postBack = new DeliverPostBackModel();
                                                DialogService.ShowSlidePopPage("SelectCouponRefactorTypePage", DialogType.None, postBack, true).ContinueWith(t =>
                                                {
                                                    // Navigates only when the page's task yields true
                                                    // and BackInfo was set; any other outcome does
                                                    // nothing. Reading t.Result rethrows if the task
                                                    // faulted.
                                                    if (t.Result && postBack.BackInfo != null)
                                                    {
                                                        // A ContinueWith continuation is not guaranteed to
                                                        // run on the UI thread, so the navigation is pushed
                                                        // through InvokeOnUI.
                                                        CommonHelper.InvokeOnUI(() =>
                                                        {
                                                            // Whatever the slide page left in BackInfo becomes
                                                            // Info for the new coupon page, alongside this view
                                                            // model's DialogService.
                                                            ViewModelLocator.Common.HomeInnerPageService.Navigate("NewCouponRefactorPage",
                                                               new DeliverModel() { DiaLogService = DialogService, Info = postBack.BackInfo });
                                                        });
                                                    }
                                                });

                                            }));

        private RelayCommand _issuingCouponCmd;
        public RelayCommand IssuingCouponCmd => _issuingCouponCmd ??
                                                (_issuingCouponCmd = new RelayCommand(() =>
                                                {
                                                    // Collects the ids of qualifying rows as one
                                                    // comma-separated string for the issuing page.
                                                    StringBuilder couponIds = new StringBuilder();
                                                    // Only rows that are selected and have status key
                                                    // "1" count. selectedCoupons is a deferred query, so
                                                    // Count, Last and the loop each re-evaluate it
                                                    // against ShowList.
                                                    var selectedCoupons = ShowList.Where(p => p.IsSelected && p.CouponStatus.Key == "1");
                                                    int selectedCount = selectedCoupons.Count();
                                                    // Accepts one to five qualifying rows. For example,
                                                    // three rows with ids A, B and C produce "A,B,C".
                                                    if (selectedCount >= 1 && selectedCount <= 5)
                                                    {
                                                        foreach (var item in selectedCoupons)
                                                        {
                                                            couponIds.Append(item.CouponId);
                                                            // Breaks before appending a separator after the last
                                                            // row, so the string never ends with a comma.
                                                            if (item == selectedCoupons.Last())
                                                            {
                                                                break;
                                                            }

                                                            couponIds.Append(",");
                                                        }

                                                        // Passes the id string as Info. The return right
                                                        // after it keeps the error messages below from
                                                        // showing after a successful navigation.
                                                        ViewModelLocator.Common.HomeInnerPageService.Navigate(
                                                            "IssuingCouponRefactorPage",
                                                            new DeliverModel()
                                                            {
                                                                Info = couponIds.ToString(),
                                                                DiaLogService = DialogService
                                                            });
                                                        return;
                                                    }

                                                    // Reached with zero or more than five qualifying
                                                    // rows. More than five gets its own limit message;
                                                    // zero falls through to the generic prompt below.
                                                    if (selectedCoupons.Count() > 5)
                                                    {
                                                        DialogService.ShowMessage("发放优惠券 优惠券模板最多只能选5个有效模板", "提示");
                                                        return;
                                                    }

                                                    // No selected row has status key "1", so nothing is
                                                    // issued.
                                                    DialogService.ShowMessage("请选择有效优惠券", "提示");
                                                }));

        private RelayCommand _recallCmd;
        public RelayCommand RecallCmd => _recallCmd ??
                                         (_recallCmd = new RelayCommand(() =>
                                         {
                                             // ShowList?. turns a null list into null couponIds,
                                             // which the check below handles. ToList fixes the ids
                                             // before the confirmation, so selection changes made
                                             // while the dialog is open don't alter what is
                                             // recalled.
                                             var couponIds = ShowList?.Where(c => c.IsSelected && c.CouponStatus.Key == "1").Select(c => c.CouponId).ToList();
                                             if (couponIds != null && couponIds.Count > 0)
                                             {
                                                 // The recall runs only when the dialog's task yields
                                                 // true; any other result leaves the coupons
                                                 // untouched.
                                                 DialogService.ShowMessageOkCancel("优惠券撤回后，已送出的优惠券(门店未使用)将会自动收回，确认把该优惠券撤回？", "提示","确认","取消").ContinueWith(result =>
                                                  {
                                                      if (result.Result)
                                                      {
                                                          RecallCoupon(couponIds);
                                                      }
                                                  });
                                             }
                                             else
                                             {
                                                 // Shown when ShowList is null or no selected row has
                                                 // status key "1".
                                                 DialogService.ShowMessage("请至少选择一个有效的优惠券模板", "提示");
                                             }
                                         }));

        /// <summary>
        /// Backs SetInvalidCmd and follows the same selection rule and confirm flow as RecallCmd,
        /// but calls InvalidateCoupon.
        /// </summary>
        private RelayCommand _invalidateCoupon;
        public RelayCommand SetInvalidCmd => _invalidateCoupon ??
                                             (_invalidateCoupon = new RelayCommand(() =>
                                             {
                                                 // The ids are captured before the confirmation, as
                                                 // in RecallCmd, so the confirmed set cannot change
                                                 // while the dialog is open.
                                                 var couponIds = ShowList
                                                     ?.Where(c => c.IsSelected && c.CouponStatus.Key == "1")
                                                     .Select(c => c.CouponId).ToList();
                                                 if (couponIds != null && couponIds.Count > 0)
                                                 {
                                                     DialogService.ShowMessageOkCancel("优惠券置为无效后，已送出的优惠券(门店未使用)将会自动收回，确认把该优惠券置为无效？", "提示","确认","取消")
                                                     .ContinueWith(result =>
                                                     {
                                                         if (result.Result)
                                                         {
                                                             // Runs only after confirmation. InvalidateCoupon
                                                             // reloads the page itself on success.
                                                             InvalidateCoupon(couponIds);
                                                         }
                                                     });
                                                 }
                                                 else
                                                 {
                                                     DialogService.ShowMessage(
                                                         "请至少选择一个有效的优惠券模板", "提示");
                                                 }
                                             }));

        /// <summary>
        /// The one command that works on rows with status key "0", and it requires exactly one of
        /// them.
        /// </summary>
        private RelayCommand _reuseCmd;
        public RelayCommand ReuseCmd => _reuseCmd ??
                                        (_reuseCmd = new RelayCommand(() =>
                                        {
                                            int invalidCouponsCount =
                                                ShowList.Count(s => s.IsSelected && s.CouponStatus.Key == "0");
                                            // Zero rows, or two or more selected "0" rows, fall
                                            // through to the message. Selected rows with other
                                            // keys are ignored in the count.
                                            if (invalidCouponsCount == 1)
                                            {
                                                // Takes the single selected row with status key "0".
                                                var data = ShowList.FirstOrDefault(s => s.IsSelected && s.CouponStatus.Key == "0");
                                                // Sends the row model to the same page used for new
                                                // coupons without a Key, whereas ToInfoCmd adds Key
                                                // "readonly".
                                                ViewModelLocator.Common.HomeInnerPageService.Navigate(
                                                    "NewCouponRefactorPage",
                                                    new DeliverModel()
                                                    {
                                                        DiaLogService = DialogService,
                                                        Info = data
                                                    });
                                                return;
                                            }

                                            DialogService.ShowMessage(
                                                "请选择一个无效的优惠券模板进行复用", "提示");
                                        }));

        private RelayCommand<ShowCouponRefactorModel> _toInfoCmd;

        /// <summary>
        /// Takes the row as the command parameter rather than reading the selection, and opens the
        /// coupon page with Key "readonly".
        /// </summary>
        public RelayCommand<ShowCouponRefactorModel> ToInfoCmd => _toInfoCmd ??
                                                                  (_toInfoCmd =
                                                                      new RelayCommand<ShowCouponRefactorModel>((data) =>
                                                                      {
                                                                          ViewModelLocator.Common.HomeInnerPageService
                                                                              .Navigate("NewCouponRefactorPage",
                                                                                  new DeliverModel()
                                                                                  {
                                                                                      DiaLogService = DialogService,
                                                                                      Info = data,
                                                                                      Key = "readonly"
                                                                                  });
                                                                      }));

        private RelayCommand<ShowCouponRefactorModel> _addNewStoreCouponCmd;
        /// <summary>
        /// Opens AddAutoGrantCouponPage for the row passed as the parameter, with an OK button. The
        /// grid is reloaded only when the popup's task yields true.
        /// </summary>
        public RelayCommand<ShowCouponRefactorModel> AddNewStoreCouponCmd => _addNewStoreCouponCmd ??
                                                                             (_addNewStoreCouponCmd =
                                                                                 new RelayCommand<ShowCouponRefactorModel
                                                                                 >((data) =>
                                                                                 {
                                                                                     DialogService.ShowPopPage("AddAutoGrantCouponPage",
                                                                                              DialogType.OK, new DeliverModel()
                                                                                              {
                                                                                                  DiaLogService = DialogService,
                                                                                                  Info = data
                                                                                              }, okContent: "开启", cancelContent: "取消")
                                                                                         .ContinueWith(result =>
                                                                                         {
                                                                                             if (result.Result)
                                                                                             {
                                                                                                 RefreshShowList();
                                                                                             }
                                                                                         });
                                                                                 }));
        private RelayCommand<ShowCouponRefactorModel> _stopNewStoreCouponCmd;
        /// <summary>
        /// Same page and payload as AddNewStoreCouponCmd; only the OK button text differs. It also
        /// reloads only on a true result.
        /// </summary>
        public RelayCommand<ShowCouponRefactorModel> StopNewStoreCouponCmd => _stopNewStoreCouponCmd ??
                                                                              (_stopNewStoreCouponCmd =
                                                                                  new RelayCommand<ShowCouponRefactorModel>((data) =>
                                                                                  {
                                                                                      DialogService.ShowPopPage("AddAutoGrantCouponPage",
                                                                                              DialogType.OK, new DeliverModel()
                                                                                              {
                                                                                                  DiaLogService = DialogService,
                                                                                                  Info = data
                                                                                              },okContent: "停止", cancelContent: "取消")
                                                                                          .ContinueWith(result =>
                                                                                          {
                                                                                              if (result.Result)
                                                                                              {
                                                                                                  RefreshShowList();
                                                                                              }
                                                                                          });
                                                                                  }));

        private RelayCommand<ShowCouponRefactorModel> _addRepertoryCouponCmd;
        /// <summary>
        /// Key is the enum name string from OpType.add.ToString(), which RepertoryCouponPage
        /// receives next to the row.
        /// </summary>
        public RelayCommand<ShowCouponRefactorModel> AddRepertoryCouponCmd => _addRepertoryCouponCmd ??
                                                                              (_addRepertoryCouponCmd =
                                                                                  new RelayCommand<ShowCouponRefactorModel>((data) =>
                                                                                  {
                                                                                      DialogService.ShowPopPage("RepertoryCouponPage",
                                                                                              DialogType.OK, new DeliverModel()
                                                                                              {
                                                                                                  DiaLogService = DialogService,
                                                                                                  Info = data,
                                                                                                  Key = OpType.add.ToString()
                                                                                              },okContent: "开启", cancelContent: "取消")
                                                                                          .ContinueWith(result =>
                                                                                          {
                                                                                              if (result.Result)
                                                                                              {
                                                                                                  RefreshShowList();
                                                                                              }
                                                                                          });
                                                                                  }));


        private RelayCommand<ShowCouponRefactorModel> _editRepertoryCouponCmd;
        /// <summary>
        /// Opens the same page as AddRepertoryCouponCmd but with Key from OpType.get and a
        /// different OK button text. It reloads on a true result.
        /// </summary>
        public RelayCommand<ShowCouponRefactorModel> EditRepertoryCouponCmd => _editRepertoryCouponCmd ??
                                                                       (_editRepertoryCouponCmd =
                                                                           new RelayCommand<ShowCouponRefactorModel>((data) =>
                                                                           {
                                                                               DialogService.ShowPopPage("RepertoryCouponPage",
                                                                                       DialogType.OK, new DeliverModel()
                                                                                       {
                                                                                           DiaLogService = DialogService,
                                                                                           Info = data,
                                                                                           Key = OpType.get.ToString()
                                                                                       },okContent: "停止", cancelContent: "取消")
                                                                                   .ContinueWith(result =>
                                                                                   {
                                                                                       if (result.Result)
                                                                                       {
                                                                                           RefreshShowList();
                                                                                       }
                                                                                   });
                                                                           }));
        #endregion

        #region Method
        /// <summary>
        /// Order matters here: the base setup runs first, CouponStatusList must be loaded before
        /// the default status is chosen from it, and FilterData is replaced each time OnInit runs.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            CouponTypeList = BaseManager.GetLocalCommonDict("couponType");
            CouponStatusList = BaseManager.GetLocalCommonDict("couponValidity");
            DamageTypeList = BaseManager.GetLocalCommonDict("couponDamageType");
            ApplyRuleTypeList = BaseManager.GetLocalCommonDict("applyRuleTypeType");
            FilterData = new ShowCouponFilterModel();
            // If no entry has value "有效", FirstOrDefault returns default(KeyValuePair), whose key
            // and value are both null.
            FilterData.CouponStatus =
                CouponStatusList.FirstOrDefault(c => c.Value == "有效");
        }

        /// <summary>
        /// The first page is fetched after the base load handling, which also makes FilterData's
        /// default status part of the first query.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        /// <summary>
        /// Calls the base implementation first, then issues the fetch. The callback writes totals
        /// into CurrentPagination, so the pager reflects the server's counts.
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            CommonHelper.InvokeOnUI(() =>
            {
                // GetCoupons reports back through a callback of (success flag, error message,
                // result) rather than a return value.
                CouponManager.GetCoupons(CurrentPagination, FilterData, (isSuc, errorMsg, result) =>
                {
                    // A new collection is built and assigned in one step, so the grid sees a
                    // single ShowList change instead of per-item adds.
                    var showList = new ObservableCollection<ShowCouponRefactorModel>();
                    if (isSuc)
                    {
                        // The totals come from the response, not from counting the page's rows.
                        CurrentPagination.TotalCount = result.totalRows;
                        CurrentPagination.TotalPage = result.totalPages;
                        // When data is null, result.data?.Length is null and i < null is false, so
                        // the loop adds nothing. The second constructor argument is a 1-based
                        // position within the page; the third item gets 3.
                        for (int i = 0; i < result.data?.Length; i++)
                        {
                            var item = new ShowCouponRefactorModel(result.data[i], (i + 1));
                            showList.Add(item);
                        }
                        // Stores a new list of this page's rows in the shared
                        // BaseManager.FullCouponList. It holds only the current page, not every
                        // page.
                        BaseManager.FullCouponList = showList.ToList();

                        // ShowList is replaced only on success, so after a failed load the grid
                        // keeps its previous rows.
                        ShowList = showList;
                    }
                    else
                    {
                        // Marks the load as failed and shows the error message through this view
                        // model's DialogService.
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(errorMsg, "提示");
                    }
                });
            }, 1500);
        }

        /// <summary>
        /// Sends the ids through CouponManager. On success it reloads the current page so rows show
        /// their new status; on failure it shows errorMsg and leaves the grid as is.
        /// </summary>
        private void InvalidateCoupon(List<string> couponIds)
        {
            CouponManager.InvalidateCoupon(couponIds, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    LoadDataForPagination();
                }
                else
                {
                    DialogService.ShowMessage(errorMsg, "提示");
                }
            });
        }

        /// <summary>
        /// Mirrors InvalidateCoupon but calls RecallCoupon: the page is reloaded only on success,
        /// and errorMsg is shown otherwise.
        /// </summary>
        private void RecallCoupon(List<string> couponIds)
        {
            CouponManager.RecallCoupon(couponIds, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    LoadDataForPagination();
                }
                else
                {
                    DialogService.ShowMessage(errorMsg, "提示");
                }
            });
        }
        #endregion

    }
}
