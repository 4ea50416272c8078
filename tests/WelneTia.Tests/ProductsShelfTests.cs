/*
 * Drives shelf-product edits, standard-product listing, hot-sale add and remove, and product
 * groups through ProdManager, against a DataStandIn backend seeded with one product. ListedProduct
 * fetches that product and wraps it in a ShowProdModel. The model's edit rules then decide whether
 * GetChangedModel returns a change, or returns null with a message. xUnit builds a new instance
 * for each test, so the constructor seeds a fresh backend and Dispose releases it, and every test
 * starts from the same single record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using Xunit;
using static WelneTia.Tests.ProductsStoreTests;

namespace WelneTia.Tests
{
    /// <summary>
    /// 货架商品、标准商品上架、热销、组合商品，经由页面所调的 Manager 方法与商品行的规则，对着替身后台
    /// </summary>
    public class ProductsShelfTests : IDisposable
    {
        private readonly DataStandIn _backend;
        /// <summary>
        /// Retail and Brand go to every ProdManager call; Brand's code "B1" matches the brandCode
        /// of the seeded record.
        /// </summary>
        private static readonly Channel Retail = new Channel { pricetypeId = "1", pricetypeName = "零售价" };
        private static readonly Brand Brand = new Brand { brandCode = "B1", brandName = "海之言" };

        public ProductsShelfTests()
        {
            // The record's minPrice 5 and maxPrice 20 bound the price edits checked below, and
            // pricetype 10 is the starting price, which the change model later sends in the same
            // field.
            _backend = Start(("931", "[{\"prodId\":\"P1\",\"linkId\":\"L1\",\"prodNameZh\":\"海之言柠檬\",\"brandCode\":\"B1\",\"pricetype\":10,\"minPrice\":\"5\",\"maxPrice\":\"20\"," +
                          "\"minOrderNum\":1,\"minOrderRatio\":1,\"sort\":1,\"issale\":\"1\",\"ownerType\":\"1\"}]"));
        }

        public void Dispose()
        {
            _backend.Dispose();
        }

        private static ShowProdModel ListedProduct()
        {
            // The value handed to cb comes back from Wait; casting it to R931Prod fails the test
            // if the reply has another type.
            var reply = DataStandIn.Wait<object>(cb => ProdManager.GetProdList(Retail, Brand, "1", "saler", (ok, msg, data) => cb(data)));
            // Single() fails unless the backend list holds exactly one product.
            return new ShowProdModel(((R931Prod)reply).list.Single(), false);
        }

        [Fact]
        public void ShelfProductPriceChangeIsSent()
        {
            var prod = ListedProduct();
            // 12 lies inside the 5–20 range, so this edit passes the price rule.
            prod.Price = 12;

            Assert.True(prod.DataChanged);
            var change = prod.GetChangedModel(out var msg);
            // The new price travels in pricetype, so 12 here; linkId L1 comes from the record, and
            // minOrderNum stays null because it was not edited.
            Assert.Equal(12, change.pricetype);
            Assert.Equal("L1", change.linkId);
            Assert.Null(change.minOrderNum);
            Assert.True(DataStandIn.Wait<bool>(cb => ProdManager.SubmitProdsChanges(Retail, Brand, new List<ProdModify> { change }, (ok, m) => cb(ok))));
        }

        /// <summary>
        /// Each row breaks one rule: price 25 exceeds the maximum of 20, a minimum order of 0, a
        /// maximum of 3 below a minimum of 5, a maximum of "0", and a non-numeric maximum; the
        /// expected message shows which check fired.
        /// </summary>
        [Theory]
        [InlineData(25, 1, null, "该商品价格修改区间为5元-20元")]
        [InlineData(10, 0, null, "最小起订量必须大于零！")]
        [InlineData(10, 5, "3", "最小订购量必须小于等于最大订购量！")]
        [InlineData(10, 1, "0", "最大订购量必须大于零！")]
        [InlineData(10, 1, "abc", "最大订购量必须为整数！")]
        public void ShelfEditsOutsideTheRulesAreNotSent(double price, int minOrder, string maxOrder, string expected)
        {
            var prod = ListedProduct();
            prod.Price = price;
            prod.MinOrderNum = minOrder;
            prod.MaxOrderNum = maxOrder;

            // A refused edit does not throw: GetChangedModel returns null and reports the reason
            // through the out parameter.
            Assert.Null(prod.GetChangedModel(out var msg));
            Assert.Equal(expected, msg);
        }

        [Fact]
        public void StandardProductGoesOnSale()
        {
            var prod = ListedProduct();
            // The call takes the same "1" and "saler" arguments that ListedProduct used to fetch
            // the product.
            Assert.True(DataStandIn.Wait<bool>(cb => ProdManager.SubmitProdOnSale(Retail, Brand, new List<ShowProdModel> { prod }, "1", "saler", (ok, msg) => cb(ok))));
        }

        [Fact]
        public void ProductIsAddedToAndRemovedFromHotSale()
        {
            var p1 = ListedProduct();
            // P3 carries only a prodId and is not in the seeded list, yet the hot-sale submit
            // still succeeds with it.
            var p3 = new ShowProdModel(new Prod931 { prodId = "P3" }, false);
            Assert.True(DataStandIn.Wait<bool>(cb => ProdManager.SubmitProdHotSale(new List<ShowProdModel> { p1, p3 }, (ok, msg) => cb(ok))));
            Assert.True(DataStandIn.Wait<bool>(cb => ProdManager.DeleteProdHotSale(new List<ShowProdModel> { p1 }, (ok, msg) => cb(ok))));

            // After P1 and P3 are added and P1 is removed, only P3 should remain.
            var hot = DataStandIn.Wait<List<string>>(cb => ProdManager.GetHotSaleProdList((ok, msg, ids) => cb(ids)));
            Assert.Equal(new[] { "P3" }, hot);
        }

        [Fact]
        public void ProductGroupSavedIsListedWithItsPrice()
        {
            var group = new ShowCombinProdModel { ProdName = "柠檬两件套" };
            var item = ListedProduct();
            group.ProductList = new System.Collections.ObjectModel.ObservableCollection<ShowProdModel> { item };
            // The count is set after the item joins the group; the group price still follows it:
            // 10 × 2 = 20.
            item.ProdCount = "2";
            Assert.Equal(20, group.Price);

            Assert.True(DataStandIn.Wait<bool>(cb => ProdManager.NewCombinProd(group.GetModifyModel(), (ok, msg, data) => cb(ok))));
            var list = DataStandIn.Wait<R_List<CombinProd>>(cb => ProdManager.GetCombinProdList(null, null, "", new PaginationParam { PageCount = 10 }, (ok, msg, data) => cb(data)));

            Assert.Equal(1, list.totalRows);
            // The stored group comes back with its price as the string "20".
            Assert.Equal("20", list.data.Single().ProdPrice);
        }

        [Fact]
        public void ProductGroupWithoutNameOrProductsIsRefused()
        {
            // A name of only whitespace counts as empty, and the name is checked before the
            // product list; both failures throw a plain Exception.
            var group = new ShowCombinProdModel { ProdName = " " };
            Assert.Equal("名称不能为空", Assert.Throws<Exception>(() => group.GetModifyModel()).Message);
            group.ProdName = "空组合";
            Assert.Equal("组合商品内必须包含商品", Assert.Throws<Exception>(() => group.GetModifyModel()).Message);
        }
    }
}
