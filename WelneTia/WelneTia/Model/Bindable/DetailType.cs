/*
 * Codes for the type field of bill summary details. The explicit values 0 to 12 are the codes
 * themselves, so the members must keep their numbers.
 */
namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 账单汇总明细的款项类型（明细的 type）
    /// </summary>
    public enum DetailType
    {
        D0Hk = 0,
        D1Hxdyhcb = 1,
        D2Hdhyhcb = 2,
        D3Ppyhcb = 3,
        D4Sjljje = 4,
        D5Dcje = 5,
        D6Ptddfwf = 6,
        D7Dhhfwf = 7,
        D8Tz = 8,
        D9Yckk = 9,
        D10Jxssxf = 10,
        D11Zqfwf = 11,
        D12Zzfwf = 12
    }
}
