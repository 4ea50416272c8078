namespace WelneTia.View.Controls
{
    /// <summary>
    /// None is 0, the default.
    /// </summary>
    public enum HighlightAreaType
    {
        None = 0,
        /// <summary>
        /// 折扣金额
        /// </summary>
        Discount = 1,
        /// <summary>
        /// 主标题
        /// </summary>
        Title = 2,
        /// <summary>
        /// 详细
        /// </summary>
        Detail = 3
    }
}
