/*
 * Print window whose bindings resolve against a new DealerPrintViewModel created for each window
 * instance, after its XAML is loaded.
 */
using System.Windows.Controls;
using QuavoTor.View;
using WelneTia.Model;
using WelneTia.Service;
using WelneTia.ViewModel;
using QuavoTor.ViewModel;

namespace WelneTia.View
{
    /// <summary>
    /// PrintWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrintWindow : BaseWindow
    {
    
        public PrintWindow()
        {
            InitializeComponent();
            DataContext= new DealerPrintViewModel();
        }
    }
}
