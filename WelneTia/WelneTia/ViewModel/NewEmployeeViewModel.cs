/*
 * Popup view model that collects a new employee's nickname, mobile, optional password, role,
 * status and two order-limit choices, and submits them when the popup is confirmed. OnInit fills
 * the option lists from the common dictionaries and picks the default selections, and the editable
 * fields notify the view through Set. OnConfirm checks the nickname, mobile and status locally and
 * only then calls EmployeeManager.NewEmployee. It returns a task that completes true from the
 * success callback, or false after a message is shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WelneTia.Logic.Manager;
using QuavoTor.Logic.Manager;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 新增员工弹窗：确定时提交新员工
    /// </summary>
    public class NewEmployeeViewModel : BasePopViewModel
    {
        private string _nickName;
        private string _mobile;
        private string _password;
        /// <summary>
        /// Each selection is a dictionary entry, and only its Key is used when submitting; a
        /// default KeyValuePair has a null Key.
        /// </summary>
        private KeyValuePair<string, string> _employeeRole;
        private KeyValuePair<string, string> _employeeStatus;
        private KeyValuePair<string, string> _orderPriceLimit;
        private KeyValuePair<string, string> _orderQuantityLimit;

        public NewEmployeeViewModel()
        {
            if (IsInDesignModeStatic) { }
        }

        /// <summary>
        /// 人员昵称
        /// </summary>
        public string NickName
        {
            get { return _nickName; }
            set { Set(() => NickName, ref _nickName, value); }
        }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile
        {
            get { return _mobile; }
            set { Set(() => Mobile, ref _mobile, value); }
        }

        /// <summary>
        /// 密码，不填时为空
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { Set(() => Password, ref _password, value); }
        }

        /// <summary>
        /// These lists are assigned in OnInit without a change notification. OrderLimitList
        /// supplies the choices for both the price limit and the quantity limit.
        /// </summary>
        public List<KeyValuePair<string, string>> EmployeeRoleList { get; private set; }
        public List<KeyValuePair<string, string>> EmployeeStatusList { get; private set; }
        public List<KeyValuePair<string, string>> OrderLimitList { get; private set; }

        /// <summary>
        /// 人员角色
        /// </summary>
        public KeyValuePair<string, string> EmployeeRole
        {
            get { return _employeeRole; }
            set { Set(() => EmployeeRole, ref _employeeRole, value); }
        }

        /// <summary>
        /// 人员状态
        /// </summary>
        public KeyValuePair<string, string> EmployeeStatus
        {
            get { return _employeeStatus; }
            set { Set(() => EmployeeStatus, ref _employeeStatus, value); }
        }

        /// <summary>
        /// 订单商品价格权限
        /// </summary>
        public KeyValuePair<string, string> OrderPriceLimit
        {
            get { return _orderPriceLimit; }
            set { Set(() => OrderPriceLimit, ref _orderPriceLimit, value); }
        }

        /// <summary>
        /// 订单商品数量权限
        /// </summary>
        public KeyValuePair<string, string> OrderQuantityLimit
        {
            get { return _orderQuantityLimit; }
            set { Set(() => OrderQuantityLimit, ref _orderQuantityLimit, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // 与人员列表一样：经销商、承包司机不可选，VTC 经销商没有库管
            EmployeeRoleList = BaseManager.GetCommonDict("custTitle4Select")
                .Where(p => p.Key != "经销商" && p.Key != "承包司机" && !(BaseManager.IsVtc && p.Key == "库管")).ToList();
            EmployeeStatusList = BaseManager.GetCommonDict("customerStatus");
            OrderLimitList = BaseManager.GetCommonDict("orderLimit");
            // FirstOrDefault on an empty list yields a default pair with a null Key. The status
            // default needs key "1" and both limit defaults need key "0", and each falls back to
            // that empty pair the same way when its key is absent.
            EmployeeRole = EmployeeRoleList.FirstOrDefault();
            EmployeeStatus = EmployeeStatusList.FirstOrDefault(s => s.Key == "1");
            OrderPriceLimit = OrderLimitList.FirstOrDefault(s => s.Key == "0");
            OrderQuantityLimit = OrderLimitList.FirstOrDefault(s => s.Key == "0");
        }

        public override Task<bool> OnConfirm()
        {
            // The task is completed either at once by a failed check or later by one of the
            // NewEmployee callbacks, so the caller always awaits a single bool.
            var task = new TaskCompletionSource<bool>();
            // 用户名规则与人员列表修改时相同
            if (string.IsNullOrEmpty(NickName) || !new Regex("^[a-zA-Z0-9\u4e00-\u9fa5]+$").IsMatch(NickName))
            {
                // The nickname must be one or more ASCII letters, digits or characters in the
                // range U+4E00–U+9FA5. Spaces and punctuation fail the match, so "ab c" is
                // rejected.
                DialogService.ShowMessage("请输入正确的用户名！", "提示");
                task.SetResult(false);
                return task.Task;
            }
            // An empty status Key also catches the case where OnInit found no status entry with
            // key "1". The password is not checked and may be empty.
            if (string.IsNullOrEmpty(Mobile) || string.IsNullOrEmpty(EmployeeStatus.Key))
            {
                DialogService.ShowMessage("请输入手机号并选择状态", "提示");
                task.SetResult(false);
                return task.Task;
            }
            // The limits are sent as booleans: only a Key of "1" sends true, so key "0" or a
            // missing entry sends false. Both callbacks use TrySetResult, so a second completion
            // of the task cannot throw.
            EmployeeManager.NewEmployee(NickName, Mobile, EmployeeRole.Key, EmployeeStatus.Key, Password,
                OrderPriceLimit.Key == "1", OrderQuantityLimit.Key == "1",
                result => task.TrySetResult(true),
                msg =>
                {
                    DialogService.ShowMessage(msg, "提示");
                    task.TrySetResult(false);
                });
            return task.Task;
        }
    }
}
