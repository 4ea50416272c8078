/*
 * Page for creating a product group that binds to a new CreateProductGroupViewModel once the XAML
 * components are built; the code-behind adds no handlers of its own.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using WelneTia.Model.Bindable;
using QuavoTor.View;
using WelneTia.Model;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// CreateProductGroupPage.xaml 的交互逻辑
    /// </summary>
    public partial class CreateProductGroupPage  : BasePage
    {
        
        public CreateProductGroupPage()
        {
            InitializeComponent();

            DataContext = new CreateProductGroupViewModel();
        }

      
    }
}
