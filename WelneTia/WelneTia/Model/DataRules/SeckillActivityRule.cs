/*
 * Checks each row of a flash-sale BindingGroup in order. SeckillPrice must be a number from 1 to
 * 10000, SeckillStockTotal an integer from 1 to 10000, and StoreLimitMaxNum an integer from 1 to
 * 100. The first failing field gets its message stored in ErrorMessage and raised through
 * OnErrorChanged, and it is rewritten to a default inside BeginEdit/CommitEdit. The rule then
 * returns an invalid result right away, leaving later fields and rows unchecked until the next
 * run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Logic;

namespace WelneTia.Model.DataRules
{
    /// <summary>
    /// 价格校验方式
    /// </summary>
    public class SeckillActivityRule : ValidationRule
    {
        /// <summary>
        /// Holds the text of the most recent failure. It is not cleared when a later validation
        /// passes.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// 校验方式
        /// </summary>
        public List<Func<object, bool>> VerifyFunc { get; set; } = new List<Func<object, bool>>();

        public delegate void OnError(string errorMsg);
        public event OnError OnErrorChanged;

        public SeckillActivityRule()
        {
            // Running at UpdatedValue means the source objects already carry the user's edits when
            // Validate reads them.
            ValidationStep = ValidationStep.UpdatedValue;
        }

        public bool IsError { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value is BindingGroup)
            {
                BindingGroup bindGroup = (BindingGroup)value;



                // Rows are cast to ShowProdModel without a type check, so the group must hold only
                // ShowProdModel items.
                foreach (var shouPromotion in bindGroup.Items)
                {
                    //修改过的商品价格为非数字
                    double item;
                    // An unparsable price such as "abc" is replaced with "1", the lower bound.
                    if (!double.TryParse(((ShowProdModel)shouPromotion).SeckillPrice, out item))
                    {
                        ErrorMessage = string.Format("商品秒杀价格必须为有效数字");
                        OnErrorChanged?.Invoke(ErrorMessage);
                        
                            bindGroup.BeginEdit();
                            ((ShowProdModel)shouPromotion).SeckillPrice = "1";
                            bindGroup.CommitEdit();
                        
                        return new ValidationResult(false, ErrorMessage);
                    }
                    // A price that parses but lies out of range, such as 0.5 or 20000, falls back
                    // to the row's regular Price rather than to 1.
                    if (item < 1 || item > 10000)
                    {
                        ErrorMessage = string.Format("商品秒杀价格区间为1-10000元");
                        OnErrorChanged?.Invoke(ErrorMessage);
                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).SeckillPrice = ((ShowProdModel)shouPromotion).Price.ToString();
                        bindGroup.CommitEdit();
                        return new ValidationResult(false, ErrorMessage);
                    }
                    //修改过的商品数量为非数字或者不合法的数字（0、小数）
                    int itemCount;//具体数量
                    // Decimal or text stock such as "2.5" fails int parsing and is reset to "1".
                    if (!int.TryParse(((ShowProdModel)shouPromotion).SeckillStockTotal, out itemCount))
                    {
                        ErrorMessage = string.Format("秒杀总库存必须为有效数字");
                        OnErrorChanged?.Invoke(ErrorMessage);

                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).SeckillStockTotal = "1";
                        bindGroup.CommitEdit();
                        return new ValidationResult(false, ErrorMessage);
                    }
                    // Stock must stay within 1 to 10000, so "0" and "10001" both become "1".
                    if (itemCount < 1 || itemCount > 10000)
                    {
                        ErrorMessage = string.Format("秒杀总库存可设置区间为1-10000件");
                        OnErrorChanged?.Invoke(ErrorMessage);

                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).SeckillStockTotal = "1";
                        bindGroup.CommitEdit();
                        return new ValidationResult(false, ErrorMessage);
                    }
                    //修改过的商品数量为非数字或者不合法的数字（0、小数）
                    int StoreCount;//具体数量
                    // The per-store limit follows the same parse rule, and a failure resets it to
                    // "1".
                    if (!int.TryParse(((ShowProdModel)shouPromotion).StoreLimitMaxNum, out StoreCount))
                    {
                        ErrorMessage = string.Format("门店限购数量必须为有效数字");
                        OnErrorChanged?.Invoke(ErrorMessage);

                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).StoreLimitMaxNum = "1";
                        bindGroup.CommitEdit();
                        return new ValidationResult(false, ErrorMessage);
                    }
                    // The limit range is narrower than the stock range: 101 fails here although it
                    // would pass the stock check.
                    if (StoreCount < 1 || StoreCount > 100)
                    {
                        ErrorMessage = string.Format("门店限购数量可设置区间为1-100件");
                        OnErrorChanged?.Invoke(ErrorMessage);

                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).StoreLimitMaxNum = "1";
                        bindGroup.CommitEdit();
                        return new ValidationResult(false, ErrorMessage);
                    }
                }
            }
            // Valid only when every row passes every check, or when value is not a BindingGroup.
            return ValidationResult.ValidResult;
        }
    }
}
