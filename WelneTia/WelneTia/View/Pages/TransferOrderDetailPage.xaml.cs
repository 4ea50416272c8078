/*
 * Pop-up page bound to a new TransferOrderDetailViewModel, which is set right after the XAML
 * components are initialized.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using WelneTia.Model.Bindable;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// TransferOrderDetailPage.xaml 的交互逻辑
    /// </summary>
    public partial class TransferOrderDetailPage : BasePopPage
    {
        public TransferOrderDetailPage()
        {
            InitializeComponent();
            DataContext = new TransferOrderDetailViewModel();

        }
    }
}
