/*
 * Backs the page that creates, views or edits a combination product. OnInit reads the operation
 * from DeliverContext.Header, refreshes the read-only state, the title and whether saving is
 * allowed, then either starts a blank model or loads the row's details from ProdManager. Products
 * picked on the selection popup are merged into ShowCombinProd.ProductList through AddProds. Every
 * product in the list has its ProdSumPriceChanged event hooked to the model's RefreshTotalPrice,
 * so the total stays current; deleting a product unhooks it first. SaveCmd sends the model to
 * ModifyCombinProd or NewCombinProd and returns to the previous page when the call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Diaglog;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 新建、查看、修改组合商品。DeliverContext：Header 为 OpType（add/get/modify），Info 为列表里的组合商品行
    /// </summary>
    public class CreateProductGroupViewModel : BaseViewModel
    {
        /// <summary>
        /// Stays add until OnInit parses the header, and it decides IsReadOnly, Title and which
        /// save call runs.
        /// </summary>
        private OpType _opType = OpType.add;
        private ShowCombinProdModel _showCombinProd = new ShowCombinProdModel();
        private RelayCommand _chooseProdCmd;
        private RelayCommand<ShowProdModel> _delProdCmd;
        private RelayCommand _saveCmd;
        private RelayCommand _cancelCmd;

        public ShowCombinProdModel ShowCombinProd
        {
            get { return _showCombinProd; }
            set { Set(() => ShowCombinProd, ref _showCombinProd, value); }
        }

        /// <summary>
        /// 查看时只读
        /// </summary>
        public bool IsReadOnly
        {
            get { return _opType == OpType.get; }
        }

        public string Title
        {
            get { return _opType == OpType.add ? "新建组合商品" : _opType == OpType.get ? "查看组合商品" : "修改组合商品"; }
        }

        /// <summary>
        /// 右侧弹出商品选择（不含组合商品），选中的加入组合
        /// </summary>
        public RelayCommand ChooseProdCmd
        {
            get
            {
                return _chooseProdCmd ?? (_chooseProdCmd = new RelayCommand(() =>
                {
                    var prodPost = new DeliverPostBackModel
                    {
                        Key = SelectProdType.GroupProd.ToString(),
                        DiaLogService = DialogService,
                        Info = new ShowSelectProdFilterModel { Title = "请选择组合内的商品" }
                    };
                    // Control returns to this continuation only after the popup closes, and it may
                    // run off the UI thread, so the change to the bound list is sent through
                    // InvokeOnUI.
                    DialogService.ShowSlidePopPage("SelectProdListPage", DialogType.None, prodPost, true).ContinueWith(task =>
                    {
                        // The selection page writes its rows into BackInfo, and only the rows
                        // marked IsSelected are kept; if BackInfo is not a ShowProdModel sequence,
                        // picked is null and nothing is added.
                        var picked = (prodPost.BackInfo as IEnumerable<ShowProdModel>)?.Where(p => p.IsSelected).ToList();
                        if (picked != null)
                        {
                            CommonHelper.InvokeOnUI(() => AddProds(picked));
                        }
                    });
                }));
            }
        }

        public RelayCommand<ShowProdModel> DelProdCmd
        {
            get
            {
                return _delProdCmd ?? (_delProdCmd = new RelayCommand<ShowProdModel>(prod =>
                {
                    // The handler is removed before the product leaves the list, so later edits to
                    // that product no longer change this model's total; the total is then
                    // recalculated without it.
                    prod.ProdSumPriceChanged -= ShowCombinProd.RefreshTotalPrice;
                    ShowCombinProd.ProductList.Remove(prod);
                    ShowCombinProd.RefreshTotalPrice();
                }));
            }
        }

        /// <summary>
        /// 校验名称与商品后新建或修改，成功后返回列表
        /// </summary>
        public RelayCommand SaveCmd
        {
            get
            {
                return _saveCmd ?? (_saveCmd = new RelayCommand(() =>
                {
                    ShowCombinProdModel model;
                    try
                    {
                        // Validation failures come back as exceptions, so their message is shown
                        // and no request is sent.
                        model = ShowCombinProd.GetModifyModel();
                    }
                    catch (Exception e)
                    {
                        DialogService.ShowMessage(e.Message, "提示");
                        return;
                    }
                    // One callback serves both create and modify. On success it goes back on the
                    // UI thread; on failure it shows the server message and the page stays open.
                    Action<bool, string, object> done = (isSuc, msg, data) =>
                    {
                        if (isSuc)
                        {
                            CommonHelper.InvokeOnUI(() => ViewModelLocator.Common.HomeInnerPageService.GoBack());
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                        }
                    };
                    // Anything other than modify creates a new product; the get (view) case never
                    // gets here because the command's CanExecute is false while IsReadOnly is
                    // true.
                    if (_opType == OpType.modify)
                    {
                        ProdManager.ModifyCombinProd(model, done);
                    }
                    else
                    {
                        ProdManager.NewCombinProd(model, done);
                    }
                }, () => !IsReadOnly));
            }
        }

        public RelayCommand CancelCmd
        {
            get
            {
                return _cancelCmd ?? (_cancelCmd = new RelayCommand(() =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // If the header is null or is not an enum name, TryParse sets _opType to the enum's
            // zero value, not to add.
            Enum.TryParse(DeliverContext?.Header, out _opType);
            RaisePropertyChanged(nameof(IsReadOnly));
            RaisePropertyChanged(nameof(Title));
            // CanExecute depends on IsReadOnly, which has just changed with _opType, so bound
            // buttons have to query it again.
            SaveCmd.RaiseCanExecuteChanged();
            var row = DeliverContext?.Info as ShowCombinProdModel;
            // With no row, or a row without Info, the page starts empty, which is the create case;
            // otherwise the full details are fetched by the row's ProdId.
            if (row?.Info == null)
            {
                ShowCombinProd = new ShowCombinProdModel();
                return;
            }
            ProdManager.GetCombinProdDetail(row.Info.ProdId, (isSuc, msg, data) =>
            {
                if (isSuc && data != null)
                {
                    var detail = new ShowCombinProdModel(data);
                    // 修改时组合内商品的价格、数量一改就重算总价
                    foreach (var prod in detail.ProductList)
                    {
                        // Subscribes the new detail model's RefreshTotalPrice before it replaces
                        // ShowCombinProd, so loaded items recalculate the total in the same way as
                        // items added later.
                        prod.ProdSumPriceChanged += detail.RefreshTotalPrice;
                    }
                    ShowCombinProd = detail;
                }
                else
                {
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        /// <summary>
        /// 组合里还没有的商品加进来，组合内价格先取货架价格
        /// </summary>
        private void AddProds(IEnumerable<ShowProdModel> picked)
        {
            // The Where filter is evaluated lazily while items are being added, so it also skips a
            // second copy inside picked. Example: the list holds A and picked holds A, B, B, so
            // only one B is added.
            foreach (var prod in picked.Where(p => ShowCombinProd.ProductList.All(o => o.Info.prodId != p.Info.prodId)))
            {
                // The item's combination price starts as its shelf price, converted to text for
                // the editable field.
                prod.CombinItemPrice = prod.Price.ToString();
                prod.ProdSumPriceChanged += ShowCombinProd.RefreshTotalPrice;
                ShowCombinProd.ProductList.Add(prod);
            }
            ShowCombinProd.RefreshTotalPrice();
        }
    }
}
