/*
 * A popup page whose code-behind only loads its XAML.
 */
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 系统设置（主页设置按钮从右侧滑出）：最小起订金额、资质声明、清除网页缓存、关于我们
    /// </summary>
    public partial class SystemSettingsPage : BasePopPage
    {
        public SystemSettingsPage()
        {
            InitializeComponent();
        }
    }
}
