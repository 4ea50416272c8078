/*
 * Shows a paged grid of coupon usage statistics. OnInit creates an empty filter and loads the
 * coupon type choices, OnLoaded fetches the first page, and the query command reloads. Each load
 * sends FilterData and CurrentPagination to CouponManager.GetCouponsOverview and, on success,
 * wraps every returned item in a row that carries its running number across pages.
 * ExportFieldMapping fills the base export column list once and returns the list's name.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.ViewModel;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class CouponUseStatistViewModel : BaseDataGridViewModel<ShowCouponStatistModel>
    {
        private List<KeyValuePair<string, string>> _couponTypeList;
        private RelayCommand _newCouponCmd;
        private RelayCommand _queryCmd;
        private RelayCommand<ShowCouponStatistModel> _invalidateCoupon;
        /// <summary>
        /// Created in OnInit and passed with every overview request, so bound filter fields are
        /// read from this one instance.
        /// </summary>
        private ShowCouponFilterModel _filterData;
        private string _title = "";
        private string _couponType = "";
        public CouponUseStatistViewModel()
            : base()
        {
            if (IsInDesignMode)
            {
                return;
            }
        }

        /// <summary>
        /// Choice list filled from BaseManager.GetCommonDict with the couponType key; assigning it
        /// through Set notifies bound controls.
        /// </summary>
        public List<KeyValuePair<string, string>> CouponTypeList
        {
            get { return _couponTypeList; }
            set { Set(() => CouponTypeList, ref _couponTypeList, value); }
        }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public string CouponType
        {
            get { return _couponType; }
            set { Set(() => CouponType, ref _couponType, value); }
        }

        #region 筛选器

        public ShowCouponFilterModel FilterData
        {
            get { return _filterData; }
            set { Set(() => FilterData, ref _filterData, value); }
        }

        #endregion 筛选器

        #region 绑定命令

        public RelayCommand NewCouponCmd
        {
            get
            {
                return _newCouponCmd ?? (_newCouponCmd = new RelayCommand(() =>
                 {
                 }));
            }
        }

        public RelayCommand<ShowCouponStatistModel> InvalidateCouponCmd
        {
            get
            {
                return _invalidateCoupon ?? (_invalidateCoupon = new RelayCommand<ShowCouponStatistModel>((data) =>
                {
                }));
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                 {
                     // Reloads through the base class's RefreshShowList; the request itself is
                     // built in LoadDataForPagination below, which reads FilterData as it is at
                     // that moment.
                     RefreshShowList();
                 }));
            }
        }

        #endregion 绑定命令

        #region 构造方法
        protected override void OnInit()
        {
            base.OnInit();
            // Must be set before any load, because LoadDataForPagination hands FilterData straight
            // to the manager.
            FilterData = new ShowCouponFilterModel();
            CouponTypeList = BaseManager.GetCommonDict("couponType");
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Fetches the first page as soon as the view is loaded, using the default filter
            // created in OnInit.
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            CouponManager.GetCouponsOverview(FilterData, CurrentPagination, (isSucessed, message, data) =>
              {
                  if (isSucessed)
                  {
                      // The visible count and the total count both take the server's total, so
                      // both reflect all matching records, not just this page.
                      this.CurrentPagination.VisibleCount = this.CurrentPagination.TotalCount = data.totalCount;
                      this.CurrentPagination.TotalPage = data.totalPage;

                      ObservableCollection<ShowCouponStatistModel> showCouponStatistModels = new ObservableCollection<ShowCouponStatistModel>();
                      for (int i = 0; i < data.list.Length; i++)
                      {
                          ShowCouponStatistModel perData =new ShowCouponStatistModel(data.list[i]);
                          // Row numbers run across pages: with PageNumber 3, PageCount 20 and i 0,
                          // SortIndex is (3-1)*20+0+1 = 41.
                          perData.SortIndex = (CurrentPagination.PageNumber - 1) * CurrentPagination.PageCount + i + 1;
                          showCouponStatistModels.Add(perData);
                      }

                      // The list is replaced as a whole only on success; on failure the earlier
                      // rows stay and only the status and message change.
                      ShowList = showCouponStatistModels;
                  }
                  else
                  {
                      LoadingStatus = LoadingStatusType.Error;
                      DialogService.ShowMessage(message, "提示");
                  }
              });
        }

        private void InvalidateCoupon(ShowIssuingCouponModel data)
        {
            CouponManager.InvalidateCoupon(string.Empty, data.ShowData.giftCode,
                InvalidateSucess =>
                {
                    LoadDataForPagination();
                },
                (FailedMessage) =>
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(FailedMessage, "提示");
                });
        }
        #endregion

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only while the mapping is empty, so repeated exports don't append
            // duplicate headers; each pair is a Chinese header and a selector on the row.
            if (ExportMapping.Count == 0)
            {
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("序号", p => p.SortIndex));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("优惠券编码", p => p.ShowData.couponID));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("优惠券名称", p => p.ShowData.title));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("有效期", p => p.ShowData.effectiveDate));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("优惠券类型", p => p.ShowData.couponType));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("发放时间", p => p.ShowData.issueDate));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("支付方式", p => p.ShowData.payType));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("发送张数", p => p.ShowData.issueCount));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("使用张数", p => p.ShowData.usedCount));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("使用比例", p => p.ShowData.percentage));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCouponStatistModel, object>>("累计带来订单销售总额", p => p.ShowData.totalOrderAmount));
            }           
            // The fixed string returned here is the list's name for the export.
            return "优惠券使用统计列表";
        }
    }
}
