/*
 * Shows conversations in a filterable list and reports which one the user clicks. SetSource wraps
 * the caller's collection in a view that the list binds to, and the search box filters that view,
 * so SetSource must run before any search text is typed. Clicking an item raises
 * SelectedConversation with that item's conversation.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM.Conversation;
using QuavoTor.Service.Diaglog;

namespace QuavoTor.Module.IM.Conversation
{
    public partial class ConversationListControl : UserControl
    {
        private ListCollectionView conversations;

        public event SelectedConversationEventHandler SelectedConversation;

        public ConversationListControl()
        {
            InitializeComponent();
        }

        public void SetSource(ObservableCollection<BaseConversation> source)
        {
            // Each call builds a fresh view, which drops any filter set by earlier searches.
            this.conversations = new ListCollectionView(source);
            ConversatonListView.ItemsSource = conversations;
        }

        public void SetSelected(BaseConversation conversation)
        {
            this.ConversatonListView.SelectedItem = conversation;
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = sender as TextBox;
            // Each keystroke replaces the filter with a case-insensitive substring match: typing
            // "an" keeps a contact nicknamed "Daniel" because "DANIEL" contains "AN".
            conversations.Filter = delegate(object p)
            {
                return (p as BaseConversation).Contact.NickName.ToUpper().Contains(box.Text.ToUpper());
            };
        }

        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectedConversation != null)
            {
                // Raised on every left press, including a press on the item that is already
                // selected.
                SelectedConversation((sender as ListViewItem).DataContext as BaseConversation);
            }
        }

        public delegate void SelectedConversationEventHandler(BaseConversation conversation);

        private void CreateTeamTxb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The create-team popup opens only when this login check returns true.
            if (HIMClient.Instance.CheckLoginStatusAndLogin())
            {
                HIMClient.Instance.DialogService.ShowPopPage("HIMCreateTeamPage", DialogType.None, new DeliverModel(), true, "确定", "取消",false);
            }
        }
    }
}
