/*
 * Static helpers for product operations: listing products by channel and brand, switching shelf
 * status, sending price or goods changes, keeping the hot-sale list, and managing combination
 * products. Every method except GetChannelBrands follows one pattern: create a request client,
 * copy the arguments into its fields, run it with isIncludeContract: true, and pass GotData() plus
 * a message and payload to the caller's callback. No state is kept here; the only shared value
 * read is BaseManager.CustomerId, when a combination product is put on the shelf. Channel and
 * brand lists come from SalesChannelManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;

namespace WelneTia.Logic.Manager
{
    public static class ProdManager
    {
        #region 渠道+品牌（公共方法）

        /// <summary>
        /// Passes null for both dst ids, so with the default "saler" storeType the fetched list is
        /// also stored in BaseManager.ChannelList.
        /// </summary>
        public static void GetChannelBrands(Action<List<Channel>> resultAction, string storeType = "saler")
        {
            SalesChannelManager.GetChannelBrands(resultAction, storeType, null, null);
        }

        #endregion

        #region 品牌商区下单区-商品操作

        /// <summary>
        /// 获取商品管理列表信息
        /// </summary>
        public static void GetProdList(Channel channel, Brand brand, string onSale, string storeType, Action<bool, string, object> successAction)
        {
            // A null channel sends pricetypeId "-1", the same value GetFullProdList uses to query
            // all channels. A null brand leaves brandCode null.
            var client = new W931ProdListApiClient
            {
                prod =
                {
                    pricetypeId = channel?.pricetypeId ?? "-1",
                    brandCode = brand?.brandCode,
                    issale = onSale,
                    storeType = storeType
                }
            };
            client.ExecuteAsync(res =>
            {
                // JData is passed on untyped as object, so the caller has to cast it to the list
                // shape it expects.
                successAction?.Invoke(res.GotData(), res.Msg, res.JData);
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 获取全部商品列表(上架,下架)
        /// </summary>
        /// <param name="resultAction"></param>
        public static void GetFullProdList(Action<bool,List<Prod931>> resultAction)
        {
            //pricetypeId -1 表示查询所有
            var client = new W931ProdListApiClient { prod = { pricetypeId = "-1" } };
            // Only the shelf flags are left unset here, which is what lets this call return both
            // on-sale and off-sale products.
            client.ExecuteAsync(res =>
            {
                // The list is copied; a missing JData or list gives null. resultAction is invoked
                // without a null check, so it must be supplied.
                resultAction(res.GotData(), res.JData?.list?.ToList());
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 提交商品上下架结果
        /// </summary>
        /// <param name="prods"></param>
        public static void SubmitProdOnSale(Channel channel, Brand brand, List<ShowProdModel> prods, string isOnSale, string storeType, Action<bool, string> callBackAction)
        {
            //向服务器提交
            var client = new W11232getStdProductApiClient
            {
                Sender =
                {
                    storeType =storeType,
                    isSale = isOnSale,
                    priceType = channel.pricetypeId,
                    conditions = new CrmStdProductPcCondition
                    {
                        pricetypeId = channel.pricetypeId,
                        brandCode = brand.brandCode, 
                        ids = string.Join(",", prods.Select(p => p.Info.linkId)),
                        prodIds=string.Join(",", prods.Select(p => p.Info.prodId)),
                        issale = isOnSale,
                        ownerType = prods.First().Info.ownerType
                    }
                }
            };
            // Preconditions for the request built above: channel and brand must be non-null, and
            // prods must be non-empty, because First() throws on an empty list. ownerType is taken
            // from the first product only, so every product in one call goes under that owner
            // type. Ids are comma-joined in list order: linkIds 11 and 12 give ids "11,12".
            // isOnSale and pricetypeId are each sent twice, at top level and inside conditions.
            client.ExecutePostAsync(res =>
            {
                if (res.GotData())
                {
                    callBackAction?.Invoke(true, null);
                }
                else
                {
                    // On failure the server's subMessage is passed on; on success the message is
                    // null.
                    callBackAction?.Invoke(false, res.subMessage);
                }
            }, isIncludeContract: true);
        }

        /// <summary>
        /// channel is dereferenced, so it must be non-null. The request carries only its
        /// pricetypeId, storeType and the change list.
        /// </summary>
        public static void SubmitProdsChanges(Channel channel, Brand brand, List<ProdModify> changes, Action<bool, string> callBackAction,string storeType= "saler")
        {
            var client = new W11234modifyGoodsByDealerApiClient
            {
                Sender =
                {
                    pricetypeId = channel.pricetypeId,
                    storeType= storeType,
                    list = changes
                }
            };
            client.ExecutePostAsync(res =>
            {
                callBackAction?.Invoke(res.GotData(), res.subMessage);
            }, isIncludeContract: true);
        }

        /// <summary>
        /// Builds the same request as the Channel overload, but channelId goes straight into
        /// pricetypeId, so no Channel object is needed.
        /// </summary>
        public static void SubmitProdsChanges(string brandCode, string channelId, List<ProdModify> changes, Action<bool, string> callBackAction, string storeType = "saler")
        {
            var client = new W11234modifyGoodsByDealerApiClient
            {
                Sender =
                {
                    pricetypeId = channelId,
                    storeType= storeType,
                    list = changes
                }
            };
            client.ExecutePostAsync(res =>
            {
                callBackAction?.Invoke(res.GotData(), res.subMessage);
            }, isIncludeContract: true);
        }

        #endregion

        #region 经销端-热卖商品
        /// <summary>
        /// 获取热销商品列表
        /// </summary>
        public static void GetHotSaleProdList(Action<bool,string,List<string>> resultAction)
        {
            // One client type covers query, add and remove on the hot-sale list; OpType picks
            // which one.
            var client = new W989HotSaleApiClient()
            {
                OpType = "query"
            };
            client.ExecuteAsync(res =>
            {
                // The hot-sale list comes back as product ids only, copied to a List, or null when
                // absent. The callback must be non-null.
                resultAction.Invoke(res.GotData(), res.Msg, res.JData?.prodIds?.ToList());
            },isIncludeContract:true);
        }
        /// <summary>
        /// 提交加入热销商品
        /// </summary>
        /// <param name="prods"></param>
        public static void SubmitProdHotSale(List<ShowProdModel> prods, Action<bool, string> callBackAction)
        {
            // Sends the prodId of each selected product, in list order.
            var client = new W989HotSaleApiClient
            {
                ProdIds =
                    prods.Select(p => p.Info.prodId)
                        .ToList(),
                OpType = "add"
            };
            client.ExecuteAsync(res =>
            {
                callBackAction.Invoke(res.GotData(), res.Msg);
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 提交-移除热销商品
        /// </summary>
        public static void DeleteProdHotSale(List<ShowProdModel> prods, Action<bool, string> callBackAction)
        {
            // Same request as SubmitProdHotSale except for OpType "remove".
            var client = new W989HotSaleApiClient
            {
                ProdIds =
                    prods.Select(p => p.Info.prodId)
                        .ToList(),
                OpType = "remove"
            };
            client.ExecuteAsync(res =>
            {
                callBackAction.Invoke(res.GotData(), res.Msg);
            }, isIncludeContract: true);
        }
        #endregion

        #region 经销端-组合商品
        public static void GetCombinProdList(string prodName,string prodSku,string shelfStatus, PaginationParam currentPagination, Action<bool, string, R_List<CombinProd>> resultAction)
        {
            // PageNumber maps to pageNo and PageCount to pageSize; shelfStatus is sent as
            // isInShelf. currentPagination must be non-null.
            var client = new W67001CombinProdListApiClient
            {
                Sender =
                {
                    pageNo = currentPagination.PageNumber,
                    pageSize = currentPagination.PageCount,
                    prodName = prodName,
                    prodSku = prodSku,
                    isInShelf = shelfStatus
                }
            };
            client.ExecutePostAsync(res =>
            {
                // data is the server's paged R_List, passed on together with the success flag and
                // subMessage.
                resultAction.Invoke(res.GotData(), res.subMessage, res.data);
            }, isIncludeContract: true);
        }

        /// <summary>
        /// 获取组合商品详情
        /// </summary>
        /// <param name="prodId"></param>
        public static void GetCombinProdDetail(string prodId,
            Action<bool, string, CombinProd> resultAction)
        {
            var client = new W67002CombinProdDetailApiClient
            {
                Sender =
                {
                    prodId = prodId
                }
            };
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(),res.subMessage,res.data);
            },isIncludeContract:true);
        }

        public static void NewCombinProd(
            ShowCombinProdModel prodModel ,
            Action<bool, string, object> resultAction)
        {
            // The sender is filled field by field because each component product becomes a
            // separate S_CombinProdItem.
            var client = new W67003NewCombinProdApiClient();
            var combinItems = new List<S_CombinProdItem>();
            client.Sender.ProdName = prodModel.ProdName;
            client.Sender.ProdPrice = prodModel.Price.ToString();
            // All three image sizes get the same ModifyImgUri, with no fallback to ImgUri, so a
            // null ModifyImgUri sends null for all three.
            client.Sender.ProdImgLargeUrl = prodModel.ModifyImgUri;
            client.Sender.ProdImgSecondUrl = prodModel.ModifyImgUri;
            client.Sender.ProdImgSmallUrl = prodModel.ModifyImgUri;
            // Each component gives one item with price and count as strings: ProdCount 2 gives
            // ProdNum "2". The array keeps the order of ProductList.
            foreach (var product in prodModel.ProductList)
            {
                var item = new S_CombinProdItem();
                item.PresentPrice = product.CombinItemPrice.ToString();
                item.ProdId = product.Info.prodId;
                item.ProdNum = product.ProdCount.ToString();
                combinItems.Add(item);
            }
            client.Sender.CombinProdItems = combinItems.ToArray();
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.subMessage, res.data);
            }, isIncludeContract: true);
        }

        public static void ModifyCombinProd(
            ShowCombinProdModel prodModel,
            Action<bool, string, object> resultAction)
        {
            // Builds the same payload as NewCombinProd, plus the id of the product being modified.
            var client = new W67004ModifyCombinProdApiClient();
            var combinItems = new List<S_CombinProdItem>();
            client.Sender.ProdName = prodModel.ProdName;
            // The combination's own id comes from Info.ProdId, while component ids come from
            // Info.prodId on each component.
            client.Sender.ProdId = prodModel.Info.ProdId;
            client.Sender.ProdPrice = prodModel.Price.ToString();
            // ModifyImgUri is used when non-null, otherwise the current ImgUri, so the image
            // fields are not sent empty when only other fields change.
            client.Sender.ProdImgLargeUrl = prodModel.ModifyImgUri ?? prodModel.ImgUri;
            client.Sender.ProdImgSecondUrl = prodModel.ModifyImgUri ?? prodModel.ImgUri;
            client.Sender.ProdImgSmallUrl = prodModel.ModifyImgUri ?? prodModel.ImgUri;
            foreach (var product in prodModel.ProductList)
            {
                var item = new S_CombinProdItem();
                item.PresentPrice = product.CombinItemPrice.ToString();
                item.ProdId = product.Info.prodId;
                item.ProdNum = product.ProdCount.ToString();
                combinItems.Add(item);
            }
            client.Sender.CombinProdItems = combinItems.ToArray();
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.subMessage, res.data);
            }, isIncludeContract: true);
        }

        public static void DeleteCombinProd(string prodId,Action<bool, string, object> callBackAction)
        {
            // Deletes one combination product by id; there is no batch form.
            var client = new W67005DelCombinProdApiClient
            {
                Sender =
                {
                    prodId = prodId
                }
            };
            client.ExecutePostAsync(res =>
            {
                callBackAction.Invoke(res.GotData(),res.subMessage,res.data);
            },isIncludeContract:true);
        }

        public static void CombinProdJoinToShelf(string prodId, Action<bool, string, object> resultAction)
        {
            // Operator is read from BaseManager.CustomerId at call time, so it has to be set
            // before this runs.
            var client = new W67006JoinShelvesApiClient
            {
                Sender =
                {
                    prodId=prodId,
                    Operator = BaseManager.CustomerId
                }
            };
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(),res.subMessage,res.data);
            },isIncludeContract:true);
        }
        #endregion
    }
}
