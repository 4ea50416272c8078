/*
 * Edits one brand's promotion. OnInit takes the brand row passed in the deliver context and seeds
 * Sort from it. OnLoaded fetches the current normal and special store texts and the per-channel
 * entries by brand code. OnConfirm sends all edited values back in one request. The callback-based
 * manager call is wrapped in a TaskCompletionSource so the popup can await a bool that is true
 * only when the server call succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel.Pages
{
    /// <summary>
    /// 修改一个品牌的促销：普通门店、特殊门店的促销文字，各渠道的促销文字和排序
    /// </summary>
    public class ModifyPromotionViewModel : BasePopViewModel
    {
        private ShowPromotionModel _promotion;
        private string _normalStoreProm;
        private string _specialStoreProm;
        private int _sort;
        private List<ShowPricetypePromotion> _pricetypePromotionList;

        /// <summary>
        /// 品牌
        /// </summary>
        public ShowPromotionModel Promotion
        {
            get { return _promotion; }
            set { Set(() => Promotion, ref _promotion, value); }
        }

        /// <summary>
        /// 普通门店促销
        /// </summary>
        public string NormalStoreProm
        {
            get { return _normalStoreProm; }
            set { Set(() => NormalStoreProm, ref _normalStoreProm, value); }
        }

        /// <summary>
        /// 特殊门店促销
        /// </summary>
        public string SpecialStoreProm
        {
            get { return _specialStoreProm; }
            set { Set(() => SpecialStoreProm, ref _specialStoreProm, value); }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort
        {
            get { return _sort; }
            set { Set(() => Sort, ref _sort, value); }
        }

        /// <summary>
        /// 各渠道的促销
        /// </summary>
        public List<ShowPricetypePromotion> PricetypePromotionList
        {
            get { return _pricetypePromotionList; }
            set { Set(() => PricetypePromotionList, ref _pricetypePromotionList, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            Promotion = DeliverContext?.Info as ShowPromotionModel;
            // Sort starts at 0 when no brand row was passed.
            Sort = Promotion?.SortIndex ?? 0;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Requires the brand row set in OnInit, because BrandCode is read from it directly.
            PromotionManager.GetModifyPromotionInfo(Promotion.BrandCode, (isSuc, result, msg) =>
            {
                if (isSuc)
                {
                    // linkDesc fills the normal store text and remark fills the special store
                    // text.
                    NormalStoreProm = result.linkDesc;
                    SpecialStoreProm = result.remark;
                    // A null list from the server leaves PricetypePromotionList null.
                    PricetypePromotionList = result.list?.Select(p => new ShowPricetypePromotion(p)).ToList();
                }
                else
                {
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        public override Task<bool> OnConfirm()
        {
            var task = new TaskCompletionSource<bool>();
            PromotionManager.ModifyPromotionList(PricetypePromotionList, NormalStoreProm, SpecialStoreProm, Promotion.BrandCode, Sort, (isSuc, result, msg) =>
            {
                if (!isSuc)
                {
                    DialogService.ShowMessage(msg, "提示");
                }
                // The result is set on both paths, so the awaiting caller always resumes; on
                // failure the message is shown before false is returned.
                task.SetResult(isSuc);
            });
            return task.Task;
        }
    }
}
