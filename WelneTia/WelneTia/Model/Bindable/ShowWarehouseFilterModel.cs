/*
 * Holds the filter inputs for the warehouse list: name, car number, driver name and a
 * negative-stock selection. Each setter stores its value through the base Set call.
 */
using System.Collections.Generic;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 仓库列表筛选条件
    /// </summary>
    public class ShowWarehouseFilterModel : BaseModel
    {
        private string _name;
        /// <summary>
        /// 仓库名称
        /// </summary>
        public string Name { get { return _name; } set { Set(() => Name, ref _name, value); } }

        private string _carNumber;
        public string CarNumber { get { return _carNumber; } set { Set(() => CarNumber, ref _carNumber, value); } }

        private string _driverName;
        public string DriverName { get { return _driverName; } set { Set(() => DriverName, ref _driverName, value); } }

        private KeyValuePair<string, string> _selectedStatus;
        /// <summary>
        /// 负库存
        /// </summary>
        public KeyValuePair<string, string> SelectedStatus { get { return _selectedStatus; } set { Set(() => SelectedStatus, ref _selectedStatus, value); } }
    }
}
