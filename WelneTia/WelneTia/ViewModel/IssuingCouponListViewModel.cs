/*
 * Lists coupons that have already been issued, filtered by a ShowCouponFilterModel that is sent
 * together with the pagination state to CouponManager.QueryIssuingCoupon. OnInit reads an issue
 * type from DeliverContext.Info; that number sets FilterData.IssueType, the export file name and
 * the contact columns included in an export. The recall command collects the gift codes of the
 * selected unused rows, asks for confirmation, calls RecallCouponBySendId and reloads the page on
 * success. Loading and recall both report failure through a single callback with a success flag.
 */
using GalaSoft.MvvmLight.Command;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Diaglog;
using QuavoTor.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Pagination;

namespace WelneTia.ViewModel
{
    public class IssuingCouponListViewModel : BaseDataGridViewModel<ShowIssuingCouponModel>
    {
        #region 数据源定义

        private List<KeyValuePair<string, string>> _couponTypeList;
        /// <summary>
        /// Backing field for the use-status dictionary loaded in OnInit under "couponUseStatus".
        /// </summary>
        private List<KeyValuePair<string, string>> _couponStatusList;

        #endregion

        #region 绑定属性定义

        public List<KeyValuePair<string, string>> CouponTypeList
        {
            get { return _couponTypeList; }
            set { Set(() => CouponTypeList, ref _couponTypeList, value); }
        }

        public List<KeyValuePair<string, string>> CouponStatusList
        {
            get { return _couponStatusList; }
            set { Set(() => CouponStatusList, ref _couponStatusList, value); }
        }

        private ShowCouponFilterModel _filterData;

        public ShowCouponFilterModel FilterData
        {
            get { return _filterData; }
            set { Set(() => FilterData, ref _filterData, value); }
        }

        #endregion

        #region 命令(事件)定义

        public RelayCommand NewCouponCmd
        {
            get
            {
                return _newCouponCmd ?? (_newCouponCmd = new RelayCommand(() =>
                    {

                    }));
            }
        }

