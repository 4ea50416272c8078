/*
 * A popup page that binds the delivered info object once the page has loaded.
 */
using System.Windows;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BillingSpecialInfoPage.xaml 的交互逻辑
    /// </summary>
    public partial class BillingSpecialInfoPage : BasePopPage
    {
        public BillingSpecialInfoPage()
        {
            InitializeComponent();
            this.Loaded += BillingSpecialInfoPage_Loaded;
        }

        /// <summary>
        /// 显示传入的开票信息（ShowBillinginfoModel）
        /// </summary>
        void BillingSpecialInfoPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Binding happens at Loaded rather than in the constructor. If no deliver context was
            // set, the DataContext stays unset.
            if (null != this.DeliverContext)
            {
                this.DataContext = this.DeliverContext.Info;
            }
        }
    }
}
