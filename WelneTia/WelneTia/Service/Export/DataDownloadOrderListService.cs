/*
 * Downloads filtered orders page by page, then hands all rows to the base export. Start computes
 * the page count, and Download chains itself through callbacks. Each successful page appends its
 * rows, updates progress and requests the next page. A failure shows the message and stops. The
 * query type chooses between the order query and the order child query. onComplated runs either
 * after the export or after a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;

namespace WelneTia.Service.Export
{
    /// <summary>
    /// 订单列表导出：按筛选条件逐页下载全部订单（Q911订单，Q913订单商品），取完后导出
    /// </summary>
    public class DataDownloadOrderListService<T> : WebDataExportService<T> where T : ShowOrderModel
    {
        /// <summary>
        /// 每页下载条数
        /// </summary>
        public const int PageSize = 100;

        private readonly List<KeyValuePair<string, Func<T, object>>> _mapping;
        private readonly ShowOrderFilterModel _filter;
        private readonly string _title;
        private readonly QueryType _queryType;

        public DataDownloadOrderListService(WindowDialogService dialogService, List<KeyValuePair<string, Func<T, object>>> mapping,
            ShowOrderFilterModel filter, string title, QueryType queryType) : base(dialogService)
        {
            _mapping = mapping;
            _filter = filter;
            _title = title;
            _queryType = queryType;
        }

        /// <summary>
        /// 下载totalCount条数据（页数为totalCount除以PageSize向上取整）后导出，结束时调用onComplated
        /// </summary>
        public void Start(int totalCount, Action onComplated)
        {
            // Rounds up: 250 rows gives (250 + 99) / 100 = 3 pages. 0 rows gives 0 pages, so
            // Download exports an empty list at once.
            Download(1, (totalCount + PageSize - 1) / PageSize, new List<T>(), onComplated);
        }

        private void Download(int pageNumber, int totalPage, List<T> result, Action onComplated)
        {
            // Once past the last page, the accumulated list is exported first and the caller is
            // notified after.
            if (pageNumber > totalPage)
            {
                OnComplated(result, _mapping, _title);
                onComplated?.Invoke();
                return;
            }
            Action<IEnumerable<T>> next = rows =>
            {
                result.AddRange(rows);
                // Progress counts completed pages: page 2 of 3 gives 200 / 3 = 66 percent.
                UpdateProgress(pageNumber * 100 / totalPage);
                Download(pageNumber + 1, totalPage, result, onComplated);
            };
            // On failure the pages gathered so far are not exported, but the caller is still
            // notified.
            Action<string> failed = message =>
            {
                DialogService.ShowMessage(message, "提示");
                onComplated?.Invoke();
            };
            var pagination = new PaginationParam { PageNumber = pageNumber, PageCount = PageSize };
            // Q911 reads orders; every other query type reads order children. Each row is wrapped
            // in a ShowOrderModel.
            if (_queryType == QueryType.Q911)
                OrderManager.GetOrdersForTypeNew(_filter, pagination, r => next(r.data.Select(o => (T)new ShowOrderModel(o))), failed);
            else
                OrderManager.GetOrderChilds(_filter, pagination, r => next(r.data.Select(o => (T)new ShowOrderModel(o))), failed);
        }
    }
}
