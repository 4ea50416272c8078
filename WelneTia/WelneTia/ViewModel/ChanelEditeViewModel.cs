/*
 * Manages the sales channel list: loading, filtering by name, adding, deleting, renaming, and
 * opening a channel's product list. LoadDataForPagination fetches the channels for "saler",
 * numbers them and reapplies the QueryName filter. In selection mode it also hands the list back
 * through a DeliverPostBackModel context. Each change goes through SalesChannelManager, then
 * either refreshes the whole list on success or shows the returned message. The channel whose id
 * is "-1" cannot be deleted or renamed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.ViewModel;
using WelneTia.Model.Bindable;
using System.Collections.ObjectModel;
using WelneTia.Logic.Manager;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Model.Bindable;
using QuavoTor.Global.Extension;
using WelneTia.Model.Design;
using WelneTia.Model.Contract;

namespace WelneTia.ViewModel
{
    public class ChanelEditeViewModel : BaseDataGridViewModel<ShowChannelModel>
    {
        /// <summary>
        /// Set only by the bool constructor. When true, every loaded list is written back to the
        /// caller's DeliverContext.
        /// </summary>
        private bool _forSelection = false;
        private RelayCommand _deleteCmd;
        private RelayCommand<ShowChannelModel> _jumpProdListCmd;
        private RelayCommand _newAddCmd;
        private string _queryName = "";
        private RelayCommand _queryCmd;
        /// <summary>
        /// True from the start of LoadDataForPagination until the channel callback has finished.
        /// </summary>
        private bool _isLoading = false;
        public ChanelEditeViewModel()
        {
            if (IsInDesignModeStatic)
            {
                ShowList = DesignDataService.GetData<ShowChannelModel>().ToObservableCollection();
            }
            else
            {
                ShowList = new ObservableCollection<ShowChannelModel>();
            }
        }

        public ChanelEditeViewModel(bool isSelectOnly)
        {
            _forSelection = isSelectOnly;
        }
        public bool IsLoading
        {
            get { return _isLoading; }
            set { Set(() => IsLoading, ref _isLoading, value); }
        }
        public RelayCommand DeleteCmd
        {
            get
            {
                return _deleteCmd ?? (_deleteCmd = new RelayCommand(() =>
                {
                    // A null ShowList counts as nothing selected, so the command then does
                    // nothing.
                    List<ShowChannelModel> deleteObjs = ShowList == null ? new List<ShowChannelModel>() : ShowList.Where(c => c.IsSelected).ToList();
                    if (deleteObjs.Count > 0)
                    {
                        // If any selected row is the default channel, no row is deleted, not even
                        // the other selected ones, and select-all is cleared.
                        if (deleteObjs.Any(c=>c.Info.pricetypeId=="-1"))
                        {
                            DialogService.ShowMessage("默认渠道不可删除！", "提示");
                            IsSelectedAll = false;
                            return;
                        }
                        SalesChannelManager.DeleteChannels(deleteObjs, (result, msg) =>
                        {
                            if (result)
                            {
                                RefreshShowList();
                            }
                            else
                            {
                                DialogService.ShowMessage(msg, "提示");
                            }
                        });
                    }
                }));
            }
        }

        public RelayCommand<ShowChannelModel> JumpProdListCmd
        {
            get
            {
                return _jumpProdListCmd ?? (_jumpProdListCmd = new RelayCommand<ShowChannelModel>(channel =>
                    {
                        var inModel = new DeliverModel() { DiaLogService =this.DialogService,Info = channel,Key = "saler"};
                        ViewModelLocator.Common.HomeInnerPageService.NavigateBy("ProdListPage-saler", inModel);
                    }));
            }
        }
        public RelayCommand NewAddCmd
        {
            get
            {
                return _newAddCmd ?? (_newAddCmd = new RelayCommand(() =>
                {
                    // Runs after the input popup closes. A null or empty name cancels the add
                    // without any message.
                    DialogService.ShowPopInput("提示", "请输入渠道名称！").ContinueWith((task) =>
                        {
                            if (!string.IsNullOrEmpty(task.Result))
                            {
                                SalesChannelManager.NewAddChannel(task.Result, (result, msg) =>
                                {
                                    if (result)
                                    {
                                        RefreshShowList();
                                    }
                                    else
                                    {
                                        DialogService.ShowMessage(msg, "提示");
                                    }
                                });
                            }
                        });
                }));
            }
        }
        public string QueryName
        {
            get
            {
                return _queryName;
            }
            set
            {
                Set(() => QueryName, ref _queryName, value);
                // The filter is applied on every change to QueryName, without waiting for
                // QueryCmd.
                OnQueryName(value);
            }
        }
        /// <summary>
        /// Reloads from the server; the load callback then reapplies the current name filter.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand QueryCmd { get { return _queryCmd ?? (_queryCmd = new RelayCommand(() => { RefreshShowList(); })); } }
        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        /// <summary>
        /// Submits each changed row; the list is refreshed after each success.
        /// </summary>
        protected override void OnSaveChanges()
        {
            // Rows are submitted in list order. The first changed row with id -1 ends the loop, so
            // rows changed after it are not submitted, while rows before it already were.
            foreach (ShowChannelModel item in ShowList ?? new ObservableCollection<ShowChannelModel>())
            {
                if (item.DataChanged)
                {
                    ChannelModify channel = item.GetChangedModel();
                    // Renaming the default channel is refused: the message is shown, and the edits
                    // are reset once it is dismissed.
                    if (channel.id == "-1")
                    {
                        DialogService.ShowMessage("默认渠道名称不可修改！", "提示").ContinueWith((t)=>
                        {
                            OnResetData();
                        });
                        return;
                    }
                    SalesChannelManager.SubmitChannelChanges(channel, (result, msg) =>
                    {
                        if (result)
                        {
                            RefreshShowList();
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                            // A failed submit shows the message and then resets the edits.
                            OnResetData();
                        }
                    });
                }
            }
        }

        protected override void LoadDataForPagination()
        {
            IsLoading=true;
            base.LoadDataForPagination();
            SalesChannelManager.GetChannelBrands(list =>
            {
                int sortIndex = 0;
                // SortIndex counts from 1 in server order. A null list leaves ShowList null, which
                // OnQueryName and the commands treat as empty.
                ShowList = list != null ? list.Select(b => new ShowChannelModel(b) { SortIndex = ++sortIndex }).ToObservableCollection() : null;
                // In selection mode the freshly loaded list is passed back to whoever opened this
                // page.
                if (_forSelection &&
                    DeliverContext is DeliverPostBackModel)
                {
                    (DeliverContext as DeliverPostBackModel).BackInfo = ShowList;
                }
                // New row objects are created on every load, so the filter must be applied again.
                OnQueryName(QueryName);
                IsLoading=false;
            },"saler");
        }
        private void OnQueryName(string value)
        {
            if (ShowList != null)
            {
                foreach (var item in ShowList)
                {
                    // string.Contains is an ordinal, case-sensitive match. An empty QueryName, the
                    // starting value, matches every name, so all rows are visible.
                    item.Visible = item.Name.Contains(value);
                }
            }
        }
    }
}
