/*
 * Edits the large image and detail text of one shelf product handed over by ProdListViewModel.
 * Save sends a single change carrying the link id, the product id and the two edited fields, and
 * goes back on success. Cancel undoes the edits on the row and goes back.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 修改货架商品的大图与详情。DeliverContext：Info 为商品行，Header 为渠道（价格类型）ID，Key 为门店类型
    /// </summary>
    public class ProductModifyViewModel : BaseViewModel
    {
        private ShowProdModel _prod;
        private RelayCommand _saveCmd;
        private RelayCommand _cancelCmd;

        public ShowProdModel Prod
        {
            get { return _prod; }
            set { Set(() => Prod, ref _prod, value); }
        }

        public RelayCommand SaveCmd
        {
            get
            {
                return _saveCmd ?? (_saveCmd = new RelayCommand(() =>
                {
                    // Only the ids and the two edited fields are set; every other field keeps its
                    // default.
                    var change = new ProdModify
                    {
                        linkId = Prod.Info.linkId,
                        prodId = Prod.Info.prodId,
                        dealerProdImgLargeUrl = Prod.DealerProdImgLargeUrl,
                        dealerProdDetailDesc = Prod.DealerProdDetailDesc
                    };
                    // No channel object is passed, only the channel id from Header; the store type
                    // falls back to "saler" when Key is missing.
                    ProdManager.SubmitProdsChanges(null, DeliverContext.Header, new List<ProdModify> { change }, (result, msg) =>
                    {
                        if (result)
                        {
                            // On failure the page stays open with the edits kept.
                            ViewModelLocator.Common.HomeInnerPageService.GoBack();
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                        }
                    }, DeliverContext.Key ?? "saler");
                }));
            }
        }

        public RelayCommand CancelCmd
        {
            get
            {
                return _cancelCmd ?? (_cancelCmd = new RelayCommand(() =>
                {
                    // Prod is the row object the list page passed in, so its edits are undone
                    // before returning to that list.
                    Prod?.ResetData();
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            Prod = DeliverContext?.Info as ShowProdModel;
        }
    }
}
