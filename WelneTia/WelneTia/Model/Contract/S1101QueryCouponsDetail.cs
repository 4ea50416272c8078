using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
   /// <summary>
    /// 查询优惠券明细
    /// </summary>
    public class S1101QueryCouponsDetail : S_Base
    {
       /// <summary>
       /// 用户id
        /// </summary>
        public string userId { get; set; }
    }
}
