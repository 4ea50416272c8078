using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
    /// 订货会-商品订货：按活动分页列出商品，选中商品看订了它的门店
    /// </summary>
    public class OrderMeetingProductViewModel : BaseDataGridViewModel<ShowOrderMeetingRowModel<Product990>>
    {
        private ObservableCollection<Store990> _storeList;
        private RelayCommand _queryCmd;
        private RelayCommand<ShowOrderMeetingRowModel<Product990>> _showStoreCmd;

        public OrderMeetingProductViewModel()
        {
            OrderMeeting = new OrderMeetingListViewModel { OnSelectedActivityChanged = a => RefreshShowList() };
        }

        /// <summary>
        /// 活动
        /// </summary>
        public OrderMeetingListViewModel OrderMeeting { get; private set; }

        /// <summary>
        /// 订了选中商品的门店
        /// </summary>
        public ObservableCollection<Store990> StoreList
        {
            get { return _storeList; }
            set { Set(() => StoreList, ref _storeList, value); }
        }

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        public RelayCommand<ShowOrderMeetingRowModel<Product990>> ShowStoreCmd
        {
            get
            {
                return _showStoreCmd ?? (_showStoreCmd = new RelayCommand<ShowOrderMeetingRowModel<Product990>>(prod =>
                {
                    OrderMeetingManager.GetStoreFromProduct(OrderMeeting.SelectedActivity?.activityId, prod.Info.sku, (isSuc, msg, data) =>
                    {
                        if (isSuc)
                        {
                            StoreList = new ObservableCollection<Store990>(data.list ?? new Store990[0]);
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
            OrderMeeting.InitializedCmd.Execute(DeliverContext);
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            OrderMeeting.LoadedCmd.Execute(null);
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            if (OrderMeeting.SelectedActivity == null)
            {
                LoadingStatus = LoadingStatusType.LoadedAndNoOne;
                return;
            }
            OrderMeetingManager.GetProductFromList(CurrentPagination, OrderMeeting.SelectedActivity.activityId, (isSuc, msg, data) =>
            {
                if (isSuc)
                {
                    CurrentPagination.TotalCount = data.totalCount;
                    CurrentPagination.TotalPage = data.totalPage;
                    int sortIndex = 0;
                    ShowList = (data.list ?? new Product990[0]).Select(p => new ShowOrderMeetingRowModel<Product990>(p, ++sortIndex)).ToObservableCollection();
                }
                else
                {
                    ShowList?.Clear();
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Product990>, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Product990>, object>>("商品名称", p => p.Info.prodName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Product990>, object>>("SKU", p => p.Info.sku));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Product990>, object>>("已下单数量", p => p.Info.totalCount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Product990>, object>>("已清商品数", p => p.Info.closedProductNum));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Product990>, object>>("未清商品数", p => p.Info.unclearProductNum));
            }
            return "订货会商品订货";
        }
    }
}
