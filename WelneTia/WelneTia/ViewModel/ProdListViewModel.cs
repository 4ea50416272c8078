/*
 * Manages the product shelf for one store type: pick a channel, brand and on-sale state, load the
 * matching products, filter them locally by text, edit rows in the grid and save them in one
 * batch, put selected rows on or off sale, add standard products, or open a product for image and
 * detail editing. The first load fetches the channels with their brands and preselects one; later
 * loads reuse them. The store type taken from the context key goes to every manager call and to
 * the child pages. Every successful submission reloads through RefreshShowList.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 货架管理：按渠道、品牌、上下架查看货架商品，修改价格、起订量、库存状态等，上架、下架，添加标准商品。
    /// 页面键（ProdListPage-saler/vtc/dst/cod）的后半段是门店类型
    /// </summary>
    public class ProdListViewModel : BaseDataGridViewModel<ShowProdModel>
    {
        /// <summary>
        /// Used when the context has no key.
        /// </summary>
        private string _storeType = "saler";
        private List<Channel> _channelList;
        private Channel _selectedChannel;
        private List<Brand> _brandList;
        private Brand _selectedBrand;
        private KeyValuePair<string, string> _selectedOnSale;
        private string _queryNameOrCode = string.Empty;
        private string _channelId;
        private RelayCommand _queryCmd;
        private RelayCommand _onSaleCmd;
        private RelayCommand _offSaleCmd;
        private RelayCommand _addProdCmd;
        private RelayCommand<ShowProdModel> _modifyCmd;

        public List<Channel> ChannelList
        {
            get { return _channelList; }
            set { Set(() => ChannelList, ref _channelList, value); }
        }

        /// <summary>
        /// 换渠道时品牌列表随之更换
        /// </summary>
        public Channel SelectedChannel
        {
            get { return _selectedChannel; }
            set
            {
                Set(() => SelectedChannel, ref _selectedChannel, value);
                // Switching channel replaces the brand list with a copy of that channel's brands
                // and clears the brand, so a brand from another channel is never left selected.
                BrandList = value?.brandList?.ToList();
                SelectedBrand = null;
            }
        }

        public List<Brand> BrandList
        {
            get { return _brandList; }
            set { Set(() => BrandList, ref _brandList, value); }
        }

        public Brand SelectedBrand
        {
            get { return _selectedBrand; }
            set { Set(() => SelectedBrand, ref _selectedBrand, value); }
        }

        /// <summary>
        /// Keys "1" and "0" are the same strings that the on/off sale commands send; the "all"
        /// entry has a null key.
        /// </summary>
        public List<KeyValuePair<string, string>> OnSaleList { get; } = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>(null, "全部"),
            new KeyValuePair<string, string>("1", "已上架"),
            new KeyValuePair<string, string>("0", "已下架")
        };

        public KeyValuePair<string, string> SelectedOnSale
        {
            get { return _selectedOnSale; }
            set { Set(() => SelectedOnSale, ref _selectedOnSale, value); }
        }

        /// <summary>
        /// 名称、条码、SKU或经销商编码，在已取得的列表里筛选
        /// </summary>
        public string QueryNameOrCode
        {
            get { return _queryNameOrCode; }
            set
            {
                Set(() => QueryNameOrCode, ref _queryNameOrCode, value);
                QueryByCondition();
            }
        }

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        public RelayCommand OnSaleCmd
        {
            get { return _onSaleCmd ?? (_onSaleCmd = new RelayCommand(() => SubmitOnSale("1"))); }
        }

        public RelayCommand OffSaleCmd
        {
            get { return _offSaleCmd ?? (_offSaleCmd = new RelayCommand(() => SubmitOnSale("0"))); }
        }

        /// <summary>
        /// 右侧弹出标准商品，选中的上架；关闭后刷新
        /// </summary>
        public RelayCommand AddProdCmd
        {
            get
            {
                return _addProdCmd ?? (_addProdCmd = new RelayCommand(() =>
                {
                    if (SelectedChannel == null)
                    {
                        DialogService.ShowMessage("请选择渠道", "提示");
                        return;
                    }
                    // Key carries the store type and Info the channel; the list refreshes after
                    // the popup closes whatever its result, marshalled to the UI thread because a
                    // ContinueWith continuation runs on the thread pool by default.
                    DialogService.ShowSlidePopPage("SelectProdPage", DialogType.None,
                        new DeliverModel { Key = _storeType, Info = SelectedChannel, DiaLogService = DialogService })
                        .ContinueWith(t => CommonHelper.InvokeOnUI(RefreshShowList));
                }));
            }
        }

        /// <summary>
        /// 修改商品大图与详情
        /// </summary>
        public RelayCommand<ShowProdModel> ModifyCmd
        {
            get
            {
                return _modifyCmd ?? (_modifyCmd = new RelayCommand<ShowProdModel>(prod =>
                {
                    // ProductModifyViewModel reads Header as the channel id and Key as the store
                    // type.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("ProductModifyPage", new DeliverModel
                    {
                        Key = _storeType,
                        Header = SelectedChannel?.pricetypeId,
                        Info = prod,
                        DiaLogService = DialogService
                    });
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // 菜单给的键是 ProdListPage-saler，渠道页给的是 saler 和所选渠道
            var key = DeliverContext?.Key;
            if (!string.IsNullOrEmpty(key))
            {
                // The last segment after '-' is the store type: "ProdListPage-vtc" gives "vtc",
                // and a key with no hyphen, such as "saler", is kept whole.
                _storeType = key.Split('-').Last();
            }
            // A channel row passed in is used to preselect that channel once the channels arrive.
            _channelId = (DeliverContext?.Info as ShowChannelModel)?.Info?.pricetypeId;
            SelectedOnSale = OnSaleList.First();
        }

        /// <summary>
        /// 首次进入先取渠道与品牌；从修改页返回时按当前条件重新加载
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Channels already loaded means this is a return to the page, for example from the
            // modify page, so the channel fetch is skipped.
            if (ChannelList != null)
            {
                RefreshShowList();
                return;
            }
            LoadingStatus = LoadingStatusType.Loading;
            ProdManager.GetChannelBrands(list =>
            {
                ChannelList = list;
                // Prefers the channel matching the passed id, else the first one; an empty list
                // leaves no channel, and LoadDataForPagination then clears the grid.
                SelectedChannel = list?.FirstOrDefault(c => c.pricetypeId == _channelId) ?? list?.FirstOrDefault();
                RefreshShowList();
            }, _storeType);
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            if (SelectedChannel == null)
            {
                ShowList = null;
                return;
            }
            ProdManager.GetProdList(SelectedChannel, SelectedBrand, SelectedOnSale.Key, _storeType, (isSucessed, msg, result) =>
            {
                if (isSucessed)
                {
                    // A result that is not an R931Prod gives an empty list.
                    var list = (result as R931Prod)?.list ?? new Prod931[0];
                    ShowList = list.Select(p => new ShowProdModel(p, false)).ToObservableCollection();
                    CurrentPagination.TotalCount = ShowList.Count;
                    // The whole list is one page, and the text filter works on it client side.
                    CurrentPagination.TotalPage = 1;
                    QueryByCondition();
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        /// <summary>
        /// 修改过的行一次提交；有一行不合规则就提示，不提交
        /// </summary>
        protected override void OnSaveChanges()
        {
            var changes = new List<ProdModify>();
            // Stops at the first invalid row and submits nothing: with three changed rows and the
            // second invalid, the message shows and no row is sent.
            foreach (var item in ShowList.Where(p => p.DataChanged))
            {
                string msg;
                var row = item.GetChangedModel(out msg);
                if (row == null)
                {
                    DialogService.ShowMessage(msg, "提示");
                    return;
                }
                changes.Add(row);
            }
            // No changed rows means no request.
            if (changes.Count == 0)
            {
                return;
            }
            ProdManager.SubmitProdsChanges(SelectedChannel, SelectedBrand, changes, (result, msg) =>
            {
                if (result)
                {
                    RefreshShowList();
                }
                else
                {
                    DialogService.ShowMessage(msg, "提示");
                    OnResetData();
                }
            }, _storeType);
        }

        protected override string ExportFieldMapping()
        {
            // The Count check builds the mapping only once, so repeated exports do not append
            // duplicate columns.
            base.ExportFieldMapping();
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowProdModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowProdModel, object>>("商品名称", p => p.Info.prodNameZh));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowProdModel, object>>("品牌", p => p.Info.brandName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowProdModel, object>>("条码", p => p.Info.prodBarCode));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowProdModel, object>>("价格", p => p.Price));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowProdModel, object>>("最小起订量", p => p.MinOrderNum));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowProdModel, object>>("最大订购量", p => p.MaxOrderNum));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowProdModel, object>>("库存状态", p => p.StockRemark?.Value));
            }
            return "货架商品";
        }

        private void SubmitOnSale(string isOnSale)
        {
            var selected = GetSelectedList(true, true).ToList();
            if (selected.Count == 0)
            {
                DialogService.ShowMessage("请选择商品", "提示");
                return;
            }
            // A brand is required to put products on or off sale, though listing works without
            // one.
            if (SelectedBrand == null)
            {
                DialogService.ShowMessage("请选择品牌", "提示");
                return;
            }
            ProdManager.SubmitProdOnSale(SelectedChannel, SelectedBrand, selected, isOnSale, _storeType, (result, msg) =>
            {
                if (result)
                {
                    RefreshShowList();
                }
                else
                {
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        private void QueryByCondition()
        {
            if (ShowList == null)
            {
                return;
            }
            foreach (var p in ShowList)
            {
                // Same as the hot-sale filter but also matches the dealer product code, and there
                // is no hot-sale switch.
                p.Visible = string.IsNullOrEmpty(QueryNameOrCode)
                    || (p.Info.prodNameZh?.Contains(QueryNameOrCode) ?? false)
                    || (p.Info.prodBarCode?.Contains(QueryNameOrCode) ?? false)
                    || (p.Info.prodSku?.Contains(QueryNameOrCode) ?? false)
                    || (p.Info.dealerProdCode?.Contains(QueryNameOrCode) ?? false);
            }
            CurrentPagination.VisibleCount = ShowList.Count(p => p.Visible);
        }
    }
}
