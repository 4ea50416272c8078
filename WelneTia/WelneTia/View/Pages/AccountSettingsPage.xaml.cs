/*
 * Code-behind for a WPF page derived from BasePage; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// AccountSettingsPage.xaml 的交互逻辑
    /// </summary>
    public partial class AccountSettingsPage : QuavoTor.View.BasePage
    {
        public AccountSettingsPage()
        {
            InitializeComponent();
        }
    }
}
