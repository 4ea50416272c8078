/*
 * Page for editing SR rewards. The code-behind only initialises the XAML and binds a fresh
 * EditSrRewardViewModel as the data context.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 编辑SR奖励
    /// </summary>
    public partial class EditSrRewardPage : BasePage
	{
        public EditSrRewardPage()
        {
            InitializeComponent();
            this.DataContext = new EditSrRewardViewModel();
        }
    }
}
