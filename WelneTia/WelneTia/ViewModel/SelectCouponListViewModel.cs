/*
 * Backs a paged picker of coupon templates. OnInit loads the type, apply-rule and status
 * dictionaries and defaults CouponType to key "0"; OnLoaded then fetches the first page. Each load
 * forces FilterData's status to the "有效" entry, calls CouponManager.GetCoupons and replaces
 * ShowList. When the page was opened with a DeliverPostBackModel, each load also writes ShowList
 * into its BackInfo so the caller can read the rows back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class SelectCouponListViewModel : BaseDataGridViewModel<ShowCouponRefactorModel>
    {
        #region Ctor
        public SelectCouponListViewModel()
        {
            if (IsInDesignMode)
            {
                return;
            }
        }
        #endregion

        #region Property
        private List<KeyValuePair<string, string>> _couponTypeList;
        public List<KeyValuePair<string, string>> CouponTypeList
        {
            get { return _couponTypeList; }
            set { Set(() => CouponTypeList, ref _couponTypeList, value); }
        }
        private List<KeyValuePair<string, string>> _applyRuleTypeList;
        public List<KeyValuePair<string, string>> ApplyRuleTypeList
        {
            get { return _applyRuleTypeList; }
            set { Set(() => ApplyRuleTypeList, ref _applyRuleTypeList, value); }
        }
        private List<KeyValuePair<string, string>> _couponStatusList;
        public List<KeyValuePair<string, string>> CouponStatusList
        {
            get { return _couponStatusList; }
            set { Set(() => CouponStatusList, ref _couponStatusList, value); }
        }

        /// <summary>
        /// Set in OnInit and by binding. LoadDataForPagination passes FilterData, not this value or
        /// CouponName, to GetCoupons.
        /// </summary>
        private KeyValuePair<string, string> _couponType;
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

        /// <summary>
        /// Created at construction, unlike the list view model, so FilterData exists before OnInit.
        /// Its status is overwritten on every load.
        /// </summary>
        private ShowCouponFilterModel _filterData = new ShowCouponFilterModel();
        public ShowCouponFilterModel FilterData
        {
            get => _filterData;
            set => Set(() => FilterData, ref _filterData, value);
        }
        #endregion

        #region Cmd
        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd => _queryCmd ??
                                        (_queryCmd = new RelayCommand(() =>
                                        {
                                            RefreshShowList();
                                        }));

        #endregion

        #region Method
        protected override void OnInit()
        {
            base.OnInit();
            CouponTypeList = BaseManager.GetLocalCommonDict("couponType");
            ApplyRuleTypeList = BaseManager.GetLocalCommonDict("applyRuleTypeType");
            CouponStatusList = BaseManager.GetLocalCommonDict("couponValidity");
            // If no entry has key "0", this becomes default(KeyValuePair), whose key and value are
            // null.
            CouponType = CouponTypeList.FirstOrDefault(p => p.Key == "0");
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            var page = CurrentPagination;
            // Reset on every load, so whatever status the view set, the query always uses the "有效"
            // entry, or a null pair if that entry is missing.
            FilterData.CouponStatus =
                CouponStatusList.FirstOrDefault(s => s.Value == "有效");
            CouponManager.GetCoupons(page, FilterData, (isSuc, errorMsg, result) =>
            {
                var showList = new ObservableCollection<ShowCouponRefactorModel>();
                if (isSuc)
                {
                    CurrentPagination.TotalCount = result.totalRows;
                    CurrentPagination.TotalPage = result.totalPages;
                    // A null data array makes the condition false at once, leaving the list empty.
                    // Row numbers start at 1 on each page.
                    for (int i = 0; i < result.data?.Length; i++)
                    {
                        var item = new ShowCouponRefactorModel(result.data[i], i + 1);
                        showList.Add(item);
                    }
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
                        .ShowMessage(errorMsg, "提示");
                }
                // Assigned after both success and failure, so a failed load clears the grid
                // instead of keeping old rows.
                ShowList = showList;
                // Each load overwrites BackInfo with the current list, so the caller reads the
                // most recently loaded page.
                if (DeliverContext is DeliverPostBackModel)
                {
                    (DeliverContext as DeliverPostBackModel).BackInfo = ShowList;
                }
            });
        }
        #endregion
    }
}
