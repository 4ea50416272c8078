/*
 * Page parameters for printing, holding one callback per print type for when printing finishes.
 */
using System;
using System.Collections.Generic;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 打印参数：打印完成后按打印类型回调
    /// </summary>
    public class DeliverPrintActionModel : DeliverModel
    {
        /// <summary>
        /// The dictionary is created once and has no setter; callers add entries keyed by print
        /// type.
        /// </summary>
        public Dictionary<string, Action<bool>> PrinComplatedAction { get; } = new Dictionary<string, Action<bool>>();
    }
}
