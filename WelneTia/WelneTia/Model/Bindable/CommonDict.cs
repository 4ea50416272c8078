namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 公共字典名（首字母小写即为字典键，如 billingStatus）
    /// </summary>
    public enum CommonDict
    {
        BillingStatus,
        WeekOrderStatus,
        WaterType
    }
}
