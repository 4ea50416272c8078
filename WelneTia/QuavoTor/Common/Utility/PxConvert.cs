/*
 * Converts lengths between centimetres, WPF pixels and hundredths of an inch.
 */
namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 长度换算：WPF 的 px 为 1/96 英寸
    /// </summary>
    public static class PxConvert
    {
        private const double CmPerInch = 2.54;
        private const double PxPerInch = 96;

        public static double ConvertCm2Px(double cm)
        {
            // 1 cm gives 1 / 2.54 × 96 ≈ 37.8 px.
            return cm / CmPerInch * PxPerInch;
        }

        public static double ConvertPx2Cm(double px)
        {
            // 96 px gives 2.54 cm.
            return px / PxPerInch * CmPerInch;
        }

        /// <summary>
        /// 厘米换算为百分之一英寸（System.Drawing 纸张尺寸的单位）
        /// </summary>
        public static double ConvertCm2Inch(double cm)
        {
            // 2.54 cm gives 100.
            return cm / CmPerInch * 100;
        }
    }
}
