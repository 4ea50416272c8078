using System.Collections.Generic;

using Newtonsoft.Json;
using QuavoTor.Model;
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    /// 爆款接口
    public class S989HotSale : S_Base
    {
         /// 操作状态---- query 查询爆品    、  update 更新
         public string opType { get; set; }
         
         /// 产品ID列表
         public IList<string> prodIds { get; set; }
    }
}
