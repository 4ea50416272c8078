/*
 * Holds the screen state for a grid of employees: on load it asks EmployeeManager for the employee
 * list with all four query arguments null and wraps each record as a ShowEmployeeModel row.
 * Filtering happens locally, with no new query. Each filter property setter reruns
 * QueryByCondition, which flips every row's Visible flag and recounts the visible rows. OnInit
 * fills the drop-down option lists from BaseManager dictionaries and picks default selections
 * before any rows exist. Edited rows are checked and submitted one at a time in OnSaveChanges, and
 * a successful submit refreshes the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using WelneTia.Logic.Manager;
using WelneTia.Model;
using WelneTia.Model.Bindable;
using GalaSoft.MvvmLight.Command;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using WelneTia.Service;
using QuavoTor.Global.Extension;
using System.Text.RegularExpressions;
using QuavoTor.ViewModel;
using QuavoTor.Common.Logging;
using QuavoTor.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// Overrides the init, load, export, save and pagination hooks of BaseDataGridViewModel;
    /// ShowList, CurrentPagination and DialogService used below come from that base.
    /// </summary>
    public class EmployeeListViewModel : BaseDataGridViewModel<ShowEmployeeModel>
    {
        public EmployeeListViewModel()
        {
            if (IsInDesignModeStatic) { }
        }

        /// <summary>
        /// Backing store for the role drop-down; OnInit fills it, with a null-key "all" entry at
        /// index 0.
        /// </summary>
        private List<KeyValuePair<string, string>> _employeeRoleList;

        public List<KeyValuePair<string, string>> EmployeeRoleList
        {
            get { return _employeeRoleList; }
            set { Set(() => EmployeeRoleList, ref _employeeRoleList, value); }
        }

        private List<KeyValuePair<string, string>> _employeeStatusList;

        public List<KeyValuePair<string, string>> EmployeeStatusList
        {
            get { return _employeeStatusList; }
            set { Set(() => EmployeeStatusList, ref _employeeStatusList, value); }
        }

        private List<KeyValuePair<string, string>> _orderLimitQuantityList;

        public List<KeyValuePair<string, string>> OrderLimitQuantityList
        {
            get { return _orderLimitQuantityList; }
            set { Set(() => OrderLimitQuantityList, ref _orderLimitQuantityList, value); }
        }

        private List<KeyValuePair<string, string>> _orderLimitPriceList;

        public List<KeyValuePair<string, string>> OrderLimitPriceList
        {
            get { return _orderLimitPriceList; }
            set { Set(() => OrderLimitPriceList, ref _orderLimitPriceList, value); }
        }

        /// <summary>
        /// A null Key in any of the selected filter pairs means "no filter" to QueryByCondition.
        /// </summary>
        private KeyValuePair<string, string> _employeeRole;

        /// <summary>
        /// 人员角色
        /// </summary>
        public KeyValuePair<string, string> EmployeeRole
        {
            get { return _employeeRole; }
            set
            {
                Set(() => EmployeeRole, ref _employeeRole, value);
                // The filter reruns after Set so it reads the new value; it runs on every
                // assignment, even when the value did not change.
                QueryByCondition();
            }
        }

        private KeyValuePair<string, string> _employeeStatus;

        /// <summary>
        /// 人员状态
        /// </summary>
        public KeyValuePair<string, string> EmployeeStatus
        {
            get { return _employeeStatus; }
            set
            {
                Set(() => EmployeeStatus, ref _employeeStatus, value);
                QueryByCondition();
            }
        }

        /// <summary>
        /// Matched as a substring of each row's mobile number, so a partial number narrows the
        /// list.
        /// </summary>
        private string _mobile;

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile
        {
            get { return _mobile; }
            set
            {
                Set(() => Mobile, ref _mobile, value);
                QueryByCondition();
            }
        }

        private string _nickName;

        /// <summary>
        /// 人员昵称
        /// </summary>
        public string NickName
        {
            get { return _nickName; }
            set
            {
                Set(() => NickName, ref _nickName, value);
                QueryByCondition();
            }
        }

        private KeyValuePair<string, string> _orderPriceLimit;

        /// <summary>
        /// 订单商品价格权限
        /// </summary>
        public KeyValuePair<string, string> OrderPriceLimit
        {
            get { return _orderPriceLimit; }
            set
            {
                Set(() => OrderPriceLimit, ref _orderPriceLimit, value);
                QueryByCondition();
            }
        }

        private KeyValuePair<string, string> _orderQuantityLimit;

        /// <summary>
        /// 订单商品数量权限
        /// </summary>
        public KeyValuePair<string, string> OrderQuantityLimit
        {
            get { return _orderQuantityLimit; }
            set
            {
                Set(() => OrderQuantityLimit, ref _orderQuantityLimit, value);
                QueryByCondition();
            }
        }

        private RelayCommand _newEmployee;

        public RelayCommand NewEmployee
        {
            get
            {
                // Created once on first access and cached in the field, so bindings share one
                // command instance.
                return _newEmployee ?? (_newEmployee = new RelayCommand(() =>
                {
                    DialogService
                    .ShowPopPage("NewEmployeePage", DialogType.OkCancle,
                        new DeliverModel { DiaLogService = DialogService }, true, "确定", "取消", true)
                    .ContinueWith(arg => {
                        // Only a confirmed dialog reloads the list; cancelling leaves the rows as
                        // they were.
                        if (arg.Result) {
                            RefreshShowList();
                        }
                    });
                }));
            }
        }
        private RelayCommand _queryCmd;

        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Unlike the filter setters, which only hide rows already loaded, this goes
                    // through RefreshShowList.
                    RefreshShowList();
                }));
            }
        }

        private RelayCommand<ShowEmployeeModel> _resetPwdCmd;

        public RelayCommand<ShowEmployeeModel> ResetPwdCmd
        {
            get
            {
                return _resetPwdCmd ?? (_resetPwdCmd = new RelayCommand<ShowEmployeeModel>(
                    employee => {
                        // Nothing is sent unless the user confirms; the reset uses the row's
                        // custEmpId.
                        DialogService.ShowMessageOkCancel("重置后密码为手机号，请确认是否重置密码！", "提示", "确认", "取消")
                            .ContinueWith(task => {
                                if (task.Result) {
                                    // The success result is ignored apart from showing a message;
                                    // on failure the returned text is shown as is.
                                    EmployeeManager.ResetEmployeePwd(employee.Employee.custEmpId.Value, QueryResult =>
                                    {
                                        DialogService.ShowMessage("重置成功！", "提示");
                                    }, FailedMessage => {
                                        DialogService.ShowMessage(FailedMessage, "提示");
                                    });
                                }
                            });
                    }));
            }

        }

        protected override void OnInit()
        {
            base.OnInit();

            EmployeeStatusList = new List<KeyValuePair<string, string>>();
            EmployeeRoleList = new List<KeyValuePair<string, string>>();
            OrderLimitQuantityList = new List<KeyValuePair<string, string>>();
            OrderLimitPriceList = new List<KeyValuePair<string, string>>();
            // Three dictionaries, looked up by name, supply the options for status, role and both
            // order limits.
            List<KeyValuePair<string, string>> _statusDict = BaseManager.GetCommonDict("customerStatus");
            List<KeyValuePair<string, string>> _roleDict = BaseManager.GetCommonDict("custTitle4Select");
            List<KeyValuePair<string, string>> _limitDict = BaseManager.GetCommonDict("orderLimit");

            foreach (var item in _statusDict)
            {
                EmployeeStatusList.Add(item);
            }
            foreach (var item in _roleDict)
            {
                // When BaseManager.IsVtc is set, the role whose key is 库管 is left out of the
                // choices.
                if (BaseManager.IsVtc && item.Key == "库管")
                {
                    continue;
                }
                EmployeeRoleList.Add(item);
            }
            foreach (var item in _limitDict)
            {
                // The same limit dictionary fills both the quantity and price lists, so both offer
                // identical options.
                OrderLimitQuantityList.Add(item);
                OrderLimitPriceList.Add(item);
            }

            // Null keys make these the "all" entries; QueryByCondition skips any condition whose
            // selected key is null or empty.
            var allStatus = new KeyValuePair<string, string>(null, "所有状态");
            var allRole = new KeyValuePair<string, string>(null, "所有角色");
            var allPrice = new KeyValuePair<string, string>(null, "所有编辑价格权限");
            var allQuantity = new KeyValuePair<string, string>(null, "所有编辑数量权限");
            EmployeeStatusList.Insert(0, allStatus);
            // Defaults to the status with key "1"; if none exists, FirstOrDefault returns a
            // default pair whose Key is null, which also means no status filter.
            EmployeeStatus = EmployeeStatusList.FirstOrDefault(s => s.Key == "1");
            EmployeeRoleList.Insert(0, allRole);
            // KeyValuePair is a struct, so this value equals the inserted entry and a bound
            // drop-down can find it as the selection. The setter's query returns early because no
            // rows are loaded yet.
            EmployeeRole = allRole;
            OrderLimitQuantityList.Insert(0, allQuantity);
            OrderLimitPriceList.Insert(0, allPrice);
            OrderPriceLimit = allPrice;
            OrderQuantityLimit = allQuantity;
        }

        protected override void OnLoaded()
        {
            // Rows are fetched only after the base load step has run.
            base.OnLoaded();
            //加载数据至 ShowList
            LoadDataForPagination();
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only while the mapping is empty, so repeated exports do not
            // duplicate headers.
            if (ExportMapping.Count == 0)
            {
                // Each pair is a column header and a selector applied to every row; SortIndex is
                // the 1-based position assigned at load.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("手机号", p => p.Employee.mobile));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("姓名", p => p.Employee.nickName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("角色", p => p.EmployeeRole.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("编辑订单商品价格", p => p.OrderPriceLimit.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("编辑订单商品数量", p => p.OrderQuantityLimit.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("状态", p => p.EmployeeStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("最后登录时间", p => p.Employee.custLastLoginTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("首次登录时间", p => p.Employee.custFirstLoginTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("创建时间", p => p.Employee.created));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowEmployeeModel, object>>("最后更新时间", p => p.Employee.updated));
            }

            // The returned text is used as the export title.
            return "人员列表";
        }

        protected override void OnSaveChanges()
        {
            try
            {
                Regex regex = new Regex("^[a-zA-Z0-9\u4e00-\u9fa5]+$");
                // Each changed row is saved; a row with a rejected name is reverted and skipped.
                foreach (ShowEmployeeModel itemChanged in ShowList.Where(p => p.DataChanged).ToList())
                {
                    // A null NickName makes IsMatch throw ArgumentNullException; the catch below
                    // logs it, and no later rows are submitted.
                    if (!regex.IsMatch(itemChanged.NickName))
                    {
                        itemChanged.ResetData();
                        // One message is shown for each rejected row.
                        DialogService.ShowMessage("请输入正确的用户名！", "提示");
                        continue;
                    }
                    // Each row is a separate request, so saving three edited rows can trigger up
                    // to three list refreshes.
                    EmployeeManager.SubmitEmployeeChanges(itemChanged.Employee.custEmpId.Value,
                        itemChanged.NickName, itemChanged.Mobile, itemChanged.EmployeeRole.Key, itemChanged.EmployeeStatus.Key,
                        itemChanged.OrderPriceLimit.Key, itemChanged.OrderQuantityLimit.Key,
                        onSuccess => {
                            RefreshShowList();
                        }, onFailed => {
                            DialogService.ShowMessage(onFailed, "提示");
                            // A rejected submission shows the server message and reverts that
                            // row's edits.
                            itemChanged.ResetData();
                        });
                }

            }
            catch (Exception e)
            {
                // Failures here are only logged; the user sees no message from this catch.
                Logger.Log(LogType.Exception, "保存人员信息更改失败", e);
            }
        }

        private void QueryByCondition()
        {
            // Before the first load the list is null or empty, so setter calls from OnInit do
            // nothing.
            if (ShowList == null || ShowList.Count == 0) return;

            ShowList.ForEach(p => {
                // All conditions must hold. Text filters use string.Contains, which is an ordinal,
                // case-sensitive substring match, and key filters need exact equality. For
                // example, with NickName "张" and the status key "1", a row is shown only if its
                // name contains 张 and its status key is "1".
                if ((string.IsNullOrEmpty(NickName) || p.NickName.Contains(NickName)) &&
                    (string.IsNullOrEmpty(Mobile) || p.Mobile.Contains(Mobile)) &&
                    (string.IsNullOrEmpty(EmployeeRole.Key) || EmployeeRole.Key == p.EmployeeRole.Key) &&
                    (string.IsNullOrEmpty(EmployeeStatus.Key) || EmployeeStatus.Key == p.EmployeeStatus.Key) &&
                    (string.IsNullOrEmpty(OrderPriceLimit.Key) || OrderPriceLimit.Key == p.OrderPriceLimit.Key) &&
                    (string.IsNullOrEmpty(OrderQuantityLimit.Key) || OrderQuantityLimit.Key == p.OrderQuantityLimit.Key))
                {
                    p.Visible = true;
                }
                else
                {
                    p.Visible = false;
                }
            });

            // Overwrites the server total written at load with the number of rows that pass the
            // filter.
            CurrentPagination.VisibleCount = ShowList.Count(p => p.Visible);
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();

            EmployeeManager.QueryEmployeeList(null, null, null, null,
                QueryResult => {

                    var dataList = new ObservableCollection<ShowEmployeeModel>();
                    // VisibleCount starts at the server total; QueryByCondition below replaces it
                    // with the local filtered count.
                    CurrentPagination.VisibleCount = CurrentPagination.TotalCount = QueryResult.totalCount;
                    CurrentPagination.TotalPage = QueryResult.totalPage;

                    for (int i = 0; i < QueryResult.list.Length; i++)
                    {
                        var item = new ShowEmployeeModel(QueryResult.list[i]);
                        // Numbered 1, 2, 3 in the order the server returned the rows; the export's
                        // 序号 column reads this.
                        item.SortIndex = i + 1;
                        dataList.Add(item);
                    }

                    // Empties the old collection for anything still bound to it, then swaps in the
                    // new one.
                    ShowList.Clear();
                    ShowList = dataList;
                    // Reapplies the current filter selections to the fresh rows so the view
                    // matches the drop-downs.
                    QueryByCondition();
                    //加载员工List至BaseManager
                    BaseManager.Employeelist = QueryResult.list.ToList();

                }, FailedMessage => {
                    // On failure the grid shows an error state and the existing rows are kept.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(FailedMessage, "提示");
                });
        }
    }
}
