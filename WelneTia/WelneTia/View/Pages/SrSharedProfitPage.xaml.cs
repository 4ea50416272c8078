/*
 * A popup page that loads its XAML and binds a new SrSharedProfitViewModel created with it.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 业代分润设置（弹窗，Info 为业代列表的一行）
    /// </summary>
    public partial class SrSharedProfitPage : BasePopPage
    {
        public SrSharedProfitPage()
        {
            InitializeComponent();
            DataContext = new SrSharedProfitViewModel();
        }
    }
}
