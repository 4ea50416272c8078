/*
 * Product tab of the order meeting. It supplies its page of products per activity to the shared
 * activity base class, and on request loads the stores that ordered one product into StoreList.
 * GetRows passes the current pagination and activity id to OrderMeetingManager. ExportFieldMapping
 * defines the export columns once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 订货会-商品订货：按活动分页列出商品，选中商品看订了它的门店
    /// </summary>
    public class OrderMeetingProductViewModel : OrderMeetingActivityViewModel<Product990>
    {
        private ObservableCollection<Store990> _storeList;
        private RelayCommand<ShowOrderMeetingRowModel<Product990>> _showStoreCmd;

        /// <summary>
        /// 订了选中商品的门店
        /// </summary>
        public ObservableCollection<Store990> StoreList
        {
            get { return _storeList; }
            set { Set(() => StoreList, ref _storeList, value); }
        }

        public RelayCommand<ShowOrderMeetingRowModel<Product990>> ShowStoreCmd
        {
            get
            {
                return _showStoreCmd ?? (_showStoreCmd = new RelayCommand<ShowOrderMeetingRowModel<Product990>>(prod =>
                {
                    // The activity id comes from the current selection and is null when nothing is
                    // selected. StoreList is replaced only on success.
                    OrderMeetingManager.GetStoreFromProduct(OrderMeeting.SelectedActivity?.activityId, prod.Info.sku, (isSuc, msg, data) =>
                    {
                        if (isSuc)
                        {
                            // A null list gives an empty store list.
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

        protected override void GetRows(string activityId, Action<bool, string, R990OrderMeeting<Product990>> getData)
        {
            // The base class calls this with the selected activity's id and handles the callback,
            // so this override only chooses the manager call.
            OrderMeetingManager.GetProductFromList(CurrentPagination, activityId, getData);
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added once, while the mapping is empty. SortIndex is the per-page row
            // number the base class assigned when the page loaded.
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
