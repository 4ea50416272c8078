/*
 * Holds the editable state of one warehouse row for a data-grid view and checks that state before
 * it is saved. The second constructor reads the warehouse type and status from an
 * R1500findWarehouseList, and Init copies its remaining fields into the editable properties. Init
 * matches the driver and car type against DriverList and CarTypeList, so both lists should be
 * assigned before Init runs. The Check methods then validate the edited values, with separate
 * rules for main warehouses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowWarehouseModel : BaseDataGridModel
    {
        private bool _isMain;
        private string _header;
        private bool _canEdit = true;
        private string _name;
        private string _carNumber;
        private string _warehouseCode;
        private List<WarehouseCarType> _carTypeList;
        private WarehouseCarType _selectedCarType;
        private string _carCapacity;
        private bool _canNegative = true;
        private bool _isOpen = true;
        private KeyValuePair<string, string> _negativeStatus;
        private Employee _selectedDriver;
        public R1500findWarehouseList Info { get; set; }

        /// <summary>
        /// At least one character, every one a letter, digit, underscore or CJK ideograph (U+4E00
        /// to U+9FA5). For example "A_1" matches, while "A 1" or "A-1" does not.
        /// </summary>
        private System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9_\u4e00-\u9fa5]+$");

        public ShowWarehouseModel()
        {
        }

        /// <summary>
        /// A null info leaves both IsMain and IsOpen false, because null never equals "3" or "1".
        /// The parameterless constructor instead keeps IsOpen at its field default of true.
        /// </summary>
        public ShowWarehouseModel(int index, R1500findWarehouseList info)
        {
            SortIndex = index;
            Info = info;
            IsMain = info?.warehouseType == "3";
            IsOpen = info?.status == "1";
        }

        public bool IsMain
        {
            get { return _isMain; }
            set { Set(() => IsMain, ref _isMain, value); }
        }

        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        public bool CanEdit
        {
            get { return _canEdit; }
            set { Set(() => CanEdit, ref _canEdit, value); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        public string CarNumber
        {
            get { return _carNumber; }
            set { Set(() => CarNumber, ref _carNumber, value); }
        }

        public string WarehouseCode
        {
            get { return _warehouseCode; }
            set { Set(() => WarehouseCode, ref _warehouseCode, value); }
        }

        public List<WarehouseCarType> CarTypeList
        {
            get { return _carTypeList; }
            set { Set(() => CarTypeList, ref _carTypeList, value); }
        }

        public WarehouseCarType SelectedCarType
        {
            get { return _selectedCarType; }
            set { Set(() => SelectedCarType, ref _selectedCarType, value); }
        }

        public string CarCapacity
        {
            get { return _carCapacity; }
            set { Set(() => CarCapacity, ref _carCapacity, value); }
        }

        public bool CanNegative
        {
            get { return _canNegative; }
            set { Set(() => CanNegative, ref _canNegative, value); }
        }

        /// <summary>
        /// Display text for the row's status, derived only from IsOpen.
        /// </summary>
        public string IsOpenDesc
        {
            get
            {
                if (!IsOpen)
                {
                    return "无效";
                }
                return "有效";
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set { Set(() => IsOpen, ref _isOpen, value); }
        }
        public KeyValuePair<string, string> NegativeStatus
        {
            get { return _negativeStatus; }
            set { Set(() => NegativeStatus, ref _negativeStatus, value); }
        }

        public Employee SelectedDriver
        {
            get { return _selectedDriver; }
            set { Set(() => SelectedDriver, ref _selectedDriver, value); }
        }

        public List<Employee> DriverList { get; set; }

        /// <summary>
        /// With null info nothing is copied and the first driver in DriverList is preselected.
        /// </summary>
        public void Init(R1500findWarehouseList info)
        {
            if (info != null)
            {
                Name = info.warehouseName;
                CarNumber = info.carNumber;
                WarehouseCode = info.warehouseCode;
                // Any value other than "0", including null, allows negative inventory.
                CanNegative = info.negativeInventory != "0";
                // The numeric employee id is compared as a string with driverId. If there is no
                // match or DriverList is null, SelectedDriver becomes null.
                SelectedDriver = DriverList?.FirstOrDefault(e => e.custEmpId?.ToString() == info.driverId);
                SelectedCarType = CarTypeList?.FirstOrDefault(c => c.vehicleType == info.vehicleType);
                CarCapacity = info.vehicleCapacity;
            }
            else
            {
                SelectedDriver = DriverList.FirstOrDefault();
            }
        }

        /// <summary>
        /// A main warehouse needs only a name and a code. Any other warehouse also needs a car
        /// number and a driver whose custEmpId is set. Whitespace-only text counts as empty.
        /// </summary>
        public bool CheckInput()
        {
            if (IsMain)
            {
                if (string.IsNullOrEmpty(Name?.Trim()) || string.IsNullOrEmpty(WarehouseCode?.Trim()))
                {
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(Name?.Trim())
                    || string.IsNullOrEmpty(CarNumber?.Trim())
                    || string.IsNullOrEmpty(WarehouseCode?.Trim())
                    || (SelectedDriver?.custEmpId == null))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The untrimmed name is tested, so a leading or trailing space fails the pattern. Names
        /// over 12 characters fail as well.
        /// </summary>
        public bool CheckName()
        {
            if (Name.Length > 12 || regex.IsMatch(Name) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern as CheckName, but the limit is 10 characters.
        /// </summary>
        public bool CheckCode()
        {
            if (WarehouseCode.Length > 10 || regex.IsMatch(WarehouseCode) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Capacity is optional: main warehouses and empty values pass. Otherwise it must parse as
        /// a whole number from 1 to 100. For example "100" passes, while "0", "101" and "12.5"
        /// fail.
        /// </summary>
        public bool CheckCarCapacity()
        {
            int intCarCapacity = 0;
            if (!IsMain && !string.IsNullOrEmpty(CarCapacity))
            {
                if (!int.TryParse(CarCapacity, out intCarCapacity) || intCarCapacity <= 0 || intCarCapacity > 100)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
