using System.Windows;
using System.Windows.Controls;
using WelneTia.Common;
using WelneTia.Common.Utility;
using WelneTia.Model;
using QuavoTor.Commands;
using QuavoTor.Common.Utility;
using QuavoTor.Common.Wpf.Adorners;
using QuavoTor.Model.Entity.Request;
using QuavoTor.Service.Diaglog;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using WelneTia.ViewModel;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Entity.Response;
using QuavoTor.View;
using QuavoTor.Model.Bindable.Entity;
using QuavoTor.Common;
using WelneTia.Service.GoodReceiving;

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
            DataContext = new CustomPrintTemplateViewModel();
        }

    }
}
