/*
 * Wraps WPF visuals in one fixed-size FixedPage held inside a PageContent, so they can be printed;
 * the constructor sets the page size, and each CreateFixedPageContent call adds one more visual to
 * that same page.
 */
using System.Windows.Documents;
using System.Windows.Markup;

namespace QuavoTor.Common.Utility
{
    public class CustomFixedPage
    {

        //创建Page内容器
        public PageContent pageContent = new PageContent();

        //创建FixPage标准容器
        public FixedPage fixedPage = new FixedPage();

        //初始化打单标准容器参数，即打印环境
        public CustomFixedPage(double pageWidth, double pageHeight)
        {

            //设置Page标准参数
            fixedPage.Width = pageWidth;
            fixedPage.Height = pageHeight;

        }

        //创建单元
        public PageContent CreateFixedPageContent(System.Windows.UIElement visual)
        {
            
            //设置单元的布局
            FixedPage.SetLeft(visual, 0);
            FixedPage.SetTop(visual, 0);
            //Add进去
            fixedPage.Children.Add(visual);

            //定义好大小
            System.Windows.Size pageSize = new System.Windows.Size(fixedPage.Width, fixedPage.Height);
            //根据布局器重新定义页面
            fixedPage.Measure(pageSize);
            //定义了当前的矩形
            fixedPage.Arrange(new System.Windows.Rect(new System.Windows.Point(), pageSize));
            fixedPage.UpdateLayout();

            //将标准容器加载到Page容器当中
            if (pageContent.Child == null)
                ((IAddChild)pageContent).AddChild(fixedPage);

            return pageContent;
        }






    }
}
