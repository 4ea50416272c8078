/*
 * A window whose buttons each drive one call on the shared HIMClient.Instance, from setting up and
 * signing in through loading friends and conversations to opening a conversation and sending a
 * text. TestViewModel beside it offers a lazily built command and three string properties for
 * binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using QuavoTor.View;
using WelneTia.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Module.IM;
using QuavoTor.Module.IM.Conversation;

namespace WelneTia.View
{
    /// <summary>
    /// Interaction logic for TestWindow.xaml
    /// </summary>
    public partial class TestWindow : BaseWindow
    {
        public TestWindow()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(TestWindow_Loaded);
        }

        void TestWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Test_LoadData();
        }

        private void Test_LoadData()
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            HIMClient.Instance.Login();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // The message is only sent when a conversation object came back.
            var converation = HIMClient.Instance.GetOrCreateConversation(HIMClient.Instance.GetFriendContact("843252_101", true));
            if (converation != null)
            {
                converation.SendTextMessage("QuNiMeide!!!!");
            }
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            HIMClient.Instance.Logout();
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            HIMClient.Instance.LoadAllFriendList();
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            HIMClient.Instance.LoadAllConversationList();
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            HIMClient.Instance.ClearConversationList();
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            // The conversation returned here is discarded.
            HIMClient.Instance.GetOrCreateConversation(HIMClient.Instance.GetFriendContact("synebex02"));
        }

        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            // Init sits on its own button apart from Login, so the order of clicks decides the
            // order of these calls.
            HIMClient.Instance.Init();
        }
    }

    public class TestViewModel : QuavoTor.ViewModel.BaseViewModel
    {
        private RelayCommand _directlyUseCommand;
        public RelayCommand DirectlyUseCommand
        {
            get
            {
                // The command is built on first read and cached in _directlyUseCommand, so every
                // later read returns the same instance.
                return _directlyUseCommand ?? (_directlyUseCommand = new RelayCommand(() =>
                {
                }));
            }
        }

        /// <summary>
        /// 核销类型(目前支付宝专用)
        /// </summary>
        public string PayType { get; set;}
        /// <summary>
        /// 品牌id(口碑专用)
        /// </summary>
        public string Brand { get; set; }
        /// <summary>
        /// 描述(口碑专用)
        /// </summary>
        public string Desc { get; set; }
    }

}
