/*
 * Wraps one combination product record (CombinProd) as a data-grid row, copying its price, large
 * image link and Chinese name into properties and turning each of its items into a ShowProdModel
 * in ProductList. Each property setter goes through the base class's Set helper. Price is normally
 * the sum of the items' SumPrice values, recomputed by RefreshTotalPrice. Assigning a new
 * ProductList subscribes that method to each item's ProdSumPriceChanged event. GetModifyModel
 * checks the name and item count before handing back the same instance for saving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowCombinProdModel : BaseDataGridModel
    {
        /// <summary>
        /// Key value of ShelfStatus that counts as on shelf; the three-argument constructor
        /// compares against it to set IsInShelf.
        /// </summary>
        private const string ShelfStatus_InShelf = ("1");

        public CombinProd Info { get; set; }

        /// <summary>
        /// Leaves Info null; ProductList still reads as an empty collection because its getter
        /// creates one on demand.
        /// </summary>
        public ShowCombinProdModel()
        {
        }

        public ShowCombinProdModel(CombinProd info, int sortIndex, KeyValuePair<string, string> shelfStatus)
        {
            Info = info;
            SortIndex = sortIndex;
            ShelfStatus = shelfStatus;
            // For example, a status pair whose key is "1" gives true, while any other key,
            // including the null key of a default pair, gives false.
            IsInShelf = ShelfStatus.Key == ShowCombinProdModel.ShelfStatus_InShelf;
        }
        public ShowCombinProdModel(CombinProd info)
        {
            Info = info;

            double price;
            // If ProdPrice is null, empty or not numeric, Price keeps its default of 0.
            if (double.TryParse(Info.ProdPrice, out price))
            {
                Price = price;
            }

            ImgUri = Info.ProdImgLargeUrl;
            ProdName = Info.ProdNameZh;

            // Info and its CombinProdItems must be non-null here. Items are added through the
            // getter's collection, not the ProductList setter, so no ProdSumPriceChanged handler
            // is attached and CombinItemPrice is not filled for them.
            foreach (var combinProdItem in Info.CombinProdItems)
            {
                ProductList.Add(new ShowProdModel(combinProdItem));
            }
        }

        #region Private Variables

        private bool _isLocalPic;

        private bool _isInShelf;

        private string _imgUri;

        private string _modifyImgUri;

        private string _localImgUri;

        private string _prodName;

        private double _price;

        private KeyValuePair<string, string> _shelfStatus;

        private ObservableCollection<ShowProdModel> _productList;

        #endregion //Private Variables

        #region Public property



        /// <summary>
        /// 是否是本地图片
        /// </summary>
        public bool IsLocalPic
        {
            get { return _isLocalPic; }
            set { Set(() => IsLocalPic, ref _isLocalPic, value); }
        }

        /// <summary>
        /// 组合商品是否上架
        /// </summary>
        public bool IsInShelf
        {
            get { return _isInShelf; }
            set { Set(() => IsInShelf, ref _isInShelf, value); }
        }

        /// <summary>
        /// 组合商品图片链接
        /// </summary>
        public string ImgUri
        {
            get { return _imgUri; }
            set { Set(() => ImgUri, ref _imgUri, value); }
        }

        /// <summary>
        /// 修改组合商品链接
        /// </summary>
        public string ModifyImgUri
        {
            get { return _modifyImgUri; }
            set { Set(() => ModifyImgUri, ref _modifyImgUri, value); }
        }

        /// <summary>
        /// 本地图片链接
        /// </summary>
        public string LocalImgUri
        {
            get { return _localImgUri; }
            set { Set(() => LocalImgUri, ref _localImgUri, value); }
        }

        /// <summary>
        /// 组合商品名称
        /// </summary>
        public string ProdName
        {
            get { return _prodName; }
            set { Set(() => ProdName, ref _prodName, value); }
        }

        /// <summary>
        /// 组合商品价格
        /// </summary>
        public double Price
        {
            get { return _price; }
            set { Set(() => Price, ref _price, value); }
        }

        /// <summary>
        /// 上下架状态
        /// </summary>
        public KeyValuePair<string, string> ShelfStatus
        {
            get { return _shelfStatus; }
            set { Set(() => ShelfStatus, ref _shelfStatus, value); }
        }

        /// <summary>
        /// 组合商品列表
        /// </summary>
        public ObservableCollection<ShowProdModel> ProductList
        {
            get
            {
                // Creating the list on first read means callers never get null, even after the
                // setter was given null.
                if (_productList == null)
                    _productList = new ObservableCollection<ShowProdModel>();
                return _productList;
            }

            set
            {
                Set(() => ProductList, ref _productList, value);
                if (_productList != null)
                {
                    foreach (var prod in _productList)
                    {
                        // Copies each item's Price as text into CombinItemPrice before the total
                        // is computed.
                        prod.CombinItemPrice = prod.Price.ToString();
                        prod.ProdSumPriceChanged += RefreshTotalPrice;
                    }

                    // Recomputes the total once after hooking the items, so Price matches the new
                    // list immediately.
                    RefreshTotalPrice();
                }
                else
                {
                    // A null list means no items, so the total is reset to 0; the next read of
                    // ProductList then returns a fresh empty collection.
                    Price = 0;
                }
            }
        }

        #endregion


        #region Public Func

        /// <summary>
        /// Throws with a message instead of returning a result. A name of only spaces fails the
        /// first check. The length check counts the untrimmed name, so 51 characters fail. A list
        /// with no items fails last. On success it returns this same instance, not a copy.
        /// </summary>
        public ShowCombinProdModel GetModifyModel()
        {
            if (string.IsNullOrEmpty(ProdName?.Trim()))
            {
                throw new Exception("名称不能为空");
            }
            if (ProdName.Length > 50)
            {
                throw new Exception("名称长度超出限制");
            }
            if (ProductList.Count < 1)
            {
                throw new Exception("组合商品内必须包含商品");
            }
            return this;
        }

        public void RefreshTotalPrice()
        {
            // An empty list sums to 0, so Price becomes 0.
            Price = ProductList.Sum(p => p.SumPrice);
        }

        #endregion
    }
}
