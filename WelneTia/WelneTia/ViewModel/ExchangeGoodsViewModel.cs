/*
 * Lists exchange orders page by page with filtering, single and batch confirmation, closing,
 * navigation to an edit or read-only page, and a full export. OnLoaded triggers
 * LoadDataForPagination, which asks OrderManager for the current page using FilterData and
 * CurrentPagination and rebuilds ShowList. It maps each row's status code to a pair from
 * FilterData.StatusList. CloseCmd and ConfirmCmd both ask the user first, send opType_Close or
 * opType_Confirm with the chosen ids to ModifyExchangeOrderStatus, and refresh the list on
 * success. GetExportAllList fetches the unpaged export rows and passes them to the export service
 * with the columns from GetExchangeGoodsDetailMapping.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using WelneTia.Service.Export;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 换货单
    /// </summary>
    public class ExchangeGoodsViewModel : BaseDataGridViewModel<ShowExchangeGoodsModel>
    {
        /// <summary>
        /// Operation codes passed as the first argument of ModifyExchangeOrderStatus: CloseCmd uses
        /// opType_Close and ConfirmCmd uses opType_Confirm.
        /// </summary>
        const string opType_Close = "0";
        const string opType_Confirm = "1";

        /// <summary>
        /// 构造函数
        /// </summary>
        public ExchangeGoodsViewModel()
        {
            // Created in the constructor so that LoadDataForPagination and the export can read
            // FilterData and its StatusList from their first call.
            FilterData = new ShowExchangeGoodsFilterModel();
        }

        /// <summary>
        /// 标题文本
        /// </summary>
        private string _pageTitle;

        /// <summary>
        /// 查询按钮命令
        /// </summary>
        private RelayCommand _queryCmd;

        /// <summary>
        /// 筛选器数据
        /// </summary>
        private ShowExchangeGoodsFilterModel _filterData;
        
        /// <summary>
        /// 关闭按钮命令
        /// </summary>
        private RelayCommand<object> _closeCmd;

        /// <summary>
        /// 编辑按钮命令
        /// </summary>
        private RelayCommand<object> _editCmd;

        /// <summary>
        /// 详情按钮命令
        /// </summary>
        private RelayCommand<object> _readCmd;

        /// <summary>
        /// 确认按钮命令
        /// </summary>
        private RelayCommand<object> _confirmCmd;

        /// <summary>
        /// 筛选器数据
        /// </summary>
        public ShowExchangeGoodsFilterModel FilterData
        {
            get { return _filterData; }
            set { Set(() => FilterData, ref _filterData, value); }
        }

        /// <summary>
        /// 标题文本
        /// </summary>
        public string PageTitle 
        {
            get { return _pageTitle; }
            set { Set(() => PageTitle, ref _pageTitle, value); }
        }

        /// <summary>
        /// 查询按钮命令
        /// </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                // Each command is created on its first get and then reused, so bindings receive
                // the same instance every time.
                return _queryCmd ?? (_queryCmd = new RelayCommand(
                    () =>
                    {
                        // Hands off to the base class refresh; the filter values the user edited
                        // are held in FilterData.
                        RefreshShowList();
                    }));
            }
        }

        /// <summary>
        /// 关闭按钮命令
        /// </summary>
        public RelayCommand<object> CloseCmd
        {
            get
            {
                return _closeCmd ?? (_closeCmd = new RelayCommand<object>(
                   (object obj) =>
                   {
                       // Parameters that are not ShowExchangeGoodsModel rows are ignored, so the
                       // command does nothing when bound without a row.
                       if (obj is ShowExchangeGoodsModel)
                       {
                           ShowExchangeGoodsModel exchangeOrder = (ShowExchangeGoodsModel)obj;
                           // The continuation runs after the user answers; only a true result goes
                           // on to the close request, and any other answer leaves the order as it
                           // is.
                           DialogService.ShowMessageOkCancel("是否关闭此换货单？","提示","确认","取消")
                           .ContinueWith(yesNo=>
                               {
                                   //结果返回后的处理逻辑
                                   if(yesNo.Result){
                                       //如果选的是是
                                         List<string> idList = new List<string>();
                                        // Closing always sends a one-element id list holding this
                                        // row's Exchange.id.
                                        idList.Add(exchangeOrder.Exchange.id);
                                       OrderManager.ModifyExchangeOrderStatus(opType_Close, idList,
                                       (isSuc, errorMsg, result) =>
                                       {
                                           if (isSuc)
                                           {
                                               DialogService.ShowMessage("换货单关闭成功", "提示");
                                               // Reloads the list so the closed order shows up with
                                               // its new status.
                                               RefreshShowList();
                                           }
                                           else
                                           {
                                               DialogService.ShowMessage(errorMsg, "提示");
                                           }
                                       });
                                   }
                               });
                       }
                    }));
            }
        }

        /// <summary>
        /// 编辑按钮命令
        /// </summary>
        public RelayCommand<object> EditCmd
        {
            get
            {
                return _editCmd ?? (_editCmd = new RelayCommand<object>(
                    (object obj) => 
                    {
                        if (obj is ShowExchangeGoodsModel)
                        {
                            //1代表可编辑
                            string isEdit = "1";
                            ShowExchangeGoodsModel item = (ShowExchangeGoodsModel)obj;
                            DeliverModel deliverNew = new DeliverModel();
                            deliverNew.Info = item;
                            deliverNew.Key = isEdit;
                            PageNaviCacheService naviService = ViewModelLocator.Common.HomeInnerPageService;
                            // The row is wrapped twice. The inner DeliverModel holds the row and
                            // the mode Key, and the outer one passed to Navigate holds that inner
                            // model plus the dialog service, so the row sits at Info.Info of the
                            // navigation argument.
                            naviService.Navigate("ExchangeGoodsEditPage", new DeliverModel() { Info = deliverNew, DiaLogService = DialogService });
                        }
                    }));
            }
        }

        /// <summary>
        /// 详情按钮命令
        /// </summary>
        public RelayCommand<object> ReadCmd
        {
            get
            {
                return _readCmd ?? (_readCmd = new RelayCommand<object>(
                    (object obj) =>
                    {
                        //0代表只读
                        string isEdit = "0";
                        // The parameter must be a ShowExchangeGoodsModel or null, because the
                        // direct cast throws for any other type.
                        ShowExchangeGoodsModel item = (ShowExchangeGoodsModel)obj;
                        DeliverModel deliverNew = new DeliverModel();
                        deliverNew.Info = item;
                        deliverNew.Key = isEdit;
                        PageNaviCacheService naviService = ViewModelLocator.Common.HomeInnerPageService;
                        naviService.Navigate("ExchangeGoodsEditPage", new DeliverModel() { Info = deliverNew, DiaLogService = DialogService });
                    }));
            }
        }

        /// <summary>
        /// 确认按钮命令
        /// </summary>
        public RelayCommand<object> ConfirmCmd
        {
            get
            {
                return _confirmCmd ?? (_confirmCmd = new RelayCommand<object>(
                    (object obj) =>
                    {
                        ShowExchangeGoodsModel item = (ShowExchangeGoodsModel)obj;
                        List<string> idList = new List<string>();
                        // Checked rows are captured before the dialog opens, so the rows unchecked
                        // later are the ones that were checked at click time.
                        List<ShowExchangeGoodsModel> selectedItems = ShowList.Where(m => m.IsSelected).ToList();

                        //fromDataGrid
                        if (item == null)
                        {
                            // A null parameter means the grid-level button, so the ids come from
                            // the checked rows; for example, rows A and B checked give [A, B].
                            // With none checked, a hint is shown and no request is made.
                            if (selectedItems.Count() == 0)
                            {
                                DialogService.ShowMessage("请先勾选要确认的换货单。", "提示");
                                return;
                            }

                            selectedItems.ForEach(m =>
                            {
                                idList.Add(m.Exchange.id);
                            });
                        }
                        else //fromDataCell
                        {
                            // A non-null row sends only its own id and ignores the check boxes.
                            idList.Add(item.Exchange.id);
                        }

                        DialogService.ShowMessageOkCancel("是否确认此换货单？","提示","确认","取消")
                           .ContinueWith(yesNo =>
                           {
                               
                               // Every captured row is unchecked whichever button was chosen, in
                               // the single-row path as well.
                               selectedItems.ForEach(m =>
                               {
                                   m.IsSelected = false;
                               });
                               
                               //结果返回后的处理逻辑
                               if (yesNo.Result)
                               {
                                   //如果选的是是
                                   
                                   OrderManager.ModifyExchangeOrderStatus(opType_Confirm, idList,
                                   (isSuc, errorMsg, result) =>
                                   {
                                       if (isSuc)
                                       {
                                           DialogService.ShowMessage("换货单确认成功", "提示");
                                           // Reloads the list after a successful confirm so the
                                           // rows show their new statuses.
                                           RefreshShowList();
                                       }
                                       else
                                       {
                                           DialogService.ShowMessage(errorMsg, "提示");
                                       }
                                   });
                               }
                           });
                        
                    }));
            }
        }

        /// <summary>
        /// 首次加载数据
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
        }

        /// <summary>
        /// 首次加载视图
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The first data load runs here, once the view has loaded, and not in OnInit.
            LoadDataForPagination();
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            
            // The request uses the current filter and page, and the callback below either replaces
            // ShowList or empties it and marks the load as failed.
            OrderManager.GetExchangeGoodsList(FilterData,
                CurrentPagination, (R_Rest_InfoResult<R_List<List7905>> result) =>
                {
                    //初始化显示数据
                    if (result?.Ok == true)
                    {
                        // This point is reached only when result?.Ok is true, which rules out a
                        // null result; a missing data.data falls to the else branch, which shows
                        // result.subMessage.
                        if (result.data?.data != null)
                        {
                            // The paging totals come from the server response, so
                            // CurrentPagination describes the whole filtered set and not just this
                            // page.
                            CurrentPagination.TotalCount = result.data.totalRows;
                            CurrentPagination.TotalPage = result.data.totalPages;
                            // Rows are built in a new collection and assigned once, so ShowList is
                            // replaced and not edited row by row.
                            ObservableCollection<ShowExchangeGoodsModel> tmpModelsList = new ObservableCollection<ShowExchangeGoodsModel>();
                            int totalCount = result.data.data.Length;
                            for (int i = 0; i < totalCount; i++)
                            {
                                List7905 item = result.data.data[i];
                                // Maps the status code to its display pair; an unknown code yields
                                // the default pair, whose Key and Value are both null.
                                KeyValuePair<string, string> status = FilterData.StatusList.FirstOrDefault(p => p.Key == item.status);
                                // i + 1 numbers rows from 1 within the returned page, so a page of
                                // three rows gets 1, 2, 3 whatever the page number.
                                tmpModelsList.Add(new ShowExchangeGoodsModel(item, i + 1, status));
                            }
                            ShowList = tmpModelsList;
                        }
                        else
                        {
                            ShowList.Clear();
                            LoadingStatus = LoadingStatusType.Error;
                            DialogService.ShowMessage(result == null ? "数据请求异常" : result.subMessage, "提示");
                        }
                    }
                    else
                    {
                        // Covers a null result or an Ok that is not true: the grid is emptied and
                        // the status set to Error before the message, which is the fixed text when
                        // result is null.
                        ShowList.Clear();
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(result == null ? "数据请求异常" : result.subMessage, "提示");
                    }
                });
        }

        /// <summary>
        /// 加载完整导出数据
        /// </summary>
        /// <param name="result"></param>
        /// <param name="service"></param>
        /// <param name="pagination"></param>
        protected override void GetExportAllList(List<ShowExchangeGoodsModel> result,WebDataExportService<ShowExchangeGoodsModel> service, PaginationParam pagination)
        {
            // A null list argument is replaced by a new local list, and that list is the one
            // filled below and passed to OnComplated.
            result = result ?? new List<ShowExchangeGoodsModel>();

            OrderManager.GetExchangeGoodsExportList(FilterData,
                (isSuc, errorMsg, exportResult) =>
                {
                    if (isSuc)
                    {
                        // Here the second constructor argument runs from 1 to n over the whole
                        // unpaged list; for example, 250 export rows get 1 through 250.
                        int totalCount = exportResult.list.Length;
                        for (int i = 0; i < totalCount; i++)
                        {
                            List7906 item = exportResult.list[i];
                            KeyValuePair<string, string> status = FilterData.StatusList.FirstOrDefault(p => p.Key == item.status);
                            result.Add(new ShowExchangeGoodsModel(item, i + 1, status));
                        }
                        // Progress goes straight to 100 because the whole list arrives in one
                        // response; OnComplated then receives the rows, the column mapping and the
                        // title text.
                        service.UpdateProgress(100);
                        service.OnComplated(result, GetExchangeGoodsDetailMapping(), "全部换货单明细");
                    }
                    else
                    {
                        // On failure the export service is not told to complete; the page status
                        // turns to Error and the message from the callback is shown.
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(errorMsg, "提示");
                    }
                });
        }

        /// <summary>
        /// 换货单导出字段（一单一行）
        /// </summary>
        /// <returns></returns>
        private List<KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>> GetExchangeGoodsDetailMapping()
        {
            // Each pair is a column header and a selector, and the list order is the column order,
            // with one row per exchange. Every column except 序号 and 状态 reads from ExchangeExport.
            return new List<KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>> {
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("序号", (p) => p.SortIndex),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("提交日期", (p) => p.ExchangeExport.created),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("状态", (p) => p.Status.Value),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("换货编码", (p) => p.ExchangeExport.code),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("门店名称", (p) => p.ExchangeExport.storeName),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("门店手机号", (p) => p.ExchangeExport.storeMobile),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("品牌名称", (p) => p.ExchangeExport.brandName),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("商品名称", (p) => p.ExchangeExport.productName),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("换货数量", (p) => p.ExchangeExport.count),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("商品单价", (p) => p.ExchangeExport.productPrice),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("商品总额", (p) => p.ExchangeExport.sumPrice),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("提交人", (p) => p.ExchangeExport.createdName),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("提交人账号", (p) => p.ExchangeExport.createdAc),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("最后编辑人", (p) => p.ExchangeExport.updatedName),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("编辑时间", (p) => p.ExchangeExport.updated),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("确认人", (p) => p.ExchangeExport.confirmedName),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("确认时间", (p) => p.ExchangeExport.confirmed),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("关闭人", (p) => p.ExchangeExport.closedName),
                new KeyValuePair<string, Func<ShowExchangeGoodsModel, object>>("关闭时间", (p) => p.ExchangeExport.closed)
            };
        }

        /// <summary>
        /// 获取导出文件名
        /// </summary>
        /// <returns></returns>
        protected override string ExportFieldMapping()
        {
            // The base result is discarded, and the name returned is the fixed text below.
            base.ExportFieldMapping();
            return "惠下单支付对账单";
        }
    }
}
