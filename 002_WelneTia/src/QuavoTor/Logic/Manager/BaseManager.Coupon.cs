using System.Collections.Generic;
using WelneTia.Model.Bindable;

namespace QuavoTor.Logic.Manager
{
    public static partial class BaseManager
    {
        /// <summary>
        /// 优惠券模板列表最近取得的一页，编辑券时按 id 找回所选的券
        /// </summary>
        public static List<ShowCouponRefactorModel> FullCouponList { get; set; }
    }
}
