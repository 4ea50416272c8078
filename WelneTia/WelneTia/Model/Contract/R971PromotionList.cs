namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 促销列表返回数据对象
    /// </summary>
    public class R971PromotionList
    {
        //列表数据
        public PromotionBrand[] list { get; set; }
    }
}