        public RelayCommand<ShowIssuingCouponModel> InvalidateCouponCmd
        {
            get
            {
                return _invalidateCoupon ?? (_invalidateCoupon = new RelayCommand<ShowIssuingCouponModel>(
                   (data) =>
                   {
                       // The command parameter is not read; the rows come from each row's
                       // IsSelected flag. Any selected row that is already used blocks the whole
                       // recall with a message.
                       if (!ShowList.Any(c => c.IsSelected && !c.IsUnused))
                       {
                           // Only selected unused rows contribute their giftCode; these codes are
                           // the ids sent to the recall call.
                           var sendIds = ShowList?.Where(c => c.IsSelected && c.IsUnused).Select(c => c.ShowData.giftCode).ToList();
                           // When nothing is selected the list is empty and the command ends
                           // without any message.
                           if (sendIds != null && sendIds.Count > 0)
                           {
                               DialogService.ShowMessageOkCancel("确认把该优惠券撤回？", "提示", "确认", "取消").ContinueWith(result =>
                                   {
                                       if (result.Result)
                                       {
                                           RecallCoupon(sendIds);
                                       }
                                   });
                           }
                       }
                       else
                       {
                           DialogService.ShowMessage("仅支持撤回未使用的优惠券", "提示");
                       }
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

        #endregion

        #region 构造函数

        public IssuingCouponListViewModel()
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
        /// The initializer value stays in place when the issue type is outside 0 to 2.
        /// </summary>
        string _excelFilename = "门店发放优惠券列表";
        RelayCommand _newCouponCmd = null;
        RelayCommand _queryCmd = null;
        RelayCommand<ShowIssuingCouponModel> _invalidateCoupon = null;

        protected override void OnInit()
        {
            base.OnInit();

            FilterData = new ShowCouponFilterModel();
            // The type list comes from GetLocalCommonDict, while the status list below comes from
            // GetCommonDict.
            CouponTypeList = BaseManager.GetLocalCommonDict("couponType");
            CouponStatusList = BaseManager.GetCommonDict("couponUseStatus");
            // type stays 0 when Info is null or does not parse as an integer, so the default
            // filter and file name are those of case 0.
            int type = 0;
            if (DeliverContext?.Info != null && int.TryParse(DeliverContext.Info.ToString(), out type))
            {
                // Any parsed integer is stored, even one outside 0 to 2. For example, Info "5"
                // gives IssueType 5 but keeps the initializer file name, and the export then has
                // no contact columns.
                FilterData.IssueType = type;
            }
            switch (type)
            {
                case 0:
                    _excelFilename = "门店发放优惠券列表";
                    break;
                case 1:
                    _excelFilename = "业代发放优惠券列表";
                    break;
                case 2:
                    _excelFilename = "二分商发放优惠券列表";
                    break;
            }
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

            // The filter object and the pagination object are passed whole, so their current
            // values at call time decide which page is fetched.
            CouponManager.QueryIssuingCoupon(FilterData, CurrentPagination, (isSucessed, message, data) =>
            {
                if (isSucessed)
                {
                    CurrentPagination.VisibleCount = CurrentPagination.TotalCount = data.totalCount;
                    CurrentPagination.TotalPage = data.totalPage;
                    var listTemp = new ObservableCollection<ShowIssuingCouponModel>();
                    for (var i = 0; i < data.list.Length; i++)
                    {
                        var model = new ShowIssuingCouponModel(data.list[i]);
                        // Numbering continues across pages, with PageCount used as rows per page.
                        // For example, page 3 at 20 per page gives ((3-1)*20)+0+1 = 41 for the
                        // first row.
                        model.SortIndex = ((CurrentPagination.PageNumber - 1) * CurrentPagination.PageCount) + i + 1;
                        listTemp.Add(model);
                    }
                    ShowList = listTemp;
                }
                else
                {
                    // On failure the previous rows stay in ShowList; only the error status and the
                    // message change.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(message, "提示");
                }
            });

        }

        private void RecallCoupon(List<string> sendIds)
        {
            // A true first argument means the recall worked and the current page is reloaded.
            // Otherwise msg is shown and the list is left unchanged.
            CouponManager.RecallCouponBySendId(sendIds, (ex, msg, data) =>
                {
                    if (ex)
                    {
                        LoadDataForPagination();
                    }
                    else
                    {
                        DialogService.ShowMessage(msg, "提示");
                    }
                });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The mapping is built only while it is empty, so the columns are fixed the first time
            // an export runs. The order of the Add calls gives the column order.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("优惠券名称", p => p.ShowData.couponTitle));
                // The type, status and source columns export the display value of each row's pair,
                // not its key.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("优惠券类型", p => p.CouponType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("优惠券满赠加价", p => p.ShowData.addPrice));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("优惠券状态", p => p.CouponStatus.Value));

                // All three branches reuse mobile and storeName under different headers; only type
                // 1 adds busAccessCode.
                if (FilterData.IssueType == 0)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("客户手机号码", p => p.ShowData.mobile));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("门店名称", p => p.ShowData.storeName));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("门店地址", p => p.ShowData.address));
                }
                else if (FilterData.IssueType == 1)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("业代手机号码", p => p.ShowData.mobile));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("业代名称", p => p.ShowData.storeName));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("业代邀请码", p => p.ShowData.busAccessCode));
                }
                else if (FilterData.IssueType == 2)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("二分商手机号码", p => p.ShowData.mobile));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("二分商名称", p => p.ShowData.storeName));
                }

                ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("发送时间", p => p.ShowData.created));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("使用时间", p => p.ShowData.couponUseTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowIssuingCouponModel, object>>("来源", p => p.CouponResourceType.Value));
            }
            // Returns the file name chosen in OnInit for the current issue type.
            return _excelFilename;
        }
    }
}
