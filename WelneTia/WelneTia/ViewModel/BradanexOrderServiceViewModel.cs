/*
 * A view model for the order-service fee details of a single bill. OnInit defaults the service
 * category to the entry keyed "0" and takes the serial number from the navigation payload. Each
 * load then calls CheckSheetManager.GetOrderServiceCheckSheet with the serial number, store name,
 * order ID, brand name, category key and pagination. Success fills the totals and numbered rows
 * and logs the page's receivable sum. Failure sets the Error status and shows the message. GoBack
 * returns through HomeInnerPageService, and the export mapping is built once per instance.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.ViewModel;
using QuavoTor.Global.Extension;

namespace WelneTia.ViewModel
{
    public class BradanexOrderServiceViewModel : BaseDataGridViewModel<ShowOrderServiceModel>
    {
        #region 字段

        private string _pageTitle;

        private RelayCommand _queryCmd;

        private RelayCommand _goBack;

        private string _queryContent;

        private ShowOrderServiceModel _orderServiceModel;

        /// <summary>
        /// The text filters start as empty strings rather than null, so unset filters are sent as
        /// empty strings on the first query.
        /// </summary>
        private string _brandName = "";

        private string _orderId = "";

        private string _storeName = "";

        private List<KeyValuePair<string, string>> _waterTypeList;
        /// <summary>
        /// KeyValuePair is a struct, so this holds a pair with a null Key until OnInit sets it. If
        /// the dictionary has no entry keyed "0", it keeps that default pair and a null key is sent
        /// to the query.
        /// </summary>
        private KeyValuePair<string, string> _waterType;

        private string _serialNumber = "";

        #endregion

        #region 构造

        public BradanexOrderServiceViewModel()
        {
            // The title is fixed at construction and does not depend on the payload.
            PageTitle = "订单服务费账单明细";
        }

        #endregion

        #region 属性

        public ShowOrderServiceModel BillsFilterModel
        {
            get { return _orderServiceModel; }
            set { Set(() => BillsFilterModel, ref _orderServiceModel, value); }
        }

        /// <summary>
        /// 流水号
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { Set(() => SerialNumber, ref _serialNumber, value); }
        }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName
        {
            get { return _storeName; }
            set { Set(() => StoreName, ref _storeName, value); }
        }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName
        {
            get { return _brandName; }
            set { Set(() => BrandName, ref _brandName, value); }
        }

        /// <summary>
        /// 订单编码
        /// </summary>
        public string OrderId
        {
            get { return _orderId; }
            set { Set(() => OrderId, ref _orderId, value); }
        }

        /// <summary>
        /// 服务分类
        /// </summary>
        public KeyValuePair<string, string> WaterType
        {
            get { return _waterType; }
            set { Set(() => WaterType, ref _waterType, value); }
        }

        /// <summary>
        /// 服务分类列表
        /// </summary>
        public List<KeyValuePair<string, string>> WaterTypeList
        {
            get
            {
                if (_waterTypeList == null)
                {
                    // Loaded lazily like the status lists in the bills view, but there is no
                    // setter, so the first fetched list is kept for the instance's lifetime.
                    _waterTypeList = BaseManager.GetCommonDict(CommonDict.WaterType.ToString().FirstLower());
                }
                return _waterTypeList;
            }
        }

        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                Set(() => PageTitle, ref _pageTitle, value);
            }
        }

        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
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

        public string QueryContent
        {
            get { return _queryContent; }
            set { Set(() => QueryContent, ref _queryContent, value); }
        }

        #endregion

        #region 方法

        protected override void OnInit()
        {
            base.OnInit();

            // Selects the category whose Key is "0" as the starting choice. FirstOrDefault returns
            // a default pair when there is no such entry or the list is empty.
            Set(() => WaterType, ref _waterType, WaterTypeList.FirstOrDefault(p=>p.Key == "0"));

            // Two payload shapes are accepted. A ShowBillsModel supplies its SerialNumber, and a
            // ShowBillsOtherModel supplies ShowData.relateId. Any other Info leaves SerialNumber
            // as the empty string.
            if (DeliverContext.Info is ShowBillsModel)
            {
                var model = (ShowBillsModel)DeliverContext.Info;

                Set(() => SerialNumber, ref _serialNumber, model.SerialNumber);
            }
            else if (DeliverContext.Info is ShowBillsOtherModel)
            {
                var model = (ShowBillsOtherModel)DeliverContext.Info;
                Set(() => SerialNumber, ref _serialNumber , model.ShowData.relateId);
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The load runs after OnInit has set SerialNumber and WaterType, because both are
            // arguments of the request.
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The arguments are positional: serial number, store name, order ID, brand name, then
            // the category key. Reordering them would send each filter in the wrong slot.
            CheckSheetManager.GetOrderServiceCheckSheet(SerialNumber, StoreName, OrderId, BrandName,  WaterType.Key, CurrentPagination, (isSucc, message, result) =>
            {
                if (isSucc)
                {
                    CurrentPagination.TotalCount = result.totalCount;
                    CurrentPagination.TotalPage = result.totalPage;
                    // Rows are numbered index plus one within the page, so the first row on every
                    // page is 1.
                    ShowList = result.list.Select((p, i) => new ShowOrderServiceModel(p, i + 1)).ToObservableCollection();
                    // The logged total sums receivableMoney over the current page's rows only, not
                    // over the whole bill.
                    QuavoTor.Common.Logging.Logger.LogDebug("实收总计：" + ShowList.Sum(s => s.ShowData.receivableMoney));
                }
                else
                {
                    // On failure the previous rows stay in ShowList while the status shows Error.
                    LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                    DialogService.ShowMessage(message, "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The guard keeps repeated export calls from adding the same columns again. Most
            // columns read raw fields of ShowData, while service category uses the display Value
            // of the pair.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("流水号", p => p.ShowData.serialNumber));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("经销商名称", p => p.ShowData.dealerName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("经销商编码", p => p.ShowData.dealerCode));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("账单周期", p => p.ShowData.cycleName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("服务类型", p => p.ServiceType));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("服务分类", p => p.WaterType.Value));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("类型", p => p.Type));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("品牌", p => p.ShowData.brandName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("门店名称", p => p.ShowData.storeName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("门店编码", p => p.ShowData.storeCode));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("订单编码", p => p.ShowData.orderId));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("商品名称", p => p.ShowData.productName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("产品SKU", p => p.ShowData.SKUCode));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("商品金额", p => p.ShowData.orderItem));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("商品数量", p => p.ShowData.orderItemNum));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("收费价格(费率)", p => p.ShowData.chargesPrice));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("订单创建时间", p => p.ShowData.created));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("订单送货完成时间", p => p.ShowData.arrivalDate));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderServiceModel, object>>("实付金额", p => p.ShowData.receivableMoney));
            }
            // Unlike the bills view, which returns an empty string, this override returns the
            // list's title.
            return "订单服务费账单明细列表";
        }

        #endregion
    }
}
