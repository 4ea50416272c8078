/*
 * Wraps an Employee record as an editable data grid row and tracks whether the row differs from
 * that record. The constructor keeps the record, sets IsSelf, IsCod and IsQuit from its title and
 * status, and then calls ResetData. ResetData copies the record's values into the bindable fields,
 * matching the key-value fields against option lists from BaseManager.GetCommonDict. Each editable
 * setter calls CheckChanged, which compares every field with the kept Employee and sets
 * DataChanged before handing on to the base class. The CanEdit flags are derived from IsSelf,
 * IsCod and IsQuit and lock parts of the row.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 显示员工数据的DataGrid的Model
    /// 在BaseDataGridModel的基础上增加了一个Employee原有数据，以供判断数据被变动
    /// </summary>
    public class ShowEmployeeModel : QuavoTor.Model.Bindable.BaseDataGridModel
    {
        #region 生成属性

        /// <summary>
        /// Baseline record: CheckChanged and ResetData read it, and the bound fields are compared
        /// against it rather than written into it.
        /// </summary>
        private Employee _employee;
        private KeyValuePair<string, string> _employeeRole;
        private List<KeyValuePair<string, string>> _employeeRoleList;
        private KeyValuePair<string, string> _employeeStatus;
        private List<KeyValuePair<string, string>> _employeeStatusList;
        private bool _isSelf;
        private string _mobile;
        private string _nickName;
        /// <summary>
        /// 订单限价数据
        /// </summary>
        private List<KeyValuePair<string, string>> _orderLimitList;
        private KeyValuePair<string, string> _orderPriceLimit;
        private KeyValuePair<string, string> _orderQuantityLimit;
        private bool _isCod;

        /// <summary>
        /// 构造函数，传入员工，然后显示的时候就可以判断是否是经销商。数据不能编辑
        /// </summary>
        /// <param name="employee"></param>
        public ShowEmployeeModel(Employee employee)
        {
            // Employee must be set before the title check and ResetData, because both read it; a
            // null employee throws here at the switch.
            Employee = employee;

            //判断是否是不可编辑的记录
            switch (Employee.custTitle)
            {
                // A title other than these two leaves IsSelf and IsCod false, so every CanEdit
                // flag starts out true.
                case "经销商":
                    IsSelf = true;
                    break;
                case "承包司机":
                    IsCod = true;
                    break;
            }
            // IsQuit is set only here; together with IsCod it turns off the password, name, price
            // and quantity edits while status stays editable.
            if (employee.custStatus == "0")
            {
                IsQuit = true;
            }

            // ResetData runs after the flags are set and ends with CheckChanged, which leaves
            // DataChanged false unless a stored key has no match in its option list.
            ResetData();
        }

        public Employee Employee
        {
            get { return _employee; }
            set { Set(() => Employee, ref _employee, value); }
        }

        /// <summary>
        /// 员工职务
        /// </summary>
        public KeyValuePair<string, string> EmployeeRole
        {
            get { return _employeeRole; }
            set
            {
                Set(() => EmployeeRole, ref _employeeRole, value);
                // Each editable setter reruns the full comparison, so changing a value back to the
                // original clears DataChanged again.
                CheckChanged();
            }
        }

        public List<KeyValuePair<string, string>> EmployeeRoleList
        {
            get
            {
                // The list is built once, on first read, from "custTitle4Select". The two titles
                // that mark locked rows are left out so they cannot be picked, while ResetData
                // still looks them up in the full dictionary.
                if (_employeeRoleList == null)
                {
                    _employeeRoleList = new List<KeyValuePair<string, string>>();
                    foreach (var kv in QuavoTor.Logic.Manager.BaseManager.GetCommonDict("custTitle4Select"))
                    {
                        //去掉最开始添加的不可选择项
                        if (kv.Key != "经销商" && kv.Key != "承包司机")
                        {
                            _employeeRoleList.Add(kv);
                        }
                    }
                }
                return _employeeRoleList;
            }
            set { Set(() => EmployeeRoleList, ref _employeeRoleList, value); }
        }

        /// <summary>
        /// 员工状态
        /// </summary>
        public KeyValuePair<string, string> EmployeeStatus
        {
            get { return _employeeStatus; }
            set
            {
                Set(() => EmployeeStatus, ref _employeeStatus, value);
                CheckChanged();
            }
        }

        public List<KeyValuePair<string, string>> EmployeeStatusList
        {
            get
            {
                if (_employeeStatusList == null)
                {
                    // The list is fetched once and cached, and a later EmployeeStatusList
                    // assignment replaces the cached list.
                    _employeeStatusList = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("customerStatus");
                }
                return _employeeStatusList;
            }
            set { Set(() => EmployeeStatusList, ref _employeeStatusList, value); }
        }

        /// <summary>
        /// 订单价格限制
        /// </summary>
        public KeyValuePair<string, string> OrderPriceLimit
        {
            get { return _orderPriceLimit; }
            set { Set(() => OrderPriceLimit, ref _orderPriceLimit, value); 
                CheckChanged();
            }
        }

        /// <summary>
        /// 订单数量限制
        /// </summary>
        public KeyValuePair<string, string> OrderQuantityLimit
        {
            get { return _orderQuantityLimit; }
            set { Set(() => OrderQuantityLimit, ref _orderQuantityLimit, value);
            CheckChanged();
            }
        }

        public List<KeyValuePair<string, string>> OrderLimitList
        {
            get
            {
                if (_orderLimitList == null)
                {
                    // OrderPriceLimit and OrderQuantityLimit both take their options from this one
                    // list.
                    _orderLimitList = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("orderLimit");
                }
                return _orderLimitList;
            }
            set { Set(() => OrderLimitList, ref _orderLimitList, value); }
        }

        /// <summary>
        /// [true]是经销商自身
        /// </summary>
        public bool IsSelf
        {
            get { return _isSelf; }
            set { Set(() => IsSelf, ref _isSelf, value); }
        }

        /// <summary>
        /// [true]是零售司机
        /// </summary>
        public bool IsCod
        {
            get { return _isCod; }
            set { Set(() => IsCod, ref _isCod, value); }
        }

        /// <summary>
        /// [true]已经离职了
        /// </summary>
        public bool IsQuit { get; set; }

        /// <summary>
        /// 根据id或者离职情况判断能否修改密码
        /// </summary>
        public bool CanEditPassword { get { return !_isSelf && !(_isCod && IsQuit); } }

        /// <summary>
        /// 根据id 或者离职情况判断能否修改姓名
        /// </summary>
        public bool CanEditName { get { return !_isSelf && !(_isCod && IsQuit); } }

        /// <summary>
        /// 根据id判断能否修改职务
        /// </summary>
        public bool CanEditRole { get { return !_isSelf && !_isCod; } }

        /// <summary>
        /// 根据id判断能否修改限价情况
        /// </summary>
        public bool CanEditPrice { get { return !_isSelf && !(_isCod && IsQuit); } }

        /// <summary>
        /// 根据id判断能否修改限量情况
        /// </summary>
        public bool CanEditProdCount { get { return !_isSelf && !(_isCod && IsQuit); } }

        /// <summary>
        /// 根据id判断能否修改状态
        /// </summary>
        public bool CanEditStatus { get { return !_isSelf; } }

        /// <summary>
        /// 零售司机和经销商本人的term额外信息隐藏按钮隐藏
        /// </summary>
        public bool IsEditCodInfo { get { return _isCod || _isSelf; } }

        /// <summary>
        /// 员工手机
        /// </summary>
        public string Mobile
        {
            get { return _mobile; }
            set
            {
                Set(() => Mobile, ref _mobile, value);
                CheckChanged();
            }
        }

        /// <summary>
        /// 员工昵称
        /// </summary>
        public string NickName
        {
            get { return _nickName; }
            set
            {
                Set(() => NickName, ref _nickName, value);
                CheckChanged();
            }
        }

        #endregion

        /// <summary>
        /// 手动判断并设置DataChanged，fromVm判断是来自Setter还是Resetter
        /// </summary>
        public override void CheckChanged(bool fromVm = false)
        {
            // The fields are checked in order and the check stops at the first mismatch; for
            // key-value fields only the Key is compared with the record. For example, if NickName
            // is unchanged and Mobile has been edited, DataChanged becomes true and the later
            // checks are not reached.
            if (NickName != Employee.nickName)
            {
                DataChanged = true;
            }
            else if (Mobile != Employee.mobile)
            {
                DataChanged = true;
            }
            else if (EmployeeStatus.Key != Employee.custStatus)
            {
                DataChanged = true;
            }
            else if (EmployeeRole.Key != Employee.custTitle)
            {
                DataChanged = true;
            }
            else if (OrderPriceLimit.Key != Employee.canEditPrice)
            {
                DataChanged = true;
            }
            else if (OrderQuantityLimit.Key != Employee.canEditQuantity)
            {
                DataChanged = true;
            }
            else
            {
                DataChanged = false;
            }

            // The base class runs after DataChanged is settled and receives fromVm as passed;
            // every call in this class uses the default false.
            base.CheckChanged(fromVm);
        }

        public override void ResetData()
        {
            // The full title dictionary is used rather than EmployeeRoleList, so "经销商" and "承包司机"
            // still resolve for locked rows.
            var employeeRole = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("custTitle4Select");

            // The values are written through Set on the backing fields instead of the property
            // setters, so CheckChanged runs once at the end rather than once per field.
            Set(() => NickName, ref _nickName, Employee.nickName);
            Set(() => Mobile, ref _mobile, Employee.mobile);
            // FirstOrDefault gives a pair with a null Key when the record's status is not in the
            // list, and CheckChanged then sees a mismatch unless custStatus is itself null.
            Set(() =>EmployeeStatus, ref _employeeStatus , EmployeeStatusList.FirstOrDefault(p=>p.Key == Employee.custStatus));
            // A title missing from the dictionary becomes a pair with that title as both key and
            // value. For example, custTitle "X" gives ("X", "X"), so the role check in
            // CheckChanged still matches the record.
            Set(() => EmployeeRole, ref _employeeRole , employeeRole.Any(p=>p.Key == Employee.custTitle) ? employeeRole.FirstOrDefault(p=>p.Key == Employee.custTitle) : new KeyValuePair<string, string>(Employee.custTitle,Employee.custTitle));
            Set(() =>OrderPriceLimit, ref _orderPriceLimit , OrderLimitList.FirstOrDefault(p=>p.Key == Employee.canEditPrice));
            // canEditPrice and canEditQuantity are each matched by key against the same orderLimit
            // list.
            Set(() =>OrderQuantityLimit, ref _orderQuantityLimit , OrderLimitList.FirstOrDefault(p=>p.Key == Employee.canEditQuantity));
            
            CheckChanged();
        }
    }
}
