/*
 * Code-behind for the home window. It routes selections in the sub-menu bar into the home view
 * model's item-selection command, so they behave like picks in the menu tree.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor;
using QuavoTor.View;
using QuavoTor.ViewModel;

namespace WelneTia.View
{
    /// <summary>
    /// 主页窗口：左侧菜单树，右侧内页；视图模型是定位器的 Home（DealerHomeViewModel）
    /// </summary>
    public partial class HomeWindow : BaseWindow
    {
        public HomeWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 子菜单栏：点选的子菜单如同在菜单树上点选一样打开
        /// </summary>
        private void SubMenuBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var home = (HomeViewModel)DataContext;
            var sub = ((ListBox)sender).SelectedItem as SubMenu;
            // A null selection, or the sub-menu the view model already holds as selected, does not
            // run the command again.
            if (sub != null && sub != home.SeletedSubMenu)
            {
                // The sub-menu is passed as the new value of the event args, the way a tree
                // selection change would carry it.
                home.ItemSelectedCmd.Execute(new RoutedPropertyChangedEventArgs<object>(null, sub));
            }
        }
    }
}
