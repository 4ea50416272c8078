/*
 * Extends the post-back model, so the selected staff come back through BackInfo.
 */
using System.Collections.Generic;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 选择业务员：是否多选，已选业务员编码
    /// </summary>
    public class DeliverPostBackSrModel : DeliverPostBackModel
    {
        public bool IsMultiple { get; set; }

        public List<string> SrCodeList { get; set; }
    }
}
