/*
 * Code-behind for a pop-up page that sets a new ModifyPromotionViewModel as binding source in its
 * constructor, not on load.
 */
using System.Windows;
using WelneTia.ViewModel.Pages;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// ModifyPromotionPage.xaml 的交互逻辑
    /// </summary>
    public partial class ModifyPromotionPage : BasePopPage
    {
        public ModifyPromotionPage()
        {
            InitializeComponent();
            DataContext =  new ModifyPromotionViewModel();
        }
    }
}
