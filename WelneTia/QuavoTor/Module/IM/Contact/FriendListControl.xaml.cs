/*
 * Friend picker control: SetSource binds the friend collection, and each check box click raises
 * SelectedContact with that row's contact and whether it is now checked.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace QuavoTor.Module.IM.Contact
{
    /// <summary>
    /// 好友列表，勾选好友
    /// </summary>
    public partial class FriendListControl : UserControl
    {
        public delegate void SelectedContactEventHandler(P2pContact contact, bool isAdd);

        /// <summary>
        /// 勾选或取消勾选好友
        /// </summary>
        public event SelectedContactEventHandler SelectedContact;

        public FriendListControl()
        {
            InitializeComponent();
        }

        public void SetSource(ObservableCollection<P2pContact> source)
        {
            FriendLV.ItemsSource = source;
        }

        private void FriendCb_Click(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            // The clicked check box's DataContext is the P2pContact of its row; unchecked and
            // indeterminate both report false, and nothing happens when there are no subscribers.
            SelectedContact?.Invoke((P2pContact)checkBox.DataContext, checkBox.IsChecked == true);
        }
    }
}
