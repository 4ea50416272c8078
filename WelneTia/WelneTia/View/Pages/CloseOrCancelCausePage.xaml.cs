/*
 * Loads this BasePopPage's controls from XAML and binds them to a new CloseOrCancelCauseViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// CloseOrCancelCausePage.xaml 的交互逻辑
    /// </summary>
    public partial class CloseOrCancelCausePage : BasePopPage
    {
        public CloseOrCancelCausePage()
        {
            // Creates the controls declared in CloseOrCancelCausePage.xaml, which the view model's
            // bindings then target.
            InitializeComponent();
            this.DataContext = new CloseOrCancelCauseViewModel();
        }
    }
}
