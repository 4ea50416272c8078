/*
 * Grid row model with two uses. One is an order product row whose editable price and quantity are
 * compared against the source OrderProduct to set DataChanged. The other is a return-count row
 * built from a Product7904, whose counts are held inside the Consts exchange range. The first
 * constructor calls ResetData, which copies the source values and then runs CheckChanged.
 * ResetData and CheckChanged read OrderProduct, which only that first constructor assigns.
 * ProdListReturnCount feeds ReturnCount, and each accepted ReturnCount change notifies listeners
 * through OnUpdateBrandReturnsCountEvent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowOrderProductModel : BaseDataGridModel
    {
        private string _isGift;
        private OrderProduct _orderProduct;
        private double _price;
        private int _quantity;
        private bool _rowReadyOnly;
        private string _showPrice;
        private string _totalPrice;

        private Product7904 _product7904;

        private int _returnCount;
        private int _prodListReturnCount;
        /// <summary>
        /// Invoked after every ReturnCount value that passes the range check, including the ones
        /// ProdListReturnCount writes.
        /// </summary>
        public Action OnUpdateBrandReturnsCountEvent;
        public Action<ShowBrandModel> OnSelectedAction;
        private bool _isEditing;

        public ShowOrderProductModel(OrderProduct product, int sortIndex, bool noReadyOnly, bool isEditPrice,
            bool isEditQuantity)
        {
            OrderProduct = product;
            SortIndex = sortIndex;
            // OrderProduct must already be assigned here, because ResetData reads its price,
            // quantity, subTotal and isGift.
            ResetData();
            // When editing is allowed, only gift rows (isGift "1") are locked. Otherwise the row
            // is always read-only, since !noReadyOnly is true in that branch.
            if (noReadyOnly)
            {
                if (OrderProduct.isGift == "1") //如果是赠品，则不可编辑
                {
                    RowReadyOnly = true;
                }
                else
                {
                    RowReadyOnly = false;
                }
            }
            else
            {
                RowReadyOnly = !noReadyOnly;
            }
        }

        public ShowOrderProductModel(Product7904 product, int sortIndex)
        {
            Product7904 = product;
            SortIndex = sortIndex;
            ReturnCount = product.returnCount;
            // Keeps the starting count so ProdListReturnCount can add to it. If returnCount is
            // outside the range, the ReturnCount setter ignores it and ReturnCount stays 0, while
            // this value still holds it.
            OriginReturnCount = product.returnCount;
        }

        public string IsGift
        {
            get { return _isGift; }
            set { Set(() => IsGift, ref _isGift, value); }
        }

        public OrderProduct OrderProduct
        {
            get { return _orderProduct; }
            set { Set(() => OrderProduct, ref _orderProduct, value); }
        }

        public Product7904 Product7904
        {
            get { return _product7904; }
            set { Set(() => Product7904, ref _product7904, value); }
        }

        public int OriginReturnCount { get; set; }

        [Range(Consts.ExchangeProdMinCount, Consts.ExchangeProdMaxCount, ErrorMessage = "请输入正确的数量！")]
        public int ReturnCount
        {
            get { return _returnCount; }
            set
            {
                var data = 0;
                if (int.TryParse(value.ToString(), out data))
                {
                    // Out-of-range values are dropped silently: the field keeps its old value, no
                    // change notification is sent and the event is not raised.
                    if (data <= Consts.ExchangeProdMaxCount && data >= Consts.ExchangeProdMinCount)
                    {
                        Set(() => ReturnCount, ref _returnCount, value);
                        if (OnUpdateBrandReturnsCountEvent != null)
                        {
                            OnUpdateBrandReturnsCountEvent();
                        }
                    }
                }
            }
        }

        [Range(Consts.ExchangeProdMinCount, Consts.ExchangeProdMaxCount, ErrorMessage = "请输入正确的数量！")]
        public int ProdListReturnCount
        {
            get { return _prodListReturnCount; }
            set
            {
                var data = 0;
                if (int.TryParse(value.ToString(), out data))
                {
                    if (data <= Consts.ExchangeProdMaxCount && data >= Consts.ExchangeProdMinCount)
                    {
                        Set(() => ProdListReturnCount, ref _prodListReturnCount, value);
                        // The total is capped at the maximum. For example, with a maximum of 10,
                        // an origin of 7 and a list count of 5 give 10, while 7 and 2 give 9.
                        ReturnCount = OriginReturnCount + ProdListReturnCount >= Consts.ExchangeProdMaxCount
                            ? Consts.ExchangeProdMaxCount
                            : OriginReturnCount + ProdListReturnCount;
                    }
                }
            }
        }

        public double Price
        {
            get { return _price; }
            set { Set(() => Price, ref _price, value); }
        }

        [Range(1, 9999, ErrorMessage = "超出最大值！")]
        public int Quantity
        {
            get { return _quantity; }
            set
            {
                // The Range attribute only describes validation, so any int is stored. DataChanged
                // is then recomputed.
                Set(() => Quantity, ref _quantity, value);
                CheckChanged();
            }
        }

        public bool RowReadyOnly
        {
            get { return _rowReadyOnly; }
            set { Set(() => RowReadyOnly, ref _rowReadyOnly, value); }
        }

        public bool IsEditing
        {
            get { return _isEditing; }
            set { Set(() => IsEditing, ref _isEditing, value); }
        }

        public string ShowPrice
        {
            get { return _showPrice; }
            set
            {
                var data = 0.0;

                // Text that does not parse as a double is ignored, so ShowPrice and Price stay in
                // step.
                if (double.TryParse(value, out data))
                {
                    Set(() => ShowPrice, ref _showPrice, value);
                    Price = data;
                    CheckChanged();
                }
            }
        }

        public string TotalPrice
        {
            get { return _totalPrice; }
            set { Set(() => TotalPrice, ref _totalPrice, value); }
        }

        public override void CheckChanged(bool fromVm = false)
        {
            var OriginPrice = -1.0;
            // Quantity is checked first and price only when the quantities match. A null source
            // quantity never equals an int, so such rows always count as changed.
            if (Quantity != OrderProduct.quantity)
            {
                DataChanged = true;
            }
            else if (double.TryParse(OrderProduct.price, out OriginPrice) && Price != OriginPrice)
            {
                DataChanged = true;
            }
            else
            {
                DataChanged = false;
            }

            base.CheckChanged(fromVm);
        }

        public override void ResetData()
        {
            // Writes the backing fields through Set rather than the property setters. This skips
            // ShowPrice parsing and the per-setter CheckChanged, so the check runs once at the
            // end.
            Set(() => ShowPrice, ref _showPrice, OrderProduct.price);
            Set(() => Quantity, ref _quantity, OrderProduct.quantity.HasValue ? OrderProduct.quantity.Value : 0);
            Set(() => TotalPrice, ref _totalPrice, OrderProduct.subTotal);
            // double.Parse throws if the source price is not numeric.
            Set(() => Price, ref _price, double.Parse(OrderProduct.price));
            // Shows the gift flag as 是 for "1" and 否 for anything else.
            Set(() => IsGift, ref _isGift, OrderProduct.isGift == "1" ? "是" : "否");
            CheckChanged();
        }

        public delegate void UpdateBrandReturnsCountHandler();
    }
}
