/*
 * Page for adding a seckill activity. Its code-behind only loads the XAML and binds a new
 * AddSeckillActivityViewModel as the data context.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 添加秒杀活动页面
    /// </summary>
    public partial class AddSeckillActivityPage : BasePage
    {
        public AddSeckillActivityPage()
        {
            InitializeComponent();
            this.DataContext = new AddSeckillActivityViewModel();
        }
    }
}
