/*
 * Lists every product with a hot-sale flag and lets the user add selected products to the hot-sale
 * set or remove them from it. A load fetches the full product list first, then the hot-sale
 * product ids, and flags each row by whether its id is among them. Filtering afterwards only
 * toggles row visibility in memory, driven by the name/code text and the hot-sale-only switch. The
 * add and remove commands send only the selected rows whose flag differs from the action, and a
 * successful submission reloads the list through RefreshShowList.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel.Pages
{
    /// <summary>
    /// 热销商品：全部商品中标出热销的，选中的加入或移出热销
    /// </summary>
    public class HotSaleViewModel : BaseDataGridViewModel<ShowProdModel>
    {
        private string _queryNameOrCode = string.Empty;
        private bool _isOnlyHotSale;
        private RelayCommand _queryCmd;
        private RelayCommand _addHotSaleCmd;
        private RelayCommand _deleteHotSaleCmd;

        /// <summary>
        /// 名称、条码或SKU，在已取得的列表里筛选
        /// </summary>
        public string QueryNameOrCode
        {
            get { return _queryNameOrCode; }
            set
            {
                Set(() => QueryNameOrCode, ref _queryNameOrCode, value);
                // The filter is applied at once without a server call; before the first load
                // ShowList is null and QueryByCondition returns early.
                QueryByCondition();
            }
        }

        /// <summary>
        /// 只看热销商品
        /// </summary>
        public bool IsOnlyHotSale
        {
            get { return _isOnlyHotSale; }
            set
            {
                Set(() => IsOnlyHotSale, ref _isOnlyHotSale, value);
                QueryByCondition();
            }
        }

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        public RelayCommand AddHotSaleCmd
        {
            get
            {
                return _addHotSaleCmd ?? (_addHotSaleCmd = new RelayCommand(() =>
                {
                    // Rows that are already hot are dropped, so selecting three rows where one is
                    // hot sends two; if every selected row is hot, the prompt shows and nothing is
                    // sent.
                    var prods = GetSelectedList(true, true).Where(p => !p.IsHotSale).ToList();
                    if (prods.Count == 0)
                    {
                        DialogService.ShowMessage("请选择不在热销中的商品", "提示");
                        return;
                    }
                    // OnSubmitted reloads the list on success and shows the server message on
                    // failure.
                    ProdManager.SubmitProdHotSale(prods, OnSubmitted);
                }));
            }
        }

        public RelayCommand DeleteHotSaleCmd
        {
            get
            {
                return _deleteHotSaleCmd ?? (_deleteHotSaleCmd = new RelayCommand(() =>
                {
                    // Mirror of the add command: only selected rows that are currently hot are
                    // sent for removal.
                    var prods = GetSelectedList(true, true).Where(p => p.IsHotSale).ToList();
                    if (prods.Count == 0)
                    {
                        DialogService.ShowMessage("请选择热销商品", "提示");
                        return;
                    }
                    ProdManager.DeleteProdHotSale(prods, OnSubmitted);
                }));
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        /// <summary>
        /// 先取全部商品，再取热销商品的ID
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The hot-sale id request runs only after the full list succeeds; either failure sets
            // the Error status, but only the second one shows a message.
            ProdManager.GetFullProdList((ok, prods) =>
            {
                if (!ok)
                {
                    LoadingStatus = LoadingStatusType.Error;
                    return;
                }
                ProdManager.GetHotSaleProdList((isSuc, msg, ids) =>
                {
                    if (!isSuc)
                    {
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(msg, "提示");
                        return;
                    }
                    // SortIndex numbers rows from 1 in server order, so three products get 1, 2
                    // and 3; a null id list leaves every row not hot.
                    int sortIndex = 0;
                    ShowList = (prods ?? new List<Model.Contract.Prod931>()).Select(p => new ShowProdModel(p, true)
                    {
                        SortIndex = ++sortIndex,
                        IsHotSale = ids?.Contains(p.prodId) ?? false
                    }).ToObservableCollection();
                    // TotalCount counts all rows, while QueryByCondition sets VisibleCount
                    // separately.
                    CurrentPagination.TotalCount = ShowList.Count;
                    // Reapplies the current text and switch, so a reload keeps the user's filter.
                    QueryByCondition();
                });
            });
        }

        /// <summary>
        /// Shared callback for the add and remove submissions.
        /// </summary>
        private void OnSubmitted(bool result, string msg)
        {
            if (result)
            {
                RefreshShowList();
            }
            else
            {
                DialogService.ShowMessage(msg, "提示");
            }
        }

        private void QueryByCondition()
        {
            if (ShowList == null)
            {
                return;
            }
            foreach (var p in ShowList)
            {
                // A row shows only when it passes both tests: the switch is off or the row is hot,
                // and the text is empty or found in the name, barcode or SKU. For example, text
                // "AB" with the switch on shows only hot rows whose name, barcode or SKU contains
                // "AB".
                p.Visible = (!IsOnlyHotSale || p.IsHotSale)
                    && (string.IsNullOrEmpty(QueryNameOrCode)
                        || (p.Info.prodNameZh?.Contains(QueryNameOrCode) ?? false)
                        || (p.Info.prodBarCode?.Contains(QueryNameOrCode) ?? false)
                        || (p.Info.prodSku?.Contains(QueryNameOrCode) ?? false));
            }
            // Counted after every row is updated, so the count matches the rows now visible.
            CurrentPagination.VisibleCount = ShowList.Count(p => p.Visible);
        }
    }
}
