/*
 * Two WPF template selectors each pick a DataTemplate for an item by turning one of its properties
 * into a string and looking up a resource with that key, starting from the container. A wrong item
 * type, a container that is not a FrameworkElement, or a missing key each give null.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// 按优惠券等级的名称查找对应的数据模板
    /// </summary>
    public class CouponTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            //获取传过来的类型
            var goodsType = item as ShowCouponGradeModel;

            DataTemplate template = null;

            // Both casts must succeed, or null is returned without any lookup.
            if (goodsType != null && element != null)
            {
                //TryFindResource查找选择的元素
                template =
                    element.TryFindResource(goodsType.CouponGrade.ToString()) as DataTemplate;
            }
            return template;
        }
    }

    /// <summary>
    /// 按秒杀活动模板的名称查找对应的数据模板
    /// </summary>
    public class SeckillTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            var goodsType = item as ShowSeckillActivityModel;

            DataTemplate template = null;

            if (goodsType != null && element != null)
            {
                // The XAML resource key must match the text of SeckillTemplate exactly.
                template =
                    element.TryFindResource(goodsType.SeckillTemplate.ToString()) as DataTemplate;
            }
            return template;
        }
    }
}
