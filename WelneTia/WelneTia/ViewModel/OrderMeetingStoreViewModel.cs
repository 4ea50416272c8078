/*
 * Lists the stores taking part in the order-meeting activity currently selected on OrderMeeting,
 * one page at a time, by overriding the base class's row-fetch and export-column hooks. From a
 * store row, the user can load that store's products into ProductList or open its payment voucher
 * pop-up.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 订货会-门店订货：按活动分页列出门店，选中门店看其商品，查看门店的兑奖凭证
    /// </summary>
    public class OrderMeetingStoreViewModel : OrderMeetingActivityViewModel<Store990>
    {
        /// <summary>
        /// Replaced as a whole on each successful product fetch, so the grid gets a new collection
        /// instead of item-by-item changes.
        /// </summary>
        private ObservableCollection<Product990> _productList;
        private RelayCommand<ShowOrderMeetingRowModel<Store990>> _showProductCmd;
        private RelayCommand<ShowOrderMeetingRowModel<Store990>> _payVoucherCmd;

        /// <summary>
        /// 选中门店的商品
        /// </summary>
        public ObservableCollection<Product990> ProductList
        {
            get { return _productList; }
            set { Set(() => ProductList, ref _productList, value); }
        }

        public RelayCommand<ShowOrderMeetingRowModel<Store990>> ShowProductCmd
        {
            get
            {
                // Built on first read and then cached, so every later read returns the same
                // command instance.
                return _showProductCmd ?? (_showProductCmd = new RelayCommand<ShowOrderMeetingRowModel<Store990>>(store =>
                {
                    // The activity id is read with ?., so if no activity is selected the manager
                    // receives null. The store id is sent as a string.
                    OrderMeetingManager.GetProductFromStore(OrderMeeting.SelectedActivity?.activityId, store.Info.storeId.ToString(), (isSuc, msg, data) =>
                    {
                        if (isSuc)
                        {
                            // A null list from the server becomes an empty array, so the grid is
                            // emptied instead of keeping the previous store's products.
                            ProductList = new ObservableCollection<Product990>(data.list ?? new Product990[0]);
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// 兑奖凭证
        /// </summary>
        public RelayCommand<ShowOrderMeetingRowModel<Store990>> PayVoucherCmd
        {
            get
            {
                return _payVoucherCmd ?? (_payVoucherCmd = new RelayCommand<ShowOrderMeetingRowModel<Store990>>(store =>
                {
                    // The row's receiptStatus travels as Key alongside the full row info, and the
                    // dialog service is handed over for the pop-up page to use.
                    DialogService.ShowPopPage("PaymentVoucherPage", DialogType.OK, new DeliverModel { Info = store.Info, Key = store.Info.receiptStatus, DiaLogService = DialogService });
                }));
            }
        }

        protected override void GetRows(string activityId, Action<bool, string, R990OrderMeeting<Store990>> getData)
        {
            // Paging comes from CurrentPagination, and the base class's callback is passed through
            // unchanged to receive the result.
            OrderMeetingManager.GetStoreFromList(CurrentPagination, activityId, getData);
        }

        protected override string ExportFieldMapping()
        {
            // The base call runs first. Columns are added only while the mapping is still empty,
            // so repeated exports do not duplicate headers.
            base.ExportFieldMapping();
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Store990>, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Store990>, object>>("门店名称", p => p.Info.storeName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Store990>, object>>("已下单数量", p => p.Info.totalCount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Store990>, object>>("合计金额", p => p.Info.totalPrice));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Store990>, object>>("已清商品数", p => p.Info.closedProductNum));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderMeetingRowModel<Store990>, object>>("未清商品数", p => p.Info.unclearProductNum));
            }
            // Returned as the export's file name.
            return "订货会门店订货";
        }
    }
}
