/*
 * Manages the sales channels of one role: it loads the role's channel list, adds a channel by
 * name, deletes the selected channels and saves renamed rows. The role starts as "dst", and OnInit
 * replaces it with a non-empty string passed as page info. Adding, deleting and renaming all
 * report through OnSubmitted, which reloads the list on success or shows the server message on
 * failure.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 分销渠道（价格类型）的新建、改名、删除。角色取页面参数（cod 为代卖商），默认 dst 分销商
    /// </summary>
    public class DistributorChannelViewModel : BaseDataGridViewModel<ShowChannelModel>
    {
        private string _userRole = "dst";
        private RelayCommand _queryCmd;
        private RelayCommand _newAddCmd;
        private RelayCommand _deleteCmd;

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        public RelayCommand NewAddCmd
        {
            get
            {
                return _newAddCmd ?? (_newAddCmd = new RelayCommand(() =>
                {
                    DialogService.ShowPopInput("提示", "请输入渠道名称！").ContinueWith(task =>
                    {
                        // The add request is sent only when the popup returns non-empty text, so a
                        // cancelled or blank input does nothing.
                        if (!string.IsNullOrEmpty(task.Result))
                        {
                            SalesChannelManager.NewAddDstChannel(_userRole, task.Result, OnSubmitted);
                        }
                    });
                }));
            }
        }

        public RelayCommand DeleteCmd
        {
            get
            {
                return _deleteCmd ?? (_deleteCmd = new RelayCommand(() =>
                {
                    var selected = GetSelectedList(true, true).ToList();
                    // Nothing is sent when no rows are selected.
                    if (selected.Count > 0)
                    {
                        SalesChannelManager.DeleteDstChannels(_userRole, selected, OnSubmitted);
                    }
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Only a non-empty string replaces the default role; null, a non-string value or ""
            // keeps "dst".
            if (DeliverContext?.Info is string role && role != "")
            {
                _userRole = role;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            SalesChannelManager.GetDstOrCodChannelList(_userRole, (isSuc, result, msg) =>
            {
                if (isSuc)
                {
                    // SortIndex numbers the rows from 1 in result order, so three channels get 1,
                    // 2 and 3.
                    int sortIndex = 0;
                    // If result or its data is null, the null-conditional chain sets ShowList to
                    // null.
                    ShowList = result?.data?.Select(c => new ShowChannelModel(c) { SortIndex = ++sortIndex }).ToObservableCollection();
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        /// <summary>
        /// 提交每个改过名的渠道，每次成功后重新加载
        /// </summary>
        protected override void OnSaveChanges()
        {
            // ToList snapshots the changed rows before any callback reloads ShowList. Each renamed
            // row is sent on its own, so two renames cause two reloads on success.
            foreach (var changed in ShowList?.Where(c => c.DataChanged).ToList() ?? Enumerable.Empty<ShowChannelModel>())
            {
                SalesChannelManager.SubmitDstChannelChanges(_userRole, changed.GetChangedModel(), (result, msg) =>
                {
                    OnSubmitted(result, msg);
                    if (!result)
                    {
                        // After a failed save the message is shown, then the data is reset so the
                        // grid drops names the server refused.
                        OnResetData();
                    }
                });
            }
        }

        private void OnSubmitted(bool result, string msg)
        {
            if (result)
            {
                RefreshShowList();
            }
            else
            {
                DialogService.ShowMessage(msg, "提示");
            }
        }
    }
}
