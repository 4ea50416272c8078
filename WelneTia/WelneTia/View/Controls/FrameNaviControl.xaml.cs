/*
 * Hosts a Frame, ContentFrame, and gives it to whichever page-navigation service is assigned
 * through NaviService, so that service drives navigation inside this control. When back navigation
 * leaves an HtmlWebPage, the frame stops its current load first.
 */
using System.Windows;
using System.Windows.Input;
using QuavoTor.Service.Navigation;
using WelneTia.View.Pages;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// FrameNaviControl 表示一个具有界面导航功能的 Frame。
    /// </summary>
    public partial class FrameNaviControl
    {
        /// <summary>
        ///  NaviService 依赖属性
        ///  翻页服务
        /// </summary>
        public static readonly DependencyProperty NaviServiceProperty =
            DependencyProperty.Register("NaviService", typeof(IPageNaviService), typeof(FrameNaviControl),
            new PropertyMetadata(null,
                (DependencyObject obj, DependencyPropertyChangedEventArgs arg) =>
                {
                    // Runs on every assignment of NaviService; a null value skips SetFrame, so a
                    // service receives the frame only when it is assigned to this control.
                    if (arg.NewValue is IPageNaviService)
                        (arg.NewValue as IPageNaviService).SetFrame((obj as FrameNaviControl).ContentFrame);
                }));

        /// <summary>
        /// FrameNaviControl 构造函数
        /// </summary>
        public FrameNaviControl()
        {
            InitializeComponent();
        }

        static FrameNaviControl()
        {
            // NavigationCommands are static, so this clears the default keyboard gestures of these
            // two commands for every element in the process, before the first control is created.
            NavigationCommands.BrowseBack.InputGestures.Clear();
            NavigationCommands.BrowseForward.InputGestures.Clear();
        }

        /// <summary>
        ///  NaviService 依赖属性
        ///  翻页服务
        /// </summary>
        public IPageNaviService NaviService
        {
            get { return (IPageNaviService)GetValue(NaviServiceProperty); }
            set { SetValue(NaviServiceProperty, value); }
        }

        private void ContentFrame_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            if (ContentFrame.Content is HtmlWebPage && e.NavigationMode == System.Windows.Navigation.NavigationMode.Back)
            {
                // Any pending load is stopped before going back from an HtmlWebPage, and e.Cancel
                // is set false so the back navigation still proceeds.
                this.ContentFrame.StopLoading();
                e.Cancel = false;
            }
        }

        private void FrameNaviControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F5:
                default:
                    break;
            }
        }
    }

}
