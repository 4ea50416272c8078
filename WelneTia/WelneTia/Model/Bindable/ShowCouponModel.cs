/*
 * View model for one coupon, shown or edited in several places. Each constructor handles one
 * source and resolves the coupon type code against the local "couponType" dictionary into a
 * code–label pair. Later logic branches on CouponType.Key. The two chat constructors derive amount
 * or discount mode from the reply and compute the preview text. GetSendData builds the 973 create
 * request from the chosen type, range, brand, products and gifts, and returns null when the title,
 * threshold or benefit is missing.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 优惠券（973新增、974列表、1101/1105聊天发券领券）：类型、条件与优惠、适用范围
    /// </summary>
    public class ShowCouponModel : BaseDataGridModel
    {
        /// <summary>
        /// These fields back the properties that raise change notification through Set.
        /// </summary>
        private string _title;
        private string _detail;
        private string _giftDesc;
        private KeyValuePair<string, string>? _rangType;
        private KeyValuePair<string, string>? _ruleCode;
        private bool? _isFullReductionAmount;
        private int? _price;
        private double? _score;
        private int? _percPrice;
        private double? _percScore;
        private int? _maxBouns;
        private int? _count;
        private string _visbleCouponType;
        private string _visblePrice;

        /// <summary>
        /// 新增优惠券
        /// </summary>
        public ShowCouponModel(string couponType)
        {
            // An unknown code gives the default pair with a null Key, so no switch case below
            // matches it.
            CouponType = BaseManager.GetLocalCommonDict("couponType").FirstOrDefault(p => p.Key == couponType);
            // A new type "1" coupon starts in amount mode. Other types leave IsFullReductionAmount
            // null.
            if (couponType == "1")
            {
                IsFullReductionAmount = true;
            }
        }

        /// <summary>
        /// 优惠券列表行
        /// </summary>
        public ShowCouponModel(List974 data)
        {
            // List rows copy only the id, title and type; the preview text is not computed here.
            ShowData = data;
            CouponId = data.couponId;
            Title = data.title;
            CouponType = BaseManager.GetLocalCommonDict("couponType").FirstOrDefault(p => p.Key == data.couponType);
        }

        /// <summary>
        /// 聊天中可发的优惠券
        /// </summary>
        public ShowCouponModel(List1101 data)
        {
            CouponId = data.couponId;
            Title = data.title;
            Memo = data.memo;
            Detail = data.detail;
            GiftDesc = data.giftDesc;
            BrandCode = data.brandCode;
            BrandName = data.brandName;
            PoiName = data.poiName;
            CouponType = BaseManager.GetLocalCommonDict("couponType").FirstOrDefault(p => p.Key == data.couponType);
            // The preview is built here because chat views show it straight away.
            InitChatCouponAmount(data.discount, data.rate);
        }

        /// <summary>
        /// 聊天中领到的优惠券红包
        /// </summary>
        public ShowCouponModel(RedPackCouponInfo data)
        {
            Title = data.title;
            Detail = data.detail;
            GiftDesc = data.giftDesc;
            BrandCode = data.brandCode;
            BrandName = data.brandName;
            PoiName = data.poiName;
            CouponType = BaseManager.GetLocalCommonDict("couponType").FirstOrDefault(p => p.Key == data.couponType);
            InitChatCouponAmount(data.discount, data.rate);
        }

        /// <summary>
        /// 聊天券的优惠：有折扣比例按折扣，否则按面额减钱
        /// </summary>
        private void InitChatCouponAmount(string discount, string rate)
        {
            double value;
            // A rate that parses switches to discount mode. Example: rate "15" and discount "0"
            // give IsFullReductionAmount false, PercScore 15 and Score 0, previewed as 8.5 折. A
            // null or empty rate fails TryParse, which selects amount mode.
            IsFullReductionAmount = !double.TryParse(rate, out value);
            PercScore = IsFullReductionAmount == true ? null : value;
            // value is reused; a discount that does not parse leaves Score null.
            Score = double.TryParse(discount, out value) ? value : null;
            // Called last because it reads Score, PercScore and the mode set just above.
            InitVisbleCouponType();
        }

        /// <summary>
        /// Set only by the type 974 list constructor; null for all other sources.
        /// </summary>
        public List974 ShowData { get; private set; }

        /// <summary>
        /// Null for new coupons and for coupons received in chat.
        /// </summary>
        public string CouponId { get; set; }

        /// <summary>
        /// 备注（发红包时随消息带上）
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// Only the constructors assign it, and every switch in this class reads its Key.
        /// </summary>
        public KeyValuePair<string, string> CouponType { get; private set; }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        /// <summary>
        /// 使用说明
        /// </summary>
        public string Detail
        {
            get { return _detail; }
            set { Set(() => Detail, ref _detail, value); }
        }

        /// <summary>
        /// 关于赠品
        /// </summary>
        public string GiftDesc
        {
            get { return _giftDesc; }
            set { Set(() => GiftDesc, ref _giftDesc, value); }
        }

        /// <summary>
        /// 适用范围：1全店商品，2单一品牌，5部分商品
        /// </summary>
        public KeyValuePair<string, string>? RangType
        {
            get { return _rangType; }
            set { Set(() => RangType, ref _rangType, value); }
        }

        /// <summary>
        /// 支付规则
        /// </summary>
        public KeyValuePair<string, string>? RuleCode
        {
            get { return _ruleCode; }
            set { Set(() => RuleCode, ref _ruleCode, value); }
        }

        /// <summary>
        /// 满减：true按金额，false按折扣
        /// </summary>
        public bool? IsFullReductionAmount
        {
            get { return _isFullReductionAmount; }
            set { Set(() => IsFullReductionAmount, ref _isFullReductionAmount, value); }
        }

        /// <summary>
        /// 满多少元
        /// </summary>
        public int? Price
        {
            get { return _price; }
            set { Set(() => Price, ref _price, value); }
        }

        /// <summary>
        /// 减多少元
        /// </summary>
        public double? Score
        {
            get { return _score; }
            set { Set(() => Score, ref _score, value); }
        }

        /// <summary>
        /// 折扣：满多少元
        /// </summary>
        public int? PercPrice
        {
            get { return _percPrice; }
            set { Set(() => PercPrice, ref _percPrice, value); }
        }

        /// <summary>
        /// 折扣：优惠百分比
        /// </summary>
        public double? PercScore
        {
            get { return _percScore; }
            set { Set(() => PercScore, ref _percScore, value); }
        }

        /// <summary>
        /// 折扣：最大优惠金额
        /// </summary>
        public int? MaxBouns
        {
            get { return _maxBouns; }
            set { Set(() => MaxBouns, ref _maxBouns, value); }
        }

        /// <summary>
        /// 每满多少件
        /// </summary>
        public int? Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }

        /// <summary>
        /// BrandCode, BrandName and PoiName are filled only by the chat constructors. GetSendData
        /// reads SelectedBrand, SelectedProds and SelectedGifts instead.
        /// </summary>
        public string BrandCode { get; set; }
        public string BrandName { get; set; }
        public string PoiName { get; set; }
        public ShowBrandModel SelectedBrand { get; set; }
        public List<ShowProdModel> SelectedProds { get; set; }
        public List<ShowProdModel> SelectedGifts { get; set; }

        /// <summary>
        /// 赠品
        /// </summary>
        public CouponProduct[] products { get; set; }

        /// <summary>
        /// 适用商品
        /// </summary>
        public ProductsScope[] productsScope { get; set; }

        /// <summary>
        /// 预览显示的优惠：金额、折扣或“赠”
        /// </summary>
        public string VisbleCouponType
        {
            get { return _visbleCouponType; }
            set { Set(() => VisbleCouponType, ref _visbleCouponType, value); }
        }

        /// <summary>
        /// 预览显示的单位：元或折
        /// </summary>
        public string VisblePrice
        {
            get { return _visblePrice; }
            set { Set(() => VisblePrice, ref _visblePrice, value); }
        }

        /// <summary>
        /// 按类型设置预览显示的优惠与单位
        /// </summary>
        public void InitVisbleCouponType()
        {
            // A null Key matches no case and leaves the preview unchanged; switching on a null
            // string does not throw.
            switch (CouponType.Key)
            {
                case "1":
                    // A null mode matches neither branch, so a type "1" coupon without a mode
                    // shows no preview.
                    if (IsFullReductionAmount == true)
                    {
                        // A null Score gives a null preview text.
                        VisbleCouponType = Score?.ToString();
                        VisblePrice = "元";
                    }
                    else if (IsFullReductionAmount == false)
                    {
                        // 优惠15%显示为8.5折
                        VisbleCouponType = ((100 - (PercScore ?? 0)) / 10).ToString();
                        VisblePrice = "折";
                    }
                    break;
                case "2":
                case "6":
                    // VisblePrice is not cleared here, so any earlier unit stays.
                    VisbleCouponType = "赠";
                    break;
                case "4":
                    // Type 4 shows its Score amount in 元, like amount mode for type 1.
                    VisbleCouponType = Score?.ToString();
                    VisblePrice = "元";
                    break;
            }
        }

        /// <summary>
        /// 新增优惠券的请求数据；标题、条件或优惠没有填时返回null
        /// </summary>
        public Conditions973 GetSendData()
        {
            // These fields are sent for every coupon type; the fields below depend on the type.
            var data = new Conditions973
            {
                dealerId = BaseManager.DealerId,
                dealerName = BaseManager.CurrentUserStoreName,
                customerId = BaseManager.CustomerId,
                title = Title,
                detail = Detail,
                ruleCode = RuleCode?.Key,
                couponType = CouponType.Key,
                giftDesc = GiftDesc
            };
            switch (CouponType.Key)
            {
                case "1":
                    // Only an explicit false selects discount mode. Null goes to the amount
                    // branch.
                    if (IsFullReductionAmount == false)
                    {
                        // In discount mode price is the threshold, score the percentage and
                        // maxBonus the cap.
                        data.price = PercPrice;
                        data.score = PercScore;
                        data.maxBonus = MaxBouns;
                    }
                    else
                    {
                        data.price = Price;
                        data.score = Score;
                    }
                    break;
                case "2":
                    // Type 2 sends only a threshold. Its benefit is the gift list added below.
                    data.price = Price;
                    break;
                case "4":
                    // Types 4 and 6 put the item Count into price, so price holds a number of
                    // items here, not money.
                    data.price = Count;
                    data.score = Score;
                    break;
                case "6":
                    data.price = Count;
                    break;
            }
            if (CouponType.Key == "2" || CouponType.Key == "6")
            {
                // A null SelectedGifts leaves products null. An empty selection gives an empty
                // array, which still passes the check at the end.
                data.products = SelectedGifts?.Select(p => new CouponProduct { productId = p.Info.prodId, productName = p.Info.prodNameZh, prodSku = p.Info.prodSku, quantity = p.GiftCount }).ToArray();
            }
            // Range "2" sends the brand only when one was selected. Otherwise the request goes out
            // with no brand.
            if (RangType?.Key == "2" && SelectedBrand != null)
            {
                data.brandCode = SelectedBrand.Info.brandCode;
                data.brandName = SelectedBrand.Info.brandName;
            }
            else if (RangType?.Key == "5")
            {
                // Range "5" sends the chosen products, taking sku from the product bar code.
                data.productsScope = SelectedProds?.Select(p => new ProductsScope { productId = p.Info.prodId, productName = p.Info.prodNameZh, prodSku = p.Info.prodSku, sku = p.Info.prodBarCode }).ToArray();
            }
            // Example: type 2 with a title, Price 100 and gifts is returned, since products stand
            // in for score. Type 4 with Count null returns null. Detail, ruleCode and range are
            // not checked.
            if (string.IsNullOrEmpty(data.title) || data.price == null || (data.score == null && data.products == null))
            {
                return null;
            }
            return data;
        }
    }
}
