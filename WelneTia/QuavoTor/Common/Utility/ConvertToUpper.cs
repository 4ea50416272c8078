/*
 * Turns a decimal amount into Chinese uppercase money text. The value is rounded to whole fen and
 * split into yuan, jiao and fen. Integer spells the yuan part in four-digit sections with digit
 * units and section names.
 */
using System;
using System.Text;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 金额转为中文大写，如 1203.5 为“壹仟贰佰零叁元伍角”
    /// </summary>
    public static class ConvertToUpper
    {
        private const string Digits = "零壹贰叁肆伍陆柒捌玖";
        private static readonly string[] Units = { "", "拾", "佰", "仟" };
        private static readonly string[] Sections = { "", "万", "亿", "万亿" };

        /// <summary>
        /// 数字文字转大写金额，不是数字时返回空
        /// </summary>
        public static string Convert(string number)
        {
            decimal value;
            if (!decimal.TryParse(number, out value))
                return string.Empty;
            var text = new StringBuilder();
            if (value < 0)
            {
                text.Append("负");
                value = -value;
            }
            // Rounds half away from zero: 12.345 gives 1235 fen, so yuan 12, jiao 3, fen 5.
            var cents = (long)Math.Round(value * 100, MidpointRounding.AwayFromZero);
            var yuan = cents / 100;
            int jiao = (int)(cents / 10 % 10), fen = (int)(cents % 10);
            text.Append(Integer(yuan)).Append("元");
            if (jiao == 0 && fen == 0)
                return text.Append("整").ToString();
            // A zero jiao before fen reads 零 only when there is some yuan: 100.05 gives 壹佰元零伍分,
            // while 0.05 gives 零元伍分.
            if (jiao > 0)
                text.Append(Digits[jiao]).Append("角");
            else if (yuan > 0)
                text.Append("零");
            if (fen > 0)
                text.Append(Digits[fen]).Append("分");
            return text.ToString();
        }

        /// <summary>
        /// 整数部分：每四位一节，节内及节间的多个零只读一个
        /// </summary>
        private static string Integer(long number)
        {
            if (number == 0)
                return "零";
            var text = new StringBuilder();
            bool zero = false;
            for (int section = Sections.Length - 1; section >= 0; section--)
            {
                var part = (int)(number / (long)Math.Pow(10000, section) % 10000);
                if (part == 0)
                {
                    // A whole zero section only marks a gap before a later non-zero section:
                    // 100000000 ends as 壹亿 with no trailing 零.
                    zero = text.Length > 0;
                    continue;
                }
                // Also reads 零 when a later section has fewer than four digits: 10001 gives 壹万零壹.
                if (zero || (text.Length > 0 && part < 1000))
                    text.Append("零");
                zero = false;
                bool started = false;
                for (int i = 3; i >= 0; i--)
                {
                    int d = part / (int)Math.Pow(10, i) % 10;
                    if (d == 0)
                    {
                        // Zeros before a section's first digit are dropped, and inner zeros
                        // collapse into one 零 before the next digit, so 1001 gives 壹仟零壹.
                        zero = started;
                        continue;
                    }
                    started = true;
                    if (zero)
                        text.Append("零");
                    zero = false;
                    text.Append(Digits[d]).Append(Units[i]);
                }
                text.Append(Sections[section]);
                zero = false;
            }
            return text.ToString();
        }
    }
}
