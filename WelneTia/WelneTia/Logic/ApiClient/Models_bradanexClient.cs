/*
 * Defines the JSON shapes for combined products and two REST clients that read them: one fetches a
 * single combined product's detail, the other a page of combined products. Each client creates its
 * request object in its constructor through GetSender. The caller then fills in that Sender's
 * fields, and ExecutePost hands Sender to the inherited PostInfo, with the endpoint path given by
 * RestApiTag. Replies are read into CombinProd, whose CombinProdItems array holds the member
 * products as CombinProdItem records. S_CombinProd and S_CombinProdItem are the outgoing shapes
 * used by the add and modify clients in this namespace.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// Request body for creating or changing a combined product. Its member list goes out under the
    /// key "items", while the reply type CombinProd reads members from "combinProdItems", so the
    /// two shapes cannot be swapped when serialized.
    /// </summary>
    public class S_CombinProd : S_Base
    {           
        [JsonProperty("items")]
        public S_CombinProdItem[] CombinProdItems { get; set; }
        [JsonProperty("prodId")]
        public string ProdId { get; set; }
        [JsonProperty("prodImgLargeUrl")]
        public string ProdImgLargeUrl { get; set; }
        [JsonProperty("prodImgSecondUrl")]
        public string ProdImgSecondUrl { get; set; }
        [JsonProperty("prodImgSmallUrl")]
        public string ProdImgSmallUrl { get; set; }
        [JsonProperty("prodName")]
        public string ProdName { get; set; }
        /// <summary>
        /// Prices are sent as strings; no numeric format is imposed here, so whatever text is set
        /// is serialized as it stands.
        /// </summary>
        [JsonProperty("prodPrice")]
        public string ProdPrice { get; set; }
        /// <summary>
        /// This type does not set Operator itself; the add and modify clients fill it from
        /// BaseManager.CurrentUserStoreName in their constructors, so an S_CombinProd created with
        /// new keeps it null unless a caller sets it.
        /// </summary>
        [JsonProperty("operator")]
        public string Operator { get; set; }
    }
    /// <summary>
    /// One member of a combined product as sent in a request: which product, how many, and the
    /// price it carries. All three are strings, so counts and prices travel as text.
    /// </summary>
    public class S_CombinProdItem 
    {
        [JsonProperty("presentPrice")]
        public string PresentPrice { get; set; }
        [JsonProperty("prodId")]
        public string ProdId { get; set; }
        [JsonProperty("prodNum")]
        public string ProdNum { get; set; }
    }
    /// <summary>
    /// Fetches one combined product by id; the generic arguments fix the request type to
    /// S67002CombinProd and the reply payload to a single CombinProd.
    /// </summary>
    public class W67002CombinProdDetailApiClient : BaseBradanexProductRestApiClient<S67002CombinProd, CombinProd>
    {
        public W67002CombinProdDetailApiClient()
        {
            // Sender is created once per client instance; the caller sets its prodId after
            // construction and before ExecutePost.
            Sender = GetSender();
        }
        /// <summary>
        /// Public and settable, so a caller may also replace the whole request object; ExecutePost
        /// posts whatever instance is here at call time.
        /// </summary>
        public S67002CombinProd Sender { get; set; }
        /// <summary>
        /// Fixed path this client targets; each client in this namespace overrides it with its own
        /// path.
        /// </summary>
        protected override string RestApiTag
        {
            get
            {
                return "/api/product/67002/v1/combinproduct/detail";
            }
        }
        /// <summary>
        /// Posts the current Sender and returns the base result wrapper typed to CombinProd;
        /// nothing is checked or changed before the call.
        /// </summary>
        public override R_Rest_InfoResult<CombinProd> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    /// <summary>
    /// Lists combined products page by page; the reply payload is an R_List of CombinProd rather
    /// than a single record.
    /// </summary>
    public class W67001CombinProdListApiClient:BaseBradanexProductRestApiClient<S67001CombinProdList, R_List<CombinProd>>
    {
        public W67001CombinProdListApiClient()
        {
            Sender = GetSender();
        }
        public S67001CombinProdList Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/product/67001/v1/combinproduct/list";
            }
        }
        /// <summary>
        /// Calls base.PostInfo explicitly, which reaches the same method as the unqualified call in
        /// the detail client as long as this class declares no PostInfo of its own.
        /// </summary>
        public override R_Rest_InfoResult<R_List<CombinProd>> ExecutePost()
        {
            return base.PostInfo(Sender);
        }
    }
    /// <summary>
    /// Detail request holding only the product id. The property has no JsonProperty attribute, so
    /// under default Newtonsoft naming the key is the property name itself, prodId.
    /// </summary>
    public class S67002CombinProd : S_Base
    {
        public string prodId { get; set; }
    }
    /// <summary>
    /// List filter and paging. prodName, prodSku and isInShelf are strings, so leaving one unset
    /// sends null under default serializer settings.
    /// </summary>
    public class S67001CombinProdList : S_Base
    {
        public string prodName { get; set; }
        public string prodSku { get; set; }
        /// <summary>
        /// pageNo and pageSize are ints that default to 0, so a caller that forgets to set them
        /// sends zeros rather than leaving the keys out.
        /// </summary>
        public int pageNo { get; set; }
        public int pageSize { get; set; }
        public string isInShelf { get; set; }        
    }
    /// <summary>
    /// One member product inside a CombinProd reply. It repeats most of CombinProd's fields and
    /// adds presentPrice, prodNum and expirationDate, but it has no poiCode, no shelfStatus and no
    /// nested member list.
    /// </summary>
    public class CombinProdItem
    {
        [JsonProperty("brandCode")]
        public string BrandCode { get; set; }
        [JsonProperty("brandId")]
        public string BrandId { get; set; }
        [JsonProperty("brandName")]
        public string BrandName { get; set; }
        [JsonProperty("catCode")]
        public string CatCode { get; set; }
        [JsonProperty("catName")]
        public string CatName { get; set; }
        [JsonProperty("compositePrice")]
        public string CompositePrice { get; set; }
        [JsonProperty("created")]
        public string Created { get; set; }
        [JsonProperty("createdBy")]
        public string CreatedBy { get; set; }
        [JsonProperty("deleteFlag")]
        public string DeleteFlag { get; set; }
        [JsonProperty("giftProdQuantity")]
        public string GiftProdQuantity { get; set; }
        [JsonProperty("giftProdSku")]
        public string GiftProdSku { get; set; }
        [JsonProperty("grp")]
        public string Grp { get; set; }
        /// <summary>
        /// hiddenPrice, isCombinationSku, salesVolume, sonProd, sort and teu are ints while every
        /// other field here is a string. Under default Newtonsoft settings, a missing key leaves 0
        /// and a JSON null for one of these throws during deserialization.
        /// </summary>
        [JsonProperty("hiddenPrice")]
        public int HiddenPrice { get; set; }
        [JsonProperty("isCombinationSku")]
        public int IsCombinationSku { get; set; }
        [JsonProperty("parentCatCode")]
        public string ParentCatCode { get; set; }
        [JsonProperty("parentCatName")]
        public string ParentCatName { get; set; }
        /// <summary>
        /// presentPrice appears only on member records, never on CombinProd. Like prodPrice it is a
        /// string, so any arithmetic needs parsing by the caller.
        /// </summary>
        [JsonProperty("presentPrice")]
        public string PresentPrice { get; set; }
        [JsonProperty("prodBarcode")]
        public string ProdBarcode { get; set; }
        [JsonProperty("prodColor")]
        public string ProdColor { get; set; }
        [JsonProperty("prodDetailDesc")]
        public string ProdDetailDesc { get; set; }
        [JsonProperty("prodDiscount")]
        public string ProdDiscount { get; set; }
        [JsonProperty("prodDiscountPrice")]
        public string ProdDiscountPrice { get; set; }
        [JsonProperty("prodEffect")]
        public string ProdEffect { get; set; }
        [JsonProperty("prodEndtime")]
        public string ProdEndtime { get; set; }
        [JsonProperty("prodGift")]
        public string ProdGift { get; set; }
        [JsonProperty("prodGrossweight")]
        public string ProdGrossweight { get; set; }
        [JsonProperty("prodId")]
        public string ProdId { get; set; }
        [JsonProperty("prodImgLargeName")]
        public string ProdImgLargeName { get; set; }
        [JsonProperty("prodImgLargeUrl")]
        public string ProdImgLargeUrl { get; set; }
        [JsonProperty("prodImgSecondName")]
        public string ProdImgSecondName { get; set; }
        [JsonProperty("prodImgSecondUrl")]
        public string ProdImgSecondUrl { get; set; }
        [JsonProperty("prodImgSmallName")]
        public string ProdImgSmallName { get; set; }
        [JsonProperty("prodImgSmallUrl")]
        public string ProdImgSmallUrl { get; set; }
        [JsonProperty("prodLimitQuantity")]
        public string ProdLimitQuantity { get; set; }
        [JsonProperty("prodMadein")]
        public string ProdMadein { get; set; }
        [JsonProperty("prodMatch")]
        public string ProdMatch { get; set; }
        [JsonProperty("prodMaterial")]
        public string ProdMaterial { get; set; }
        [JsonProperty("prodMemberPrice")]
        public string ProdMemberPrice { get; set; }
        [JsonProperty("prodNameEn")]
        public string ProdNameEn { get; set; }
        [JsonProperty("prodNameZh")]
        public string ProdNameZh { get; set; }
        [JsonProperty("prodNetweight")]
        public string ProdNetweight { get; set; }
        [JsonProperty("prodNo")]
        public string ProdNo { get; set; }
        /// <summary>
        /// Same key as S_CombinProdItem.ProdNum on the request side, so a reply member can be
        /// turned back into a request item by copying prodId, prodNum and presentPrice.
        /// </summary>
        [JsonProperty("prodNum")]
        public string ProdNum { get; set; }
        [JsonProperty("prodPicDetaildesc")]
        public string ProdPicDetaildesc { get; set; }
        [JsonProperty("prodPicPath")]
        public string ProdPicPath { get; set; }
        [JsonProperty("prodPicUse")]
        public string ProdPicUse { get; set; }
        [JsonProperty("prodPoint")]
        public string ProdPoint { get; set; }
        [JsonProperty("prodPrice")]
        public string ProdPrice { get; set; }
        [JsonProperty("prodPromotion")]
        public string ProdPromotion { get; set; }
        /// <summary>
        /// The key string must match the server's key character for character, including the
        /// doubled t. Renaming the C# property does not change what is read, but changing the
        /// attribute text does.
        /// </summary>
        [JsonProperty("prodPromotionEndttime")]
        public string ProdPromotionEndttime { get; set; }
        [JsonProperty("prodPromotionStarttime")]
        public string ProdPromotionStarttime { get; set; }
        [JsonProperty("prodQuantity")]
        public string ProdQuantity { get; set; }
        [JsonProperty("prodSaleQuantity")]
        public string ProdSaleQuantity { get; set; }
        [JsonProperty("prodSeason")]
        public string ProdSeason { get; set; }
        [JsonProperty("prodSimpleDesc")]
        public string ProdSimpleDesc { get; set; }
        [JsonProperty("prodSize")]
        public string ProdSize { get; set; }
        [JsonProperty("prodSku")]
        public string ProdSku { get; set; }
        [JsonProperty("prodStarttime")]
        public string ProdStarttime { get; set; }
        [JsonProperty("prodStatus")]
        public string ProdStatus { get; set; }
        [JsonProperty("prodStyle")]
        public string ProdStyle { get; set; }
        [JsonProperty("prodTrait")]
        public string ProdTrait { get; set; }
        [JsonProperty("prodType")]
        public string ProdType { get; set; }
        [JsonProperty("prodUnit")]
        public string ProdUnit { get; set; }
        [JsonProperty("prodUse")]
        public string ProdUse { get; set; }
        [JsonProperty("prodYear")]
        public string ProdYear { get; set; }
        [JsonProperty("remark")]
        public string Remark { get; set; }
        [JsonProperty("salesVolume")]
        public int SalesVolume { get; set; }
        [JsonProperty("skuTypeName")]
        public string SkuTypeName { get; set; }
        [JsonProperty("sonProd")]
        public int SonProd { get; set; }
        [JsonProperty("sort")]
        public int Sort { get; set; }
        [JsonProperty("tallLink")]
        public string TallLink { get; set; }
        [JsonProperty("teu")]
        public int Teu { get; set; }
        [JsonProperty("updated")]
        public string Updated { get; set; }
        [JsonProperty("updatedBy")]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Present only on member records; CombinProd has no such key, so this value is dropped if
        /// a member's fields are copied into a CombinProd.
        /// </summary>
        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }
    }
    /// <summary>
    /// Payload of the detail and list replies, with its members arriving under "combinProdItems" as
    /// CombinProdItem records. The shared fields are declared separately in each class rather than
    /// in a common base type, so a new field that applies to both must be added to both.
    /// </summary>
    public class CombinProd
    {
        [JsonProperty("brandCode")]
        public string BrandCode { get; set; }
        [JsonProperty("brandId")]
        public string BrandId { get; set; }
        [JsonProperty("brandName")]
        public string BrandName { get; set; }
        [JsonProperty("catCode")]
        public string CatCode { get; set; }
        [JsonProperty("catName")]
        public string CatName { get; set; }
        /// <summary>
        /// Nothing initializes this array, so it stays null rather than empty when the reply lacks
        /// the key; check it before iterating.
        /// </summary>
        [JsonProperty("combinProdItems")]
        public CombinProdItem[] CombinProdItems { get; set; }
        [JsonProperty("created")]
        public string Created { get; set; }
        [JsonProperty("createdBy")]
        public string CreatedBy { get; set; }
        [JsonProperty("deleteFlag")]
        public string DeleteFlag { get; set; }
        [JsonProperty("giftProdQuantity")]
        public string GiftProdQuantity { get; set; }
        [JsonProperty("giftProdSku")]
        public string GiftProdSku { get; set; }
        [JsonProperty("grp")]
        public string Grp { get; set; }
        /// <summary>
        /// Same int fields as in CombinProdItem, plus poiCode, with the same missing-is-zero and
        /// null-throws behaviour under default settings.
        /// </summary>
        [JsonProperty("hiddenPrice")]
        public int HiddenPrice { get; set; }
        [JsonProperty("isCombinationSku")]
        public int IsCombinationSku { get; set; }
        [JsonProperty("parentCatCode")]
        public string ParentCatCode { get; set; }
        [JsonProperty("parentCatName")]
        public string ParentCatName { get; set; }
        [JsonProperty("poiCode")]
        public int PoiCode { get; set; }
        [JsonProperty("prodBarcode")]
        public string ProdBarcode { get; set; }
        [JsonProperty("prodColor")]
        public string ProdColor { get; set; }
        [JsonProperty("prodDetailDesc")]
        public string ProdDetailDesc { get; set; }
        [JsonProperty("prodDiscount")]
        public string ProdDiscount { get; set; }
        [JsonProperty("prodDiscountPrice")]
        public string ProdDiscountPrice { get; set; }
        [JsonProperty("prodEffect")]
        public string ProdEffect { get; set; }
        [JsonProperty("prodEndtime")]
        public string ProdEndtime { get; set; }
        [JsonProperty("prodGift")]
        public string ProdGift { get; set; }
        [JsonProperty("prodGrossweight")]
        public string ProdGrossweight { get; set; }
        [JsonProperty("prodId")]
        public string ProdId { get; set; }
        [JsonProperty("prodImgLargeName")]
        public string ProdImgLargeName { get; set; }
        [JsonProperty("prodImgLargeUrl")]
        public string ProdImgLargeUrl { get; set; }
        [JsonProperty("prodImgSecondName")]
        public string ProdImgSecondName { get; set; }
        [JsonProperty("prodImgSecondUrl")]
        public string ProdImgSecondUrl { get; set; }
        [JsonProperty("prodImgSmallName")]
        public string ProdImgSmallName { get; set; }
        [JsonProperty("prodImgSmallUrl")]
        public string ProdImgSmallUrl { get; set; }
        [JsonProperty("prodLimitQuantity")]
        public string ProdLimitQuantity { get; set; }
        [JsonProperty("prodMadein")]
        public string ProdMadein { get; set; }
        [JsonProperty("prodMatch")]
        public string ProdMatch { get; set; }
        [JsonProperty("prodMaterial")]
        public string ProdMaterial { get; set; }
        [JsonProperty("prodMemberPrice")]
        public string ProdMemberPrice { get; set; }
        [JsonProperty("prodNameEn")]
        public string ProdNameEn { get; set; }
        [JsonProperty("prodNameZh")]
        public string ProdNameZh { get; set; }
        [JsonProperty("prodNetweight")]
        public string ProdNetweight { get; set; }
        [JsonProperty("prodNo")]
        public string ProdNo { get; set; }
        [JsonProperty("prodPicDetaildesc")]
        public string ProdPicDetaildesc { get; set; }
        [JsonProperty("prodPicPath")]
        public string ProdPicPath { get; set; }
        [JsonProperty("prodPicUse")]
        public string ProdPicUse { get; set; }
        [JsonProperty("prodPoint")]
        public string ProdPoint { get; set; }
        [JsonProperty("prodPrice")]
        public string ProdPrice { get; set; }
        [JsonProperty("prodPromotion")]
        public string ProdPromotion { get; set; }
        [JsonProperty("prodPromotionEndttime")]
        public string ProdPromotionEndttime { get; set; }
        [JsonProperty("prodPromotionStarttime")]
        public string ProdPromotionStarttime { get; set; }
        [JsonProperty("prodQuantity")]
        public string ProdQuantity { get; set; }
        [JsonProperty("prodSaleQuantity")]
        public string ProdSaleQuantity { get; set; }
        [JsonProperty("prodSeason")]
        public string ProdSeason { get; set; }
        [JsonProperty("prodSimpleDesc")]
        public string ProdSimpleDesc { get; set; }
        [JsonProperty("prodSize")]
        public string ProdSize { get; set; }
        [JsonProperty("prodSku")]
        public string ProdSku { get; set; }
        [JsonProperty("prodStarttime")]
        public string ProdStarttime { get; set; }
        [JsonProperty("prodStatus")]
        public string ProdStatus { get; set; }
        [JsonProperty("prodStyle")]
        public string ProdStyle { get; set; }
        [JsonProperty("prodTrait")]
        public string ProdTrait { get; set; }
        [JsonProperty("prodType")]
        public string ProdType { get; set; }
        [JsonProperty("prodUnit")]
        public string ProdUnit { get; set; }
        [JsonProperty("prodUse")]
        public string ProdUse { get; set; }
        [JsonProperty("prodYear")]
        public string ProdYear { get; set; }
        [JsonProperty("remark")]
        public string Remark { get; set; }
        [JsonProperty("salesVolume")]
        public int SalesVolume { get; set; }
        [JsonProperty("skuTypeName")]
        public string SkuTypeName { get; set; }
        [JsonProperty("sonProd")]
        public int SonProd { get; set; }
        [JsonProperty("sort")]
        public int Sort { get; set; }
        [JsonProperty("tallLink")]
        public string TallLink { get; set; }
        [JsonProperty("teu")]
        public int Teu { get; set; }
        [JsonProperty("updated")]
        public string Updated { get; set; }
        [JsonProperty("updatedBy")]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// 前台购物车里的商品状态 0正常 10已抢光 20超级币购买 30超级币不足 40积分购买, 50超级币与积分兑换购买,60限时折扣
        /// </summary>
        [JsonProperty("shelfStatus")]
        public string ShelfStatus { get; set; }       
    }
}
