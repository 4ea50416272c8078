using QuavoTor.View;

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
    }
}
