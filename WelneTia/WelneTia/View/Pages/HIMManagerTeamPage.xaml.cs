/*
 * A popup that lists the members of the contact passed to Init and can start creating a team. A
 * team contact shows its own member list; any other contact shows a one-entry list built from that
 * contact. The add button hands the same contact to the team creation page.
 */
using System.Collections.ObjectModel;
using System.Windows;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Service.Diaglog;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 群成员：Info 为群时列出群成员；为单聊联系人时列出该联系人，添加成员即以他建群
    /// </summary>
    public partial class HIMManagerTeamPage : BasePopPage
    {
        /// <summary>
        /// Set in Init and read again when the add button opens the team creation page.
        /// </summary>
        private BaseContact _contact;

        public HIMManagerTeamPage()
        {
            InitializeComponent();
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            _contact = deliver.Info as BaseContact;
            // A team contact binds its member collection directly; any other contact gets a new
            // collection holding only itself.
            MemberLV.ItemsSource = _contact is TeamContact
                ? ((TeamContact)_contact).MemberList
                : new ObservableCollection<TeamMemberInfo> { new TeamMemberInfo(_contact) };
        }

        private void AddMemberBtn_Click(object sender, RoutedEventArgs e)
        {
            // Completes this popup with true first, then opens the team creation page with the
            // same contact as its info.
            OnInvoke(true);
            HIMClient.Instance.DialogService.ShowPopPage("HIMCreateTeamPage", DialogType.None, new DeliverModel { Info = _contact }, true, "确定", "取消", false);
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            OnInvoke(true);
        }
    }
}
