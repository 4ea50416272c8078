namespace QuavoTor.Service.Printer
{
    /// <summary>
    /// 打印数据类型
    /// </summary>
    public enum PrintDataType
    {
        /// <summary>
        /// 只订单数据
        /// </summary>
        OnlyOrder = 1,
        /// <summary>
        /// 只有汇总数据
        /// </summary>
        OnlySummary = 2,
        /// <summary>
        /// 两个数据都打印
        /// </summary>
        OrderAndSummary = 3
    }
}
