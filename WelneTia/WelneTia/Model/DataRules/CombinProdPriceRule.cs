/*
 * Checks the rows of a bundled-product BindingGroup one by one. Each row's CombinItemPrice must be
 * a number from 0.01 to 1.5 times its Price, or exactly 0 when Price is 0, and its ProdCount an
 * integer from 1 to 5000. The first check that fails stores its message in ErrorMessage, raises
 * OnErrorChanged, writes a default back into that row inside BeginEdit/CommitEdit and returns at
 * once, so later rows wait for the next validation. Values that are not a BindingGroup pass
 * unchecked.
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
    public class CombinProdPriceRule : ValidationRule
    {
        /// <summary>
        /// Holds the text of the most recent failure. It is set before OnErrorChanged is raised and
        /// is not reset to empty when a later validation passes.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// 校验方式
        /// </summary>
        public List<Func<object, bool>> VerifyFunc { get; set; } = new List<Func<object, bool>>();

        public delegate void OnError(string errorMsg);
        /// <summary>
        /// Raised with the same text as ErrorMessage on every failed check, before the row's value
        /// is restored.
        /// </summary>
        public event OnError OnErrorChanged;

        public CombinProdPriceRule()
        {
            // UpdatedValue makes WPF run the rule after the edited values have reached the source,
            // so the items read below already hold what the user typed.
            ValidationStep = ValidationStep.UpdatedValue;
        }

        public bool IsError { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value is BindingGroup)
            {
                BindingGroup bindGroup = (BindingGroup)value;
                foreach (var shouPromotion in bindGroup.Items)
                {
                    //修改过的商品价格
                    var ShouProdAmmount = ((ShowProdModel)shouPromotion).Price * 1.5;
                    // The accepted price range runs from ShouAmmount to ShouProdAmmount. For Price
                    // 10 that is 0.01 to 15.
                    double ShouAmmount = 0.01;
                    //修改过的商品价格为非数字
                    double ItemPrice;

                    // A non-numeric price is replaced by the row's Price as text. For example,
                    // "abc" with Price 10 becomes "10".
                    if (!double.TryParse(((ShowProdModel)shouPromotion).CombinItemPrice, out ItemPrice))
                    {
                        ErrorMessage = string.Format($"商品价格只能为数字");
                        OnErrorChanged?.Invoke(ErrorMessage);

                        // The restore runs between BeginEdit and CommitEdit so the group commits
                        // the corrected value as one edit.
                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).CombinItemPrice = ((ShowProdModel)shouPromotion).Price.ToString();
                        bindGroup.CommitEdit();
                        return new ValidationResult(true, ErrorMessage);
                    }
                    //查看是否为赠品
                   
                    if (((ShowProdModel)shouPromotion).Price == 0)
                    {
                        // Price 0 marks a gift row, which accepts only 0. Any other price is set
                        // back to "0". A row typed as 0 continues straight to the next item,
                        // skipping the range and quantity checks below.
                        bindGroup.SharesProposedValues = false;
                        if (ItemPrice == 0)
                            continue;
                        else
                        {
                            bindGroup.BeginEdit();
                            ((ShowProdModel)shouPromotion).CombinItemPrice = ((ShowProdModel)shouPromotion).Price.ToString();
                            bindGroup.CommitEdit();
                            return new ValidationResult(true, ErrorMessage);
                        }
                    }
                    // Example: Price 10 with 16 typed gives 16 > 15, so the message reads
                    // 该商品可修改的价格区间为0.01-15元 and the price returns to "10". A typed 0 on a non-gift
                    // row also fails, because it is below 0.01.
                    if (ItemPrice < ShouAmmount || ItemPrice > ShouProdAmmount)
                    {
                        ErrorMessage = string.Format($"该商品可修改的价格区间为{ShouAmmount}-{ShouProdAmmount}元");
                        OnErrorChanged?.Invoke(ErrorMessage);
                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).CombinItemPrice = (((ShowProdModel)shouPromotion).Price).ToString();
                        bindGroup.CommitEdit();
                        return new ValidationResult(true, ErrorMessage);
                    }
                    //修改过的商品数量为非数字
                    int itemCount;//具体数量
                    // The quantity must parse as an int and be positive. "0", "-2" or "1.5" fail
                    // and fall back to the product's ProdQuantity, or to "1" when CombinProdInfo
                    // or its quantity is null.
                    if (!int.TryParse(((ShowProdModel)shouPromotion).ProdCount, out itemCount) || itemCount <= 0)
                    {
                        ErrorMessage = "商品数量只能为有效数字";
                        OnErrorChanged?.Invoke(ErrorMessage);

                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).ProdCount = ((ShowProdModel)shouPromotion).CombinProdInfo?.ProdQuantity ?? "1";
                        bindGroup.CommitEdit();
                        return new ValidationResult(true, ErrorMessage);
                    }
                    //商品数量的最大上限为5000，不再去判断总数了
                    if (itemCount > 5000)
                    {
                        // A quantity over 5000 falls back to ProdQuantity, using "5000" only when
                        // that is null.
                        ErrorMessage = "商品数量不能大于5000件";
                        OnErrorChanged?.Invoke(ErrorMessage);

                        bindGroup.BeginEdit();
                        ((ShowProdModel)shouPromotion).ProdCount = ((ShowProdModel)shouPromotion).CombinProdInfo?.ProdQuantity ?? "5000";
                        bindGroup.CommitEdit();
                        return new ValidationResult(true, ErrorMessage);
                    }
                }
            }
            // Reached when every row passes, or when value is not a BindingGroup.
            return ValidationResult.ValidResult;
        }
    }
}
