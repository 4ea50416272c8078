/*
 * Pop-up page that only builds its XAML layout and binds it to a new CustomPrintTemplateViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.Common;
using QuavoTor.Common.Utility;
using WelneTia.Model;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Diaglog;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using WelneTia.ViewModel;
using QuavoTor.Model.Bindable;
using QuavoTor.View;
using QuavoTor.Common;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// CustomPrintTemplatePage.xaml 的交互逻辑
    /// </summary>
    public partial class CustomPrintTemplatePage : BasePopPage
    {
        public CustomPrintTemplatePage()
        { 
            InitializeComponent();
            // DataContext is set after InitializeComponent, so the XAML bindings resolve against
            // this view model once it is assigned, and each page instance gets its own.
            DataContext = new CustomPrintTemplateViewModel();
        }

    }
}
