/*
 * Code-behind for a WPF page derived from BasePage, whose constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// WarnMsgPage.xaml 的交互逻辑
    /// </summary>
    public partial class WarnMsgPage : QuavoTor.View.BasePage
    {
        public WarnMsgPage()
        {
            InitializeComponent();
        }

    }
}
