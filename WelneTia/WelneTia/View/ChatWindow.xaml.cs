/*
 * Window that adopts its embedded chat page's view model as its own DataContext and calls OnUnload
 * on it when the window unloads.
 */
using WelneTia.Model;
using QuavoTor.View;
using WelneTia.Service;
using WelneTia.View.Pages;
using WelneTia.ViewModel;

namespace WelneTia.View
{
    /// <summary>
    /// ChatWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ChatWindow : BaseWindow
    {
        private ChatViewModel _chatViewModel = null;

        public ChatWindow()
        {
            InitializeComponent();

            // SrChatPage exists only after InitializeComponent, and the cast throws if the page's
            // DataContext is another type.
            DataContext = _chatViewModel = (ChatViewModel)SrChatPage.DataContext;
            Loaded += ChatWindow_Loaded;
            Unloaded += ChatWindow_Unloaded;
        }

        private void ChatWindow_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_chatViewModel != null)
            {
                _chatViewModel.OnUnload();
            }
        }

        private void ChatWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
