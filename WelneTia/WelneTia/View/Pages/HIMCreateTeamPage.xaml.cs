/*
 * Pop-up page for building a chat team: it creates a new team from a typed name and chosen
 * contacts, or, when opened with a TeamContact, adds contacts to that existing team. Init
 * refreshes the friend list, pre-selects contacts from the delivered TeamContact or P2pContact,
 * puts the signed-in user at the head of the manager list, and makes sure a contact with the SR
 * role is selected. The selection lives in SelectedContactList, which the friend picker, the
 * delete icons and Init all edit, while each contact's IsSelected flag is kept alongside it.
 * ConfirmBtn_Click turns that list into ids and calls AddToTeam or CreateTeam; cancel and a
 * successful confirm both reset selections and close through OnInvoke.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using QuavoTor.View;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM;
using WelneTia.Interactions.Attch;
using QuavoTor.Global.Extension;
using NIM.Team;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// HIMCreateTeamPage.xaml 的交互逻辑
    /// </summary>
    public partial class HIMCreateTeamPage : BasePopPage
    {
        /// <summary>
        /// Bound to TeamLeaderLV; in every Init branch it starts with HIMClient's UserContact,
        /// followed by friends who are managers of the delivered team.
        /// </summary>
        private ObservableCollection<BaseContact> TeamManagerList = new ObservableCollection<BaseContact>();
        /// <summary>
        /// Contacts whose ids are sent on confirm; bound to SelectedFriendLV.
        /// </summary>
        private ObservableCollection<BaseContact> SelectedContactList = new ObservableCollection<BaseContact>();

        /// <summary>
        /// The delivered TeamContact or P2pContact, null otherwise; a TeamContact here makes
        /// ConfirmBtn_Click add members instead of creating a team.
        /// </summary>
        private BaseContact _contact;

        public HIMCreateTeamPage()
        {
            InitializeComponent();
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            // The friends were read at login; read them again so stores talked with since are listed.
            HIMClient.Instance.LoadAllFriendList();
            // Runs before any IsSelected = true below, so the flags this method sets are not
            // cleared by it.
            HIMClient.Instance.ResetAllSelectedP2pContact();
            if (deliver.Info != null)
            {
                if (deliver.Info is TeamContact)
                {
                    TeamContact contact = deliver.Info as TeamContact;
                    _contact = contact;

                    TeamManagerList.Add(HIMClient.Instance.UserContact);
                    // Only members found among AllFriendContacts are pre-selected; a member whose
                    // id matches no friend is skipped and is not re-sent on confirm.
                    foreach (TeamMemberInfo item in contact.MemberList)
                    {
                        if (item.ContactInfo != null)
                        {
                            P2pContact member = HIMClient.Instance.AllFriendContacts.FirstOrDefault(f => f.Id == item.ContactInfo.Id);
                            if (member != null)//是好友
                            {
                                member.IsSelected = true;
                                SelectedContactList.Add(member);
                                if (item.MemberInfo?.Type == NIMTeamUserType.Manager)
                                {
                                    TeamManagerList.Add(member);
                                }
                            }
                        }
                    }
                    // The existing team's name is shown read-only, because the add-members path
                    // never reads the name box.
                    TeamNameTxb.Text = contact.NickName;
                    TeamNameTxb.IsReadOnly = true;
                    Title = "添加群成员";
                }
                else if (deliver.Info is P2pContact)
                {
                    P2pContact p2pcontact = deliver.Info as P2pContact;
                    _contact = p2pcontact;

                    TeamManagerList.Add(HIMClient.Instance.UserContact);
                    // The contact is matched by Id to its entry in AllFriendContacts, so the
                    // selected object is the same one handed to FriendListCtrl below.
                    P2pContact friend = HIMClient.Instance.AllFriendContacts.FirstOrDefault(f => f.Id == p2pcontact.Id);
                    if (friend != null)
                    {
                        friend.IsSelected = true;
                        SelectedContactList.Add(friend);
                    }
                }
            }
            else
            {
                TeamManagerList.Add(HIMClient.Instance.UserContact);
            }

            //加一个客服同事
            if (!SelectedContactList.Any(f => f is P2pContact && (f as P2pContact).IsSRRole))
            {
                // Runs only when no SR-role contact is selected yet; every SR-role friend is
                // selected and inserted at index 0, so with two such friends A then B the list
                // starts B, A.
                HIMClient.Instance.AllFriendContacts.Where(f=>f.IsSRRole).ToList().ForEach(s =>
                {
                    P2pContact c = HIMClient.Instance.AllFriendContacts.FirstOrDefault(f => f.Id == s.Id);
                    if (c != null)
                    {
                        c.IsSelected = true;
                        SelectedContactList.Insert(0, c);
                    }
                });
            }

            TeamLeaderLV.ItemsSource = TeamManagerList;
            SelectedFriendLV.ItemsSource = SelectedContactList;

            // Set after pre-selection, so the control gets contacts whose IsSelected flags are
            // already set.
            FriendListCtrl.SetSource(HIMClient.Instance.AllFriendContacts);

        }

        /// <summary>
        /// isAdd comes from the friend list control; this handler edits only the list and leaves
        /// IsSelected alone.
        /// </summary>
        private void FriendListCtrl_SelectedContact(P2pContact contact, bool isAdd)
        {
            if (isAdd)
            {
                SelectedContactList.Add(contact);
            }
            else
            {
                SelectedContactList.Remove(contact);
            }
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            HIMClient.Instance.ResetAllSelectedP2pContact();
            OnInvoke(true);
        }

        private void ConfirmBtn_Click(object sender, RoutedEventArgs e)
        {
            var isSucc = true;
            // Trim makes a name of only spaces fail; only the first failing check shows a message.
            if (string.IsNullOrEmpty(TeamNameTxb.Text.Trim()))
            {
                TextBoxDataError.SetIsValid(TeamNameTxb, false);
                HIMClient.Instance.DialogService.ShowMessage("请输入群名称！", "提示");
                isSucc = false;
            }
            else if (SelectedContactList.Count <= 0)
            {
                HIMClient.Instance.DialogService.ShowMessage("请选择门店！", "提示");
                isSucc = false;
            }

            if(isSucc)
            {
                // i is captured by the lambda and advanced per contact, filling uids in list
                // order; the array is sized to Count, so each contact gets exactly one slot.
                string[] uids = new string[SelectedContactList.Count]; int i = 0;
                ListEx.ForEach<BaseContact>(SelectedContactList, s =>
                {
                   uids[i++] = s.Id;
                });
                // A TeamContact adds the uids to that team by its Id; a P2pContact or no delivered
                // contact creates a new team named from the trimmed text.
                if (_contact != null && _contact is TeamContact)
                {
                    HIMClient.Instance.AddToTeam(uids, _contact.Id);
                }
                else
                {
                    string teamName = TeamNameTxb.Text.Trim();
                    HIMClient.Instance.CreateTeam(uids, new StringBuilder(teamName).ToString());
                }
                HIMClient.Instance.ResetAllSelectedP2pContact();
                OnInvoke(true);
            }
        }

        /// <summary>
        /// Replaces an avatar that fails to load with the default avatar image.
        /// </summary>
        private void Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            (sender as Image).Source = new BitmapImage(new Uri(@"/Resource/img/hxImg/default_avatar.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Clears IsSelected and removes the contact so the flag and SelectedContactList stay in
        /// step; a source whose DataContext is not a BaseContact is ignored.
        /// </summary>
        private void DeleteImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image rect = sender as Image;
            if (rect.DataContext is BaseContact)
            {
                BaseContact contact = rect.DataContext as BaseContact;
                contact.IsSelected = false;
                this.SelectedContactList.Remove(contact);
            }
        }

        private void TeamNameTxb_TextChanged(object sender, TextChangedEventArgs e)
        {
            // No trim here, so spaces alone mark the box valid; ConfirmBtn_Click still rejects
            // such a name after trimming.
            if (!string.IsNullOrEmpty(TeamNameTxb.Text))
            {
                TextBoxDataError.SetIsValid(TeamNameTxb, true);
                return;
            }
            TextBoxDataError.SetIsValid(TeamNameTxb, false);
        }
    }

}
