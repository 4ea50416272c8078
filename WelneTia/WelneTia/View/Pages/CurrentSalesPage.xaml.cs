/*
 * Code-behind for a WPF page derived from BasePage, adding no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// CurrentSalesPage.xaml 的交互逻辑
    /// </summary>
    public partial class CurrentSalesPage : QuavoTor.View.BasePage
    {
        public CurrentSalesPage()
        {
            // Loads the XAML markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
