/*
 * Pop-up page that loads its XAML and binds to a new SelectProdViewModel, with no page-level
 * overrides.
 */
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.Model.Bindable;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 选择货品弹出页面
    /// </summary>
    public partial class SelectProdPage : BasePopPage
    {
        public SelectProdPage()
        {
            InitializeComponent();
            DataContext = new SelectProdViewModel();
        }
    }
}
