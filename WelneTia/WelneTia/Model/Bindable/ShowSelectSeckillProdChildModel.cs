/*
 * Holds one editable row of a seckill product: ID, name, original price, and the entered seckill
 * price, quantity, limit and expiry text. It can start empty or from a saved Activityprod, whose
 * numbers are turned into strings for editing. CheckInput validates the entered strings in a fixed
 * order and returns the first error message, or an empty string when all checks pass.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 秒杀活动商品的一行（同一商品可按失效日期分多行）：秒杀价、数量、限购
    /// </summary>
    public class ShowSelectSeckillProdChildModel : BaseModel
    {
        public ShowSelectSeckillProdChildModel()
        {
        }

        public ShowSelectSeckillProdChildModel(Activityprod prod)
        {
            _prodId = prod.prodId;
            // ProdName and Price are not taken from Activityprod, so Price stays 0 unless
            // assigned. CheckInput then rejects any positive seckill price as not lower than it.
            _seckillPrice = prod.price.ToString();
            _inventoryCount = prod.totalAmount.ToString();
            _maxLimit = prod.maxLimit.ToString();
            _expirationDate = prod.expiredDesc;
        }

        private string _prodId;
        public string ProdId { get { return _prodId; } set { Set(() => ProdId, ref _prodId, value); } }

        private string _prodName;
        public string ProdName { get { return _prodName; } set { Set(() => ProdName, ref _prodName, value); } }

        private double _price;
        /// <summary>
        /// 原价
        /// </summary>
        public double Price { get { return _price; } set { Set(() => Price, ref _price, value); } }

        private string _seckillPrice;
        /// <summary>
        /// 秒杀价
        /// </summary>
        public string SeckillPrice { get { return _seckillPrice; } set { Set(() => SeckillPrice, ref _seckillPrice, value); } }

        private string _inventoryCount;
        /// <summary>
        /// 活动数量
        /// </summary>
        public string InventoryCount { get { return _inventoryCount; } set { Set(() => InventoryCount, ref _inventoryCount, value); } }

        private string _maxLimit;
        /// <summary>
        /// 每店限购数量，0为不限
        /// </summary>
        public string MaxLimit { get { return _maxLimit; } set { Set(() => MaxLimit, ref _maxLimit, value); } }

        private string _expirationDate;
        /// <summary>
        /// 失效描述
        /// </summary>
        public string ExpirationDate { get { return _expirationDate; } set { Set(() => ExpirationDate, ref _expirationDate, value); } }

        /// <summary>
        /// 检查输入，返回错误信息，无错误返回空；商品只有一行时可不填失效描述
        /// </summary>
        public string CheckInput(bool isSingle)
        {
            double price;
            int count, limit;
            // Text such as "0" or "abc" fails here, before the comparison with Price.
            if (!double.TryParse(SeckillPrice, out price) || price <= 0)
                return $"{ProdName}：请输入大于0的秒杀价";
            // An equal price also fails: with an original price of 10, a seckill price of 10
            // returns this error.
            if (price >= Price)
                return $"{ProdName}：秒杀价必须低于原价";
            if (!int.TryParse(InventoryCount, out count) || count <= 0)
                return $"{ProdName}：活动数量只能为大于0的整数";
            // A limit of 0 passes, while negative or non-integer text such as "1.5" fails.
            if (!int.TryParse(MaxLimit, out limit) || limit < 0)
                return $"{ProdName}：限购数量只能为不小于0的整数";
            if (!isSingle && string.IsNullOrEmpty(ExpirationDate))
                return $"{ProdName}：请填写失效描述";
            return string.Empty;
        }
    }
}
