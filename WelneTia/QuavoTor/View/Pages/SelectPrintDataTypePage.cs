/*
 * Code-behind for a BasePopPage-derived page that loads its XAML content and binds it to a new
 * SelectPrintDataTypeViewModel.
 */
using System.Windows;
using QuavoTor.ViewModel;

namespace QuavoTor.View.Pages
{
    /// <summary>
    ///     SelectPrintDataTypePage.xaml 的交互逻辑
    /// </summary>
    public partial class SelectPrintDataTypePage  : BasePopPage
    {
        public SelectPrintDataTypePage()
        {
            InitializeComponent();
            // Each page instance creates its own view model, so no binding state is shared between
            // instances.
            this.DataContext = new SelectPrintDataTypeViewModel();
        }

    }
}
