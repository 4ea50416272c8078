/*
 * Wraps one channel's List972 item and copies its priceTypePromotion text into an editable
 * Promotion property. Edits change Promotion only, not info.priceTypePromotion.
 */
using WelneTia.Model.Contract;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 一个渠道的促销文字（可编辑）
    /// </summary>
    public class ShowPricetypePromotion : BaseModel
    {
        private string _promotion;

        public ShowPricetypePromotion(List972 info)
        {
            this.info = info;
            _promotion = info.priceTypePromotion;
        }

        public List972 info { get; set; }

        /// <summary>
        /// 促销文字
        /// </summary>
        public string Promotion
        {
            get { return _promotion; }
            set { Set(() => Promotion, ref _promotion, value); }
        }
    }
}
