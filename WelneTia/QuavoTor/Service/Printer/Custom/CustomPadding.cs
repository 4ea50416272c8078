using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using QuavoTor.Common.Utility;

namespace QuavoTor.Service.Printer.Custom
{
    /// <summary>
    /// 打印页边距（px），保存在程序设置的 Consts.PRINT_PADDING 中，格式“上,下,左,右”
    /// </summary>
    public class CustomPadding
    {
        public double Top { get; set; } = Consts.Paper_DeadZone;

        public double Bottom { get; set; } = Consts.Paper_DeadZone;

        public double Left { get; set; } = Consts.Paper_DeadZone;

        public double Right { get; set; } = Consts.Paper_DeadZone;

        /// <summary>
        /// 每页重复的表头高度（px），首次分页时量得
        /// </summary>
        public double HeaderHeight { get; set; }

        /// <summary>
        /// 表头文档的页边距
        /// </summary>
        public Thickness GetHeaderThickness(bool hasFooter)
        {
            return new Thickness(Left, Top, Right, Bottom + (hasFooter ? Consts.Paper_FootZone : 0));
        }

        /// <summary>
        /// 正文文档的页边距：上边留出表头，hasFooter 时下边留出页码
        /// </summary>
        public Thickness GetContentThickness(bool hasFooter)
        {
            return new Thickness(Left, Top + HeaderHeight, Right, Bottom + (hasFooter ? Consts.Paper_FootZone : 0));
        }

        public void SavePaddingToFile()
        {
            CommonHelper.SaveConfigToFile(Consts.PRINT_PADDING, string.Join(",", new[] { Top, Bottom, Left, Right }.Select(p => p.ToString(CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// 读取保存的页边距；没有或格式不对时用默认值
        /// </summary>
        public void LoadPaddingFromFile()
        {
            var values = (CommonHelper.GetConfigFromFile(Consts.PRINT_PADDING) ?? string.Empty).Split(',');
            double[] padding = new double[4];
            if (values.Length != 4 || values.Where((v, i) => !double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out padding[i]) || padding[i] < 0).Any())
            {
                padding = new[] { Consts.Paper_DeadZone, Consts.Paper_DeadZone, Consts.Paper_DeadZone, Consts.Paper_DeadZone };
            }
            Top = padding[0];
            Bottom = padding[1];
            Left = padding[2];
            Right = padding[3];
        }
    }
}
