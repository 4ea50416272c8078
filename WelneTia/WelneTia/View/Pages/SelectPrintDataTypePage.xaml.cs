/*
 * Pop-up page that builds itself from XAML and binds to a new SelectPrintDataTypeViewModel,
 * overriding no confirm, cancel or init behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 单据是否含遍码数据选择页
    /// </summary>
    public partial class SelectPrintDataTypePage : BasePopPage
    {
        public SelectPrintDataTypePage()
        {
            InitializeComponent();
            DataContext = new SelectPrintDataTypeViewModel();
        }
    }
}
