/*
 * Wraps one product record, kept in Info, as an editable grid row whose bindable properties hold
 * edited copies of its fields and are compared with Info to tell whether the row has changed.
 * Several constructors build a row from a product, a coupon gift, a scoped product, a seckill
 * detail, a combination item, or a product with child rows. Only the Prod931-and-flag constructor
 * loads the stock status list and calls ResetData to copy Info into the editable fields. Setters
 * of the compared fields call CheckChanged, which updates DataChanged, and GetChangedModel later
 * builds a ProdModify holding only the differing fields. ProdCount and CombinItemPrice raise
 * ProdSumPriceChanged so listeners can read SumPrice again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowProdModel : BaseDataGridModel, IDataErrorInfo
    {

        private bool _isCombinProduct = false;
        public bool IsCombinProduct
        {
            get
            {
                return _isCombinProduct;
            }
            set
            {
                base.Set(() => IsCombinProduct, ref _isCombinProduct, value);
            }
        }

        private bool _rowReadyOnly = false;
        public bool RowReadyOnly
        {
            get
            {
                return _rowReadyOnly;
            }
            set
            {
                base.Set(() => RowReadyOnly, ref _rowReadyOnly, value);
            }
        }

        /// <summary>
        /// Returning null reports no object-level error, so only the per-property messages from the
        /// indexer below are shown.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        private int _minOrderNum;
        /// <summary>
        /// Read by the indexer through Validator.TryValidateProperty: a value of 0 or below fails
        /// and yields the attached message.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "请输入大于0的整数！")]
        public int MinOrderNum
        {
            get
            {
                return _minOrderNum;
            }
            set
            {
                base.Set(() => MinOrderNum, ref _minOrderNum, value);
                // Each edit re-runs the comparison with Info, so DataChanged follows the current
                // values.
                CheckChanged();
            }
        }

        /// <summary>
        /// Kept as a string so the cell can be empty: ResetData sets null when
        /// Info.maxOrderQuantity is 0, and GetChangedModel sends an empty value as 0 and rejects a
        /// typed "0".
        /// </summary>
        private string _maxOrderNum;
        public string MaxOrderNum
        {
            get
            {
                return _maxOrderNum;
            }
            set
            {
                base.Set(() => MaxOrderNum, ref _maxOrderNum, value);
                CheckChanged();
            }
        }

        private int _minOrderRatio;
        public int MinOrderRatio
        {
            get
            {
                return _minOrderRatio;
            }
            set
            {
                base.Set(() => MinOrderRatio, ref _minOrderRatio, value);
                CheckChanged();
            }
        }

        private double _price;
        public double Price
        {
            get
            {
                return _price;
            }
            set
            {
                base.Set(() => Price, ref _price, value);
                CheckChanged();
            }
        }

        private string _prodDealerCode = "";
        public string ProdDealerCode
        {
            get
            {
                return _prodDealerCode;
            }
            set
            {
                base.Set(() => ProdDealerCode, ref _prodDealerCode, value);
                CheckChanged();
            }
        }

        private string _productAlias;
        public string ProductAlias
        {
            get
            {
                return _productAlias;
            }
            set
            {
                base.Set(() => ProductAlias, ref _productAlias, value);
                CheckChanged();
            }
        }

        /// <summary>
        /// Holds one entry of StockStatusList; its Key is compared as text with Info.stockStatus to
        /// detect a change.
        /// </summary>
        private KeyValuePair<string, string>? _stockRemark;
        public KeyValuePair<string, string>? StockRemark
        {
            get
            {
                return _stockRemark;
            }
            set
            {
                base.Set(() => StockRemark, ref _stockRemark, value);
                CheckChanged();
            }
        }

        private List<KeyValuePair<string, string>> _stockStatusList;
        /// <summary>
        /// Filled from the common "stockStatus" dictionary only by the Prod931-and-flag
        /// constructor; CheckChanged, GetChangedModel and ResetData all search this list.
        /// </summary>
        public List<KeyValuePair<string, string>> StockStatusList
        {
            get
            {
                return _stockStatusList;
            }
            set
            {
                base.Set(() => StockStatusList, ref _stockStatusList, value);
            }
        }

        private bool _isHotSale;
        public bool IsHotSale
        {
            get
            {
                return _isHotSale;
            }
            set
            {
                base.Set(() => IsHotSale, ref _isHotSale, value);
            }
        }

        private string _promotion;
        public string Promotion
        {
            get
            {
                return _promotion;
            }
            set
            {
                base.Set(() => Promotion, ref _promotion, value);
                CheckChanged();
            }
        }

        private bool _isGift;
        public bool IsGift
        {
            get
            {
                return this._isGift;
            }
            set
            {
                base.Set(() => IsGift, ref _isGift, value);
            }
        }

        /// <summary>
        /// Starts at 1 and is overwritten with the coupon quantity by the gift constructor.
        /// </summary>
        private int _giftCount = 1;
        public int GiftCount
        {
            get
            {
                return _giftCount;
            }
            set
            {
                base.Set(() => GiftCount, ref _giftCount, value);
            }
        }

        private string _dealerProdImgLargeUrl;
        public string DealerProdImgLargeUrl
        {
            get
            {
                return _dealerProdImgLargeUrl;
            }
            set
            {
                base.Set(() => DealerProdImgLargeUrl, ref _dealerProdImgLargeUrl, value);
            }
        }

        private string _dealerProdDetailDesc;
        public string DealerProdDetailDesc
        {
            get
            {
                return _dealerProdDetailDesc;
            }
            set
            {
                base.Set(() => DealerProdDetailDesc, ref _dealerProdDetailDesc, value);
            }
        }

        /// <summary>
        /// Assigned by every constructor and read as the unedited baseline by CheckChanged,
        /// GetChangedModel and ResetData.
        /// </summary>
        public Prod931 Info { get; private set; }

        /// <summary>
        /// Assigned only by the CombinProdItem constructor and null otherwise, in which case
        /// SumPrice has no fallback price and uses 0.
        /// </summary>
        public CombinProdItem CombinProdInfo { get; private set; }

        public Activityprod ActivityProdInfo { get; private set; }

        private string _combinItemPrice = "0";

        public string CombinItemPrice
        {
            get
            {
                return _combinItemPrice;
            }
            set
            {
                base.Set(() => CombinItemPrice, ref _combinItemPrice, value);
                // Raised after the value is stored, so a handler that reads SumPrice sees the new
                // price.
                ProdSumPriceChanged?.Invoke();
            }
        }

        private string _prodCount = "1";

        public string ProdCount
        {
            get
            {
                return _prodCount;
            }
            set
            {
                base.Set(() => ProdCount, ref _prodCount, value);
                ProdSumPriceChanged?.Invoke();
            }
        }

        /// <summary>
        /// Carries no arguments; a handler reads SumPrice to get the new total.
        /// </summary>
        public delegate void ProdSumPriceChangedEvent();
        public event ProdSumPriceChangedEvent ProdSumPriceChanged;
        /// <summary>
        /// Parses the count and the unit price from their strings on every read. ProdCount "3" with
        /// CombinItemPrice "2.5" gives 7.5. An unparsable count counts as 1, and an unparsable unit
        /// price falls back to CombinProdInfo.PresentPrice and then to 0. The property raises no
        /// change notification itself, so updates reach the view only through ProdSumPriceChanged.
        /// </summary>
        public double SumPrice
        {
            get
            {
                int prodCount;
                if (!int.TryParse(this.ProdCount, out prodCount))
                    prodCount = 1;

                double combinItemPrice;
                if (!double.TryParse(this.CombinItemPrice, out combinItemPrice))
                {
                    // With CombinProdInfo null the argument is null, TryParse returns false, and
                    // the price becomes 0.
                    if (!double.TryParse(this.CombinProdInfo?.PresentPrice, out combinItemPrice))
                        combinItemPrice = 0;
                }
                return prodCount * combinItemPrice;
            }            
        }

        private string _requiredProd;
        public string RequiredProd
        {
            get
            {
                return _requiredProd;
            }
            set
            {
                base.Set(() => RequiredProd, ref _requiredProd,value);
            }
        }

        public ShowProdModel(Prod931 prod, bool rowReadOnly = true)
        {
            this.Info = prod;
            // Must be loaded before ResetData below, because ResetData looks up StockRemark in
            // this list.
            this.StockStatusList = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("stockStatus");
            this.RowReadyOnly = rowReadOnly;

            // A row counts as a combination product only when brandCode equals the literal
            // "~combin~".
            this.IsCombinProduct = this.Info.brandCode == "~combin~";

            // Copies Info into the editable fields and clears DataChanged, so the new row starts
            // out unchanged.
            this.ResetData();
        }

        /// <summary>
        /// Builds a preselected gift row from a coupon. StockStatusList stays null and ResetData is
        /// not called, so the editable fields keep their defaults apart from ProdDealerCode and
        /// GiftCount.
        /// </summary>
        public ShowProdModel(CouponProduct gift)
        {
            this.Info = new Prod931();
            this.Info.prodSku = gift.prodSku;

            this.Info.prodNameZh = gift.productName;
            this.GiftCount = gift.quantity;
            this.ProdDealerCode = gift.productId;
            this.IsSelected = true;
        }

        /// <summary>
        /// Builds a preselected row from a scoped product, copying only the name, id and skus into
        /// a new Prod931; the product's sku goes to prodBarCode and its prodSku goes to prodSku.
        /// </summary>
        public ShowProdModel(ProductsScope product)
        {
            this.Info = new Prod931();
            this.Info.prodNameZh = product.productName;
            this.Info.prodId = product.productId;
            this.Info.prodSku = product.prodSku;
            this.Info.prodBarCode = product.sku;
            this.IsSelected = true;
        }

        private string _seckillPrice = "1";
        public string SeckillPrice
        {
            get
            {
                return _seckillPrice;
            }
            set
            {
                base.Set(() => SeckillPrice, ref _seckillPrice, value);
            }
        }

        private string _seckillStockCount = "1";
        public string SeckillStockCount
        {
            get
            {
                return _seckillStockCount;
            }
            set
            {
                base.Set(() => SeckillStockCount, ref _seckillStockCount, value);
            }
        }

        private string _seckillStockTotal = "1";
        public string SeckillStockTotal
        {
            get
            {
                return _seckillStockTotal;
            }
            set
            {
                base.Set(() => SeckillStockTotal, ref _seckillStockTotal, value);
            }
        }


        private string _storeLimitMaxNum = "1";
        public string StoreLimitMaxNum
        {
            get
            {
                return _storeLimitMaxNum;
            }
            set
            {
                base.Set(() => StoreLimitMaxNum, ref _storeLimitMaxNum, value);
            }
        }

        public ShowProdModel(SeckillActivityDetail detail)
        {
            this.Info = new Prod931();
            this.Info.prodNameZh = detail.ProdName;
            this.Info.prodId = detail.ProdId;
            this.Info.prodSku = detail.ProdSku;
            this.Info.expirationDate = detail.ExpirationDate;

            this.SeckillPrice = detail.ProdSkPrice;
            double price;
            // Price is assigned only when the original price parses; otherwise it stays 0.
            if (double.TryParse(detail.ProdSkOriginalPrice, out price))
                this.Price = price;
            // The seckill counts and the store limit are stored as strings to match their
            // string-typed properties.
            this.SeckillStockCount = detail.ProdSkNum.ToString();
            this.SeckillStockTotal = detail.ProdSkTotal.ToString();

            this.StoreLimitMaxNum = detail.StoreNum.ToString();
        }

        public ShowProdModel(CombinProdItem product)
        {
            // CombinProdInfo is assigned first because the following lines read from it. Setting
            // CombinItemPrice and ProdCount raises ProdSumPriceChanged, which has no handlers yet
            // during construction.
            this.CombinProdInfo = product;
            this.Info = new Prod931();
            this.Info.expirationDate = product.ExpirationDate;

            this.Info.prodNameZh = CombinProdInfo.ProdNameZh;

            this.Info.prodId = CombinProdInfo.ProdId;
            this.Info.prodSku = CombinProdInfo.ProdSku;
            this.Info.prodImgSmallUrl = CombinProdInfo.ProdImgSmallUrl;
            
            this.CombinItemPrice = CombinProdInfo.PresentPrice;
            this.ProdCount = CombinProdInfo.ProdNum;
        }


        private ObservableCollection<ShowSelectSeckillProdChildModel> _selectedProdChildList;
        public ObservableCollection<ShowSelectSeckillProdChildModel> SelectedProdChildList
        {
            get
            {
                // Created on first read without a change notification, so the getter never returns
                // null, even after the setter has stored null.
                if (_selectedProdChildList == null)
                    _selectedProdChildList = new ObservableCollection<ShowSelectSeckillProdChildModel>();

                return _selectedProdChildList;
            }
            set
            {
                base.Set(() => SelectedProdChildList, ref _selectedProdChildList, value);
            }
        }

        /// <summary>
        /// Takes the given child list as it is, without loading StockStatusList or calling
        /// ResetData.
        /// </summary>
        public ShowProdModel(Prod931 prod931, ObservableCollection<ShowSelectSeckillProdChildModel> prodChilds)
        {
            this.Info = prod931;
            this.SelectedProdChildList = prodChilds;
        }

        public string this[string columnName]
        {
            get
            {
                // Finds the property named columnName by reflection and validates its current
                // value against its validation attributes. Several messages are joined with
                // newlines, and no errors give an empty string. Among the properties shown here,
                // only MinOrderNum carries such an attribute. columnName must name a public
                // property of this type, because GetProperty otherwise returns null and the
                // GetValue call throws.
                var context = new ValidationContext(this, null, null) { MemberName = columnName };
                var errorList = new List<ValidationResult>();
                var isValid = Validator.TryValidateProperty(this.GetType().GetProperty(columnName).GetValue(this, null), context, errorList);
                if (errorList.Count > 0)
                    return string.Join(Environment.NewLine, errorList.Select(r => r.ErrorMessage).ToArray());

                return string.Empty;
            }
        }

        public override void CheckChanged(bool fromVm = false)
        {
            // Compares the edited fields with Info in a fixed order and stops at the first
            // difference; DataChanged is false only when all of them match. For StockRemark,
            // FirstOrDefault gives a default pair with a null Key when no entry matches, so a null
            // StockRemark then counts as unchanged. A MaxOrderNum of "0" always counts as changed,
            // even when Info.maxOrderQuantity is 0.
            if (this.SortIndex != this.Info.sort)
                this.DataChanged = true;
            else if (this.ProdDealerCode != this.Info.dealerProdCode)
                this.DataChanged = true;
            else if (this.StockRemark?.Key != StockStatusList.FirstOrDefault(s => s.Key == this.Info.stockStatus?.ToString()).Key)
                this.DataChanged = true;
            else if (this.Price != this.Info.pricetype)
                this.DataChanged = true;
            else if (this.MinOrderNum != this.Info.minOrderNum)
                this.DataChanged = true;
            else if (this.MaxOrderNum != Info.maxOrderQuantity.ToString()|| this.MaxOrderNum == "0")
                this.DataChanged = true;
            else if (this.MinOrderRatio != this.Info.minOrderRatio)
                this.DataChanged = true;
            else if (this.ProductAlias != this.Info.productAlias)
                this.DataChanged = true;
            else if (this.Promotion != this.Info.promotions)
                this.DataChanged = true;
            else
                this.DataChanged = false;

            // The base implementation runs only after DataChanged has been set for the current
            // values.
            base.CheckChanged(fromVm);
        }

        public ProdModify GetChangedModel(out string msg)
        {
            // Every broken rule throws inside this try and becomes msg with a null return, so
            // callers must check for null. A row already partly filled before the throw is
            // discarded.
            try
            {
                msg = string.Empty;
                ProdModify row = new ProdModify();
                // linkId and prodId are always copied; every other field is set only when it
                // differs from Info and otherwise keeps ProdModify's default.
                row.linkId = this.Info.linkId;
                row.prodId = this.Info.prodId;

                if (this.SortIndex != Info.sort)
                    row.sort = this.SortIndex;

                if (this.ProdDealerCode != Info.dealerProdCode)
                    row.dealerProdCode = this.ProdDealerCode;

                if (this.StockRemark?.Key != StockStatusList.FirstOrDefault(s => s.Key == Info.stockStatus?.ToString()).Key)
                {
                    int stockStatus;
                    // If the selected key is not an integer, the stock status is left unset and no
                    // error is reported.
                    if (int.TryParse(StockRemark?.Key, out stockStatus))
                        row.stockStatus = stockStatus;
                }

                if (Price != Info.pricetype)
                {
                    row.pricetype = this.Price;
                    double max = 0.0, min = 0.0;
                    // The range check runs only when both Info.maxPrice and Info.minPrice parse.
                    // With min 10 and max 20, a price of 25 throws, while unparsable bounds let
                    // any price through.
                    if (double.TryParse(this.Info.maxPrice, out max) && double.TryParse(this.Info.minPrice, out min))
                    {
                        if (Price > max || Price < min)
                            throw new Exception(string.Format("该商品价格修改区间为{0}元-{1}元", min, max));
                    }
                    // refPrice is sent along whenever the price changes.
                    row.refPrice = this.Info.refPrice;
                }

                if (MinOrderNum != Info.minOrderNum)
                {
                    if (this.MinOrderNum < 1)
                        throw new Exception("最小起订量必须大于零！");

                    int maxOrderNum;
                    // An unparsable MaxOrderNum skips this comparison; with MaxOrderNum "5" and
                    // MinOrderNum 8 it throws.
                    if (int.TryParse(this.MaxOrderNum, out maxOrderNum) && maxOrderNum < MinOrderNum)
                        throw new Exception(string.Format("最小订购量必须小于等于最大订购量！"));
                    row.minOrderNum = this.MinOrderNum;
                }
                // An empty or null MaxOrderNum is sent as 0, the same stored value that ResetData
                // shows as empty, and a typed "0" is rejected by the else branch. With MinOrderNum
                // 2 and MinOrderRatio 4, "6" passes, "3" throws for being below the ratio, and "x"
                // throws as not an integer.
                if (MaxOrderNum != Info.maxOrderQuantity.ToString() && MaxOrderNum != "0")
                {
                    if (string.IsNullOrEmpty(MaxOrderNum))
                    {
                        row.maxOrderQuantity = 0;
                    }
                    else
                    {
                        int maxOrderNum;
                        if (int.TryParse(this.MaxOrderNum, out maxOrderNum))
                        {
                            if (maxOrderNum < this.MinOrderNum || maxOrderNum < this.MinOrderRatio)
                                throw new Exception(string.Format("最大订购量必须大于等于最小订购量和最小起订倍数！"));
                        }
                        else
                            throw new Exception(string.Format("最大订购量必须为整数！"));
                        // Reached only after a successful parse, because the failing branch
                        // throws.
                        row.maxOrderQuantity = maxOrderNum;
                    }
                }
                else if(MaxOrderNum == "0")
                   throw new Exception(string.Format("最大订购量必须大于零！"));

                // The ratio is compared with MaxOrderNum only when that text parses as an integer.
                if (this.MinOrderRatio != Info.minOrderRatio)
                {
                    if (this.MinOrderRatio < 1)
                        throw new Exception(string.Format("最小起订倍数必须大于零！"));

                    int maxOrderNum;
                    if (int.TryParse(this.MaxOrderNum, out maxOrderNum) && maxOrderNum < MinOrderRatio)
                        throw new Exception(string.Format("最小起订倍数必须小于等于最大订购量！"));

                    row.minOrderRatio = this.MinOrderRatio;

                }
                if (ProductAlias != Info.productAlias)
                    row.productAlias = this.ProductAlias;

                if (Promotion != Info.promotions)
                    row.promotion = this.Promotion;

                return row;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return null;
            }
        }

        public override void ResetData()
        {
            // Writes the backing fields through Set directly instead of through the property
            // setters, so CheckChanged does not run for each field. DataChanged is cleared at the
            // end. _sortIndex is inherited from the base class.
            this.Set(() => SortIndex, ref _sortIndex, this.Info.sort);
            this.Set(() => ProdDealerCode, ref _prodDealerCode, this.Info.dealerProdCode);
            this.Set(() => ProductAlias, ref _productAlias, this.Info.productAlias);
            // With no entry whose Key equals Info.stockStatus as text, FirstOrDefault yields a
            // default pair with a null Key, not a null StockRemark.
            this.Set(() => StockRemark, ref _stockRemark, StockStatusList.FirstOrDefault(s => s.Key == Info.stockStatus?.ToString()));
            this.Set(() => Price, ref _price, this.Info.pricetype);
            this.Set(() => MinOrderNum, ref _minOrderNum, this.Info.minOrderNum);
            this.Set(() => MinOrderRatio, ref _minOrderRatio, this.Info.minOrderRatio);
            this.Set(() => Promotion, ref _promotion, this.Info.promotions);
            this.Set(() => DealerProdImgLargeUrl, ref _dealerProdImgLargeUrl, this.Info.dealerProdImgLargeUrl);
            this.Set(() => DealerProdDetailDesc, ref _dealerProdDetailDesc, this.Info.dealerProdDetailDesc);
            // A stored maximum of 0 is shown as an empty value rather than as "0".
            if (this.Info.maxOrderQuantity == 0)
            {
                this.Set(() => MaxOrderNum, ref _maxOrderNum, null);
            }
            else
            { 
                this.Set(() => MaxOrderNum, ref _maxOrderNum, this.Info.maxOrderQuantity.ToString());
            }
            this.DataChanged = false;
        }
    }
}
