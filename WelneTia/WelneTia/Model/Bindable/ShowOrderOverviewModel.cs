using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 首页订单概况的一项
    /// </summary>
    public class ShowOrderOverviewModel : BaseModel
    {
    }
}
