using QuavoTor.Global.Extension;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuavoTor.Module.IM.Conversation;

namespace QuavoTor.Module.IM.Msg
{
    public partial class MsgListControl : UserControl
    {
        private BaseConversation? _conversation;
        private bool _isLoad;
        private ScrollViewer? sViewer;
        public MsgListControl()
        {
            InitializeComponent();
        }

        public void SetSource(BaseConversation? conversation)
        {
            if (_conversation is not null)
            {
                _conversation.ChatMsgList.CollectionChanged -= ChatMsgList_CollectionChanged;
            }
            DataContext = _conversation = conversation;
            if (_conversation is not null)
            {
                _conversation.UnreadMsgTip.ResetUnread(true);
                _isLoad = true;
                //订阅滚动事件
                _conversation.ChatMsgList.CollectionChanged += ChatMsgList_CollectionChanged;
                _conversation.LoadHistoryMsg(0, false, "");
                _isLoad = false;
            }
            else
            {
                MsgListView.ItemsSource = null;
            }
        }

        private void ChatMsgList_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && _isLoad == false && e.NewStartingIndex > 0)
            {
                sViewer?.ScrollToEnd();
            }
        }

        private void LoadMoreBtn_Click(object sender, RoutedEventArgs e)
        {
            if (_conversation is not null)
            {
                var msg = _conversation.ChatMsgList.FirstOrDefault();
                _conversation.LoadHistoryMsg(msg.SendDate.ToUtcTimeLong(), true, msg.MsgId);
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (sViewer != null && _conversation != null && sViewer.VerticalOffset == 0 && e.Delta > 0 && _conversation.IsShowLoadMore)
            {
                _conversation.LoadMoreMsgCmd.Execute(null);
            }
        }

        private void ScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            sViewer = (ScrollViewer)sender;
            sViewer.PreviewMouseWheel += ScrollViewer_PreviewMouseWheel;
            sViewer.ScrollToEnd();
        }

        private void ScrollViewer_Unloaded(object sender, RoutedEventArgs e)
        {
            if (sViewer != null)
            {
                sViewer.PreviewMouseWheel -= ScrollViewer_PreviewMouseWheel;
            }
        }
    }
}
