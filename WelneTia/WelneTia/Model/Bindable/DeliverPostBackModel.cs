using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 弹出的选择页面把选择结果写回BackInfo
    /// </summary>
    public class DeliverPostBackModel : DeliverModel
    {
        /// <summary>
        /// 返回的选择结果
        /// </summary>
        public object BackInfo { get; set; }

        /// <summary>
        /// 门店列表用于更换门店
        /// </summary>
        public bool IsExchangeStoreList { get; set; }
    }
}
