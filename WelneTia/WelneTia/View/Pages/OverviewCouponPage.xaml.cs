/*
 * A popup preview that binds the delivered info and maps the delivered key to a highlight area.
 * OnConfirm always returns true.
 */
using System;
using System.Threading.Tasks;
using QuavoTor.Model.Bindable;
using QuavoTor.View;
using WelneTia.Model.Bindable;
using WelneTia.View.Controls;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 优惠券预览：按券的样子显示新建或查看中的优惠券，Key为要突出的区域（OverviewCouponShowType）
    /// </summary>
    public partial class OverviewCouponPage : BasePopPage
    {
        public OverviewCouponPage()
        {
            InitializeComponent();
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            DataContext = deliver?.Info;
            // The key must parse as an OverviewCouponShowType name or number, otherwise no
            // highlight is set. The value is converted through its integer, so both enums must
            // keep matching numbers.
            if (Enum.TryParse(deliver?.Key, out OverviewCouponShowType showType))
            {
                CouponCtrl.Highlight = (HighlightAreaType)(int)showType;
            }
        }

        public override Task<bool> OnConfirm()
        {
            return Task.FromResult(true);
        }
    }
}
